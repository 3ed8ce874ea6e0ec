// Stand-in for VRTK, the toolkit that turns VR controller input into these events. There are no
// controllers here: the example and the tests raise each event through its public method.
using UnityEngine;

namespace VRTK
{
    /// <summary>
    /// These args are empty here, whereas VRTK's carry the interacting object, so handlers in this
    /// stub learn nothing about who is interacting.
    /// </summary>
    public struct InteractableObjectEventArgs { }

    public delegate void InteractableObjectEventHandler(object sender, InteractableObjectEventArgs e);

    public class VRTK_InteractableObject : MonoBehaviour
    {
        public event InteractableObjectEventHandler InteractableObjectUsed;
        public event InteractableObjectEventHandler InteractableObjectUnused;
        public event InteractableObjectEventHandler InteractableObjectGrabbed;
        public event InteractableObjectEventHandler InteractableObjectUngrabbed;

        public void Use() => InteractableObjectUsed?.Invoke(this, new InteractableObjectEventArgs());
        public void Unuse() => InteractableObjectUnused?.Invoke(this, new InteractableObjectEventArgs());
        public void Grab() => InteractableObjectGrabbed?.Invoke(this, new InteractableObjectEventArgs());
        public void Ungrab() => InteractableObjectUngrabbed?.Invoke(this, new InteractableObjectEventArgs());
    }

    public struct DestinationMarkerEventArgs { }

    public delegate void DestinationMarkerEventHandler(object sender, DestinationMarkerEventArgs e);

    public class VRTK_HeightAdjustTeleport : MonoBehaviour
    {
        public event DestinationMarkerEventHandler Teleporting;

        public void Teleport() => Teleporting?.Invoke(this, new DestinationMarkerEventArgs());
    }
}

namespace VRTK.Controllables
{
    public struct ControllableEventArgs
    {
        public float value;
    }

    public delegate void ControllableEventHandler(object sender, ControllableEventArgs e);

    public class VRTK_BaseControllable : MonoBehaviour
    {
        public event ControllableEventHandler ValueChanged;
        public event ControllableEventHandler MaxLimitReached;

        public void ChangeValue(float value) => ValueChanged?.Invoke(this, new ControllableEventArgs { value = value });
        public void ReachMaxLimit() => MaxLimitReached?.Invoke(this, new ControllableEventArgs());
    }
}
