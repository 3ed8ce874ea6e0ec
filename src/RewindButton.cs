/*
 * Turns a VRTK interactable into a rewind control for a hologram video sequence. A Used event arms
 * it, and the next Unused event, if armed, rewinds the player and resets the sequence. Every
 * Unused event then sends the configured animator trigger when the sequence has an additional
 * animator.
 */
using System.Collections.Generic;
using UnityEngine;
using VRTK;
using VRTK.Controllables;

public class RewindButton : MonoBehaviour
{

    [SerializeField]
    private VRTK_InteractableObject UsableObject;
    [SerializeField]
    private HologramVideoSequencer Sequence;

    public List<Transform> ObjectsToReset;
    public List<Transform> InitialTransforms;

    [SerializeField]
    private bool MousedOver = false;

    [SerializeField]
    private string AnimationTriggerToSend;
    private float TimeToSeek;

    private void OnEnable()
    {
        UsableObject = GetComponent<VRTK_InteractableObject>();
        if (UsableObject != null)
        {
            UsableObject.InteractableObjectUsed += MouseOver;
            UsableObject.InteractableObjectUnused += Use;
        }

        // Copies references from ObjectsToReset into InitialTransforms slot by slot, and nothing
        // is copied when the counts differ.
        for (int i = 0; i < ObjectsToReset.Count; i++)
        {
            if (ObjectsToReset.Count == InitialTransforms.Count)
            {
                InitialTransforms[i] = ObjectsToReset[i];
            }
        }
    }

    private void OnDisable()
    {
        if (UsableObject != null)
        {
            UsableObject.InteractableObjectUsed -= MouseOver;
            UsableObject.InteractableObjectUnused -= Use;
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
            Debug.Log("PressedRewind");
            Sequence.HologramVideoPlayer.Control.Rewind();
            Sequence.Reset();
        }
        // Writes the InitialTransforms references back into ObjectsToReset under the same
        // equal-count rule.
        for (int i = 0; i < ObjectsToReset.Count; i++)
        {
            if (ObjectsToReset.Count == InitialTransforms.Count)
            {
                ObjectsToReset[i] = InitialTransforms[i];
            }
        }
        // Disarms after every release, so each rewind needs a new Used event first.
        MousedOver = false;

    
        

        // Runs on every release, armed or not, and requires Sequence to be assigned.
        if (Sequence.AdditionalAnimator != null)
        {
            Sequence.AdditionalAnimator.SetTrigger(AnimationTriggerToSend);
        }
    }
}
