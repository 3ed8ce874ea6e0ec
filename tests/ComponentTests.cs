/*
 * Checks small scene components one at a time. Each test builds objects, wires a component's
 * inspector fields by name through Set and activates the object. It then drives the component with
 * VRTK use and grab calls, controllable calls or Engine frames of a chosen delta time. Results are
 * read back from animator parameters, transforms, material offsets, object activity, console text
 * and the list of clips an AudioSource has played. SceneTest's constructor gives every test a
 * fresh scene, so objects from one test never reach another.
 */
using System.Collections.Generic;
using UnityEngine;
using VRTK;
using VRTK.Controllables;
using Xunit;

public class ComponentTests : SceneTest
{
    [Fact]
    public void SelectToOpenURLOpensOnPressThenRelease()
    {
        // OpenURL is observed as a line written to the console, so standard output is captured
        // here and put back in the finally block. Without the restore, every later test would
        // write into this StringWriter.
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            GameObject link = new GameObject("link");
            VRTK_InteractableObject usable = link.AddComponent<VRTK_InteractableObject>();
            link.AddComponent<SelectToOpenURL>().Set("DesiredURL", "http://localhost/anatomy");
            // An Unuse with no Use before it must open nothing, which the empty output proves.
            usable.Unuse();
            Assert.Equal("", output.ToString());
            // Press is a Use followed by an Unuse, and only after that pair is the OpenURL line
            // expected.
            Press(usable);
            Assert.Contains("OpenURL http://localhost/anatomy", output.ToString());
        }
        finally
        {
            System.Console.SetOut(console);
        }
    }

    [Fact]
    public void TriggerAndBoolAreSentOnEnable()
    {
        Animator anim = new GameObject("hologram").AddComponent<Animator>();
        GameObject panel = Inactive("panel");
        panel.AddComponent<SendAnimationTriggerOnEnable>().Set("Animator", anim).Set("StringToSend", "Appear");
        panel.AddComponent<SetAnimatorBoolWhenEnabled>().Set("Animator", anim).Set("BoolNameToFire", "Open").Set("ValueToGiveToBool", true);
        // Neither parameter is set while the panel is inactive, so the true values below come only
        // from enabling it.
        Assert.False(anim.GetBool("Appear") || anim.GetBool("Open"));
        panel.SetActive(true);
        Assert.True(anim.GetBool("Appear"));
        Assert.True(anim.GetBool("Open"));
    }

    [Fact]
    public void FloatRampsFromZeroToOneAfterEachEnable()
    {
        Animator anim = new GameObject("hologram").AddComponent<Animator>();
        GameObject fader = Inactive("fader");
        fader.AddComponent<SetAnimatorFloatWhenEnabled>().Set("Animator", anim).Set("FloatToModify", "Fade").Set("AnimationSpeed", 2f);
        fader.SetActive(true);
        // The expected values fit a rise of deltaTime divided by AnimationSpeed: one frame of 1 s
        // at speed 2 gives 1 / 2 = 0.5.
        Engine.PlayFrame(1);
        Assert.Equal(0.5f, anim.GetFloat("Fade"), 3);
        Frames(2, 1);
        // Two more seconds would add 1.0 and reach 1.5, yet the value must equal exactly 1, so the
        // ramp stops at one.
        Assert.Equal(1f, anim.GetFloat("Fade"));

        fader.SetActive(false);
        // Disabling and enabling again restarts the ramp from zero: half a second at speed 2 gives
        // 0.5 / 2 = 0.25, not a value carried on from 1.
        fader.SetActive(true);
        Engine.PlayFrame(0.5f);
        Assert.Equal(0.25f, anim.GetFloat("Fade"), 3);
    }

    [Fact]
    public void SetPositionFollowsOrPlacesOnce()
    {
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(1, 0, 0);
        GameObject follower = Inactive("follower"), placed = Inactive("placed");
        follower.AddComponent<SetPositionScript>().Set("TargetObject", target.transform).Set("Offset", new Vector3(0, 1, 0));
        placed.AddComponent<SetPositionScript>().Set("TargetObject", target.transform).Set("OnlyDoItAtStart", true);
        follower.SetActive(true);
        placed.SetActive(true);

        target.transform.position = new Vector3(2, 0, 0);
        Engine.PlayFrame(0.1f);
        // The follower tracks the moved target: (2, 0, 0) plus the offset (0, 1, 0) is (2, 1, 0).
        // The placed object keeps the position it took on enable, the target's old (1, 0, 0).
        Near(new Vector3(2, 1, 0), follower.transform.position);
        Near(new Vector3(1, 0, 0), placed.transform.position);
    }

    [Fact]
    public void SmoothMoveReachesItsDestinationAndStops()
    {
        GameObject destination = new GameObject("destination");
        destination.transform.position = new Vector3(10, 0, 0);
        GameObject mover = Inactive("mover");
        SmoothMoveOnEnable move = mover.AddComponent<SmoothMoveOnEnable>().Set("SmoothTime", 0.5f);
        move.Destination = destination.transform;
        mover.SetActive(true);
        // Thirty frames of 0.1 s are 3 s, six times SmoothTime, and the mover must then be within
        // 0.1 of the destination.
        Frames(30, 0.1f);
        Assert.InRange(Vector3.Distance(mover.transform.position, destination.transform.position), 0, 0.1f);

        Vector3 stopped = mover.transform.position;
        // Once the mover has arrived, moving the destination must not pull it along.
        destination.transform.position = new Vector3(20, 0, 0);
        Engine.PlayFrame(0.1f);
        Near(stopped, mover.transform.position);
    }

    [Fact]
    public void TeleportPlaysTheSoundOnceAfterAReEnable()
    {
        GameObject rig = Inactive("rig");
        VRTK_HeightAdjustTeleport teleporter = rig.AddComponent<VRTK_HeightAdjustTeleport>();
        AudioSource sound = rig.AddComponent<AudioSource>();
        sound.clip = new AudioClip { name = "whoosh" };
        rig.AddComponent<TeleportSound>().Set("SoundEffect", sound);
        rig.SetActive(true);
        teleporter.Teleport();
        Assert.Single(sound.played);

        // The object is disabled and enabled again before the second teleport. Exactly two plays
        // in total show that re-enabling does not add a second sound per teleport.
        rig.SetActive(false);
        rig.SetActive(true);
        teleporter.Teleport();
        Assert.Equal(new[] { sound.clip, sound.clip }, sound.played);
    }

    [Fact]
    public void TextureOffsetIsTimeTimesSpeed()
    {
        GameObject screen = new GameObject("screen");
        MeshRenderer meshRenderer = screen.AddComponent<MeshRenderer>();
        screen.AddComponent<TileTexture>().Set("scrollSpeedy", 0.5f);
        // Four frames of 0.25 s make one second, so y is 1 × 0.5 = 0.5. The x speed is never set
        // here, so the expected 0.9 rests on the component's own x value.
        Frames(4, 0.25f);
        Vector2 offset = meshRenderer.material.GetTextureOffset("_MainTex");
        Assert.Equal(0.9f, offset.x, 3);
        Assert.Equal(0.5f, offset.y, 3);
    }

    [Fact]
    public void FollowerIsPinnedToItsParent()
    {
        GameObject parent = new GameObject("parent"), child = new GameObject("child");
        parent.transform.position = new Vector3(1, 2, 3);
        parent.transform.rotation = Quaternion.Euler(0, 45, 0);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(5, 0, 0);
        child.transform.localRotation = Quaternion.Euler(90, 0, 0);
        // The child starts 5 units out and turned 90 degrees. After one frame it must share the
        // parent's world position and rotation, dropping its local offset.
        child.AddComponent<TransformFollowParent>();
        Engine.PlayFrame(0.1f);
        Near(parent.transform.position, child.transform.position);
        Near(parent.transform.rotation, child.transform.rotation);
    }

    [Fact]
    public void ToolHoldsItsBoolWhileUsed()
    {
        GameObject tool = Inactive("scalpel");
        VRTK_InteractableObject grabbed = tool.AddComponent<VRTK_InteractableObject>();
        Animator anim = tool.AddComponent<Animator>();
        AudioSource sound = tool.AddComponent<AudioSource>();
        AudioClip use = new AudioClip { name = "buzz" }, unuse = new AudioClip { name = "click" };
        // No AudioSource is passed through Set, so the assertions expect UseTool to play its clips
        // on the AudioSource on the tool itself.
        tool.AddComponent<UseTool>().Set("GrabbedObject", grabbed).Set("Anim", anim).Set("AnimCommand", "Cutting")
            .Set("UseSound", use).Set("UnuseSound", unuse);
        tool.SetActive(true);

        // Use sets the Cutting bool and plays the use clip. Unuse then clears the bool and adds
        // the unuse clip after it.
        grabbed.Use();
        Assert.True(anim.GetBool("Cutting"));
        Assert.Equal(new[] { use }, sound.played);
        grabbed.Unuse();
        Assert.False(anim.GetBool("Cutting"));
        Assert.Equal(new[] { use, unuse }, sound.played);
    }

    [Fact]
    public void DialShowsOneLayerGroupAtATime()
    {
        GameObject skin = new GameObject("skin"), muscle = new GameObject("muscle"), skeleton = new GameObject("skeleton");
        VRTK_BaseControllable dial = new GameObject("dial").AddComponent<VRTK_BaseControllable>();
        GameObject switcher = Inactive("switcher");
        switcher.AddComponent<ViewSwitcher>().Set("Dial", dial).Set("SkinGroup", new List<GameObject> { skin })
            .Set("MuscleGroup", new List<GameObject> { muscle }).Set("SkeletonGroup", new List<GameObject> { skeleton });
        switcher.SetActive(true);
        GameObject[] groups = { skin, muscle, skeleton };

        // Dial values 1, 2 and 3 show only the skin, muscle and skeleton group in turn.
        for (int value = 1; value <= 3; value++)
        {
            dial.ChangeValue(value);
            Assert.Equal(new[] { value == 1, value == 2, value == 3 }, System.Array.ConvertAll(groups, g => g.activeSelf));
        }
        // After 0 and then 4, the groups still show only the skeleton, the same as after 3.
        dial.ChangeValue(0);
        dial.ChangeValue(4);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(groups, g => g.activeSelf));
    }
}
