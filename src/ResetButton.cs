/*
 * Records the world positions and rotations of a list of transforms when enabled and puts them
 * back whenever a VRTK controllable reaches its maximum limit. On each press it also stops every
 * Rigidbody under each object. If one is found near the controllable, it plays a particle effect
 * and its sound.
 */
using System.Collections.Generic;
using UnityEngine;
using VRTK;
using VRTK.Controllables;

public class ResetButton : MonoBehaviour {

    private Rigidbody RB;
    public VRTK_BaseControllable Controllable;
    
    private bool FirstTimePress = false;
    private ParticleSystem Particle;
    private AudioSource SoundEffect;

    public List<Transform> ObjectsToReset;
    /// <summary>
    /// Filled in OnEnable in the same order as ObjectsToReset, so entry i belongs to object i in
    /// both lists.
    /// </summary>
    [SerializeField]
    private List<Vector3> PositionsOfStartingObjects = new List<Vector3>();
    [SerializeField]
    private List<Quaternion> RotationsOfStartingObjects = new List<Quaternion>();

    private void OnEnable()
    {
        if (Controllable != null)
        {
            Controllable.MaxLimitReached += PressButton;
        }

        // The particle system is searched among the children of the controllable's parent, and its
        // sound must sit on the same object.
        if (Controllable.transform.parent.GetComponentInChildren<ParticleSystem>() != null)
        {
            Particle = Controllable.transform.parent.GetComponentInChildren<ParticleSystem>();
            SoundEffect = Particle.GetComponent<AudioSource>();
        }

        //Save these child object's starting positions and rotations
        for (int i = 0; i < ObjectsToReset.Count; i++)
        {
            // Each enable appends another set, and the reset reads only the first
            // ObjectsToReset.Count entries.
            PositionsOfStartingObjects.Add(ObjectsToReset[i].transform.position);
            RotationsOfStartingObjects.Add(ObjectsToReset[i].transform.rotation);
        }
    }

    private void OnDisable()
    {
        if (Controllable != null)
        {
            Controllable.MaxLimitReached -= PressButton;
        }
    }

    private void PressButton (object sender, ControllableEventArgs e)
    {
        // Presses are ignored while this GameObject itself is inactive.
        if (gameObject.activeSelf)
        {
            //Reset all objects to those that have been saved
            for (int i = 0; i < ObjectsToReset.Count; i++)
            {
                if (ObjectsToReset.Count > 0 && PositionsOfStartingObjects.Count > 0)
                {
                    ObjectsToReset[i].transform.position = PositionsOfStartingObjects[i];
                    ObjectsToReset[i].transform.rotation = RotationsOfStartingObjects[i];
                }

                Rigidbody[] rbs = ObjectsToReset[i].GetComponentsInChildren<Rigidbody>();
                foreach (Rigidbody rb in rbs)
                {
                    // Zeroes linear and angular velocity so that moved bodies start at rest, and
                    // leaves isKinematic false afterwards.
                    rb.isKinematic = true;
                    rb.velocity = Vector3.zero;
                    rb.angularVelocity = Vector3.zero;
                    rb.isKinematic = false;
                }
            }
            
            if (Particle != null)
            {
                Particle.Play();
                if (SoundEffect != null)
                {
                    SoundEffect.PlayOneShot(SoundEffect.clip);
                }
            }
        }
    }
}
