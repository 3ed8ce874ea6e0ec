/*
 * Checks the save-and-restore components. AnimatorReset and TransformReset are saved with
 * SetSavePoint, changed, then restored with ResetToSavePoint. ResetButton keeps the pose each
 * listed object had when the resetter was enabled and puts it back when its controllable reaches
 * its max limit. The animator and transform tests play one frame before any saving.
 */
using System.Collections.Generic;
using UnityEngine;
using VRTK.Controllables;
using Xunit;

public class ResetTests : SceneTest
{
    [Fact]
    public void AnimatorComesBackToItsSavePoint()
    {
        GameObject hologram = new GameObject("hologram");
        Animator anim = hologram.AddComponent<Animator>();
        // Two layers and one parameter of each type are set up, so the save must cover every layer
        // and every parameter kind.
        anim.layerCount = 2;
        anim.parameters = new[]
        {
            new AnimatorControllerParameter { name = "Open", type = AnimatorControllerParameterType.Bool },
            new AnimatorControllerParameter { name = "Blend", type = AnimatorControllerParameterType.Float, defaultFloat = 0.5f },
            new AnimatorControllerParameter { name = "Stage", type = AnimatorControllerParameterType.Int },
            new AnimatorControllerParameter { name = "Go", type = AnimatorControllerParameterType.Trigger },
        };
        AnimatorReset reset = hologram.AddComponent<AnimatorReset>();
        Engine.PlayFrame(0.1f);
        anim.SetBool("Open", true);
        anim.SetInteger("Stage", 2);
        anim.Play(10, 0, 0.25f);
        anim.Play(20, 1, 0.75f);
        // Saving twice in a row must leave the same save point as saving once.
        reset.SetSavePoint();
        reset.SetSavePoint();

        anim.SetBool("Open", false);
        anim.SetFloat("Blend", 0.9f);
        anim.SetInteger("Stage", 5);
        anim.SetTrigger("Go");
        anim.Play(30, 0, 0.5f);
        anim.Play(40, 1, 0.1f);
        reset.ResetToSavePoint();

        Assert.True(anim.GetBool("Open"));
        // Blend was at its default 0.5 when saved, so the 0.9 set afterwards is undone.
        Assert.Equal(0.5f, anim.GetFloat("Blend"));
        Assert.Equal(2, anim.GetInteger("Stage"));
        // Go was set only after the save, yet it is still expected to be set, so the reset leaves
        // triggers as they are.
        Assert.True(anim.GetBool("Go"));
        // Each layer returns to its saved state and time: layer 0 to hash 10 at 0.25, and layer 1
        // to hash 20 at 0.75.
        Assert.Equal(10, anim.GetCurrentAnimatorStateInfo(0).shortNameHash);
        Assert.Equal(0.25f, anim.GetCurrentAnimatorStateInfo(0).normalizedTime);
        Assert.Equal(20, anim.GetCurrentAnimatorStateInfo(1).shortNameHash);
        Assert.Equal(0.75f, anim.GetCurrentAnimatorStateInfo(1).normalizedTime);
    }

    [Fact]
    public void TransformComesBackToItsSavePoint()
    {
        GameObject tool = new GameObject("tool");
        TransformReset reset = tool.AddComponent<TransformReset>();
        Engine.PlayFrame(0.1f);
        tool.transform.position = new Vector3(1, 2, 3);
        tool.transform.rotation = Quaternion.Euler(0, 90, 0);
        reset.SetSavePoint();

        tool.transform.position = new Vector3(4, 0, 0);
        tool.transform.rotation = Quaternion.Euler(30, 0, 0);
        reset.ResetToSavePoint();

        Near(new Vector3(1, 2, 3), tool.transform.position);
        Near(Quaternion.Euler(0, 90, 0), tool.transform.rotation);
    }

    [Fact]
    public void ResetButtonReturnsObjectsToTheirPosesFromEnable()
    {
        GameObject panel = new GameObject("panel"), button = new GameObject("button"), burst = new GameObject("burst");
        button.transform.SetParent(panel.transform);
        burst.transform.SetParent(panel.transform);
        // The button and the burst share the panel as parent. The burst is never passed to
        // ResetButton, yet its particle and sound are expected to play on reset.
        VRTK_BaseControllable controllable = button.AddComponent<VRTK_BaseControllable>();
        ParticleSystem particle = burst.AddComponent<ParticleSystem>();
        AudioSource sound = burst.AddComponent<AudioSource>();
        sound.clip = new AudioClip { name = "chime" };
        GameObject cube = new GameObject("cube");
        cube.transform.position = new Vector3(1, 2, 3);
        cube.transform.rotation = Quaternion.Euler(0, 90, 0);
        Rigidbody body = cube.AddComponent<Rigidbody>();
        GameObject resetter = Inactive("resetter");
        resetter.AddComponent<ResetButton>().Set("Controllable", controllable).Set("ObjectsToReset", new List<Transform> { cube.transform });
        // The cube's pose when the resetter is enabled, (1, 2, 3) turned 90 degrees about y, is
        // the one a reset brings back.
        resetter.SetActive(true);

        cube.transform.position = new Vector3(5, 0, 5);
        cube.transform.rotation = Quaternion.Euler(45, 0, 0);
        body.velocity = new Vector3(0, -3, 0);
        body.angularVelocity = new Vector3(1, 1, 0);
        // Reaching the max limit resets the listed cube, zeroes its Rigidbody's velocities and
        // plays the burst.
        controllable.ReachMaxLimit();

        Near(new Vector3(1, 2, 3), cube.transform.position);
        Near(Quaternion.Euler(0, 90, 0), cube.transform.rotation);
        Near(Vector3.zero, body.velocity);
        Near(Vector3.zero, body.angularVelocity);
        Assert.True(particle.isPlaying);
        Assert.Equal(new[] { sound.clip }, sound.played);
    }
}
