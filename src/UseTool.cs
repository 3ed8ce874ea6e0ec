/*
 * Drives a named Animator bool from a VRTK interactable object: Used sets it true and Unused sets
 * it false. Each event can also play its own sound. Subscriptions are added on enable and removed
 * on disable, and the AudioSource comes from this GameObject.
 */
using UnityEngine;
using VRTK;
public class UseTool : MonoBehaviour {

    [SerializeField]
    private VRTK_InteractableObject GrabbedObject;

    [SerializeField]
    private Animator Anim;
    [SerializeField]
    private string AnimCommand;
    
    [SerializeField]
    private AudioClip UseSound;
    [SerializeField]
    private AudioClip UnuseSound;
    private AudioSource SoundEffectEmitter;

    private void OnEnable()
    {
        if (GrabbedObject != null)
        {
            GrabbedObject.InteractableObjectUsed += Use;
            GrabbedObject.InteractableObjectUnused += Unuse;
        }

        // Without an AudioSource here SoundEffectEmitter stays unset, so assigning either sound
        // needs one.
        if (GetComponent<AudioSource>() != null)
        {
            SoundEffectEmitter = GetComponent<AudioSource>();
        }
    }

    private void OnDisable()
    {
        if (GrabbedObject != null)
        {
            GrabbedObject.InteractableObjectUsed -= Use;
            GrabbedObject.InteractableObjectUnused -= Unuse;
        }
    }

    private void Use (object sender, InteractableObjectEventArgs e)
    {
        Anim.SetBool(AnimCommand, true);
        // The sound is skipped when no clip is assigned, but the bool is set regardless.
        if (UseSound != null)
        {
            SoundEffectEmitter.PlayOneShot(UseSound);
        }
    }

    private void Unuse (object sender, InteractableObjectEventArgs e)
    {
        Anim.SetBool(AnimCommand, false);
        if (UnuseSound != null)
        {
            SoundEffectEmitter.PlayOneShot(UnuseSound);
        }
    }
}
