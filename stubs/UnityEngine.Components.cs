// Stand-in for the Unity components the scripts use (UnityEngine, UnityEngine.Events): they keep
// the values set on them; nothing is animated, played aloud, simulated or drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float, Int, Bool, Trigger }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        public bool defaultBool;
        public float defaultFloat;
        public int defaultInt;
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash;
        public float normalizedTime;
    }

    /// <summary>
    /// The controller's parameters and layer count are set by whoever builds the scene. A value
    /// reads as its parameter's default until it is set; a trigger reads as a set bool.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        /// <summary>
        /// These fields can be set here, whereas in Unity parameters and layerCount are read-only
        /// and come from the controller asset.
        /// </summary>
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
        public int layerCount = 1;

        private T Get<T>(string name, System.Func<AnimatorControllerParameter, T> byDefault)
        {
            return values.TryGetValue(name, out object value) ? (T)value : byDefault(parameters.FirstOrDefault(p => p.name == name) ?? new AnimatorControllerParameter());
        }

        public bool GetBool(string name) => Get(name, p => p.defaultBool);
        public float GetFloat(string name) => Get(name, p => p.defaultFloat);
        public int GetInteger(string name) => Get(name, p => p.defaultInt);
        /// <summary>
        /// Any name is stored and read back, and an unknown name reads as a default with no
        /// warning; Unity warns about a name its controller lacks and does not store it.
        /// </summary>
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            states[layer] = new AnimatorStateInfo { shortNameHash = stateNameHash, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => states.TryGetValue(layerIndex, out AnimatorStateInfo state) ? state : default;
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Keeps and prints each clip it plays.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot);
            System.Console.WriteLine(gameObject.name + " plays " + oneShot?.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once set; in Unity it turns false when the system finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 value) ? value : default;
    }

    public class MeshRenderer : Component
    {
        private Material instance;

        public Material material => instance ?? (instance = new Material());
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
