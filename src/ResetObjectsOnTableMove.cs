/*
 * Subscribes ResetObjects to the Ungrabbed event of the VRTK interactable object on the same
 * GameObject while enabled and unsubscribes it on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using VRTK;
using VRTK.Controllables;

public class ResetObjectsOnTableMove : MonoBehaviour
{
    private VRTK_InteractableObject GrabbedObject;

    [SerializeField]
    private List<ResetButton> ObjectsToReset;

    private void OnEnable()
    {
        // Looked up on every enable, and without that component no handler is registered.
        GrabbedObject = GetComponent<VRTK_InteractableObject>();
        if (GrabbedObject != null)
        {
            GrabbedObject.InteractableObjectUngrabbed += ResetObjects;
        }
    }

    private void OnDisable()
    {
        if (GrabbedObject != null)
        {
            GrabbedObject.InteractableObjectUngrabbed -= ResetObjects;
        }
    }

    private void ResetObjects(object sender, InteractableObjectEventArgs e)
    {
    }
    
}
