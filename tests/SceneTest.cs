using UnityEngine;
using VRTK;
using Xunit;

// The scene, the frame loop and the clock are shared, as in the engine, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its own scene, as the inspector would wire it, and plays it through the
/// engine's stand-in.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.NewScene();
    }

    /// <summary>
    /// An inactive object, so that the inspector's values are in place before OnEnable runs, as
    /// in a loaded scene.
    /// </summary>
    protected static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    protected static void Press(VRTK_InteractableObject usable)
    {
        usable.Use();
        usable.Unuse();
    }

    protected static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.PlayFrame(deltaTime);
        }
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.001f, $"expected {expected}, was {actual}");
    }

    /// <summary>
    /// q and -q are the same rotation.
    /// </summary>
    protected static void Near(Quaternion expected, Quaternion actual)
    {
        float dot = expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w;
        Assert.True(dot * dot > 0.99999f, $"rotations differ: dot {dot}");
    }
}
