/*
 * Starts the sequencer's video player in three cases: on enable when PerformOnAwake is set,
 * whenever its VRTK interactable object is grabbed, and on a Used press followed by an Unused
 * release. The grab path needs no arming, but the release path needs the arming from the Used
 * event.
 */
using UnityEngine;
using VRTK;
using VRTK.Controllables;

public class VideoUnpauser : MonoBehaviour
{
    [SerializeField]
    private HologramVideoEventSequencer VideoSequence;
    [SerializeField]
    private VRTK_InteractableObject UsableObject;
    
    private bool MousedOver = false;
    [SerializeField]
    private bool PerformOnAwake;

    private void OnEnable()
    {
        if (PerformOnAwake)
        {
            // Runs on every enable when the flag is set, not only the first.
            Unpause();
        }
        if (UsableObject != null)
        {
            UsableObject.InteractableObjectUsed += MouseOver;
            UsableObject.InteractableObjectUnused += Use;
        }

        if (UsableObject != null)
        {
            UsableObject.InteractableObjectGrabbed += Grab;
        }
    }

    private void OnDisable()
    {
        if (UsableObject != null)
        {
            UsableObject.InteractableObjectUsed -= MouseOver;
            UsableObject.InteractableObjectUnused -= Use;
        }
        if (UsableObject != null)
        {
            UsableObject.InteractableObjectGrabbed -= Grab;
        }
    }

    private void MouseOver(object sender, InteractableObjectEventArgs e)
    {
        MousedOver = true;

    }

    private void Use(object sender, InteractableObjectEventArgs e)
    {
        if (MousedOver)
        {
            Unpause();
            // Disarms only after an armed release has unpaused the video.
            MousedOver = false;
        }
    }

    private void Grab (object sender, InteractableObjectEventArgs e)
    {
        Unpause();
    }

    private void Unpause()
    {
        VideoSequence.HologramVideoPlayer.Control.Play();
    }

}
