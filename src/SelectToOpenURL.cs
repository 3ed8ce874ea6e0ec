/*
 * Opens DesiredURL with Application.OpenURL when its VRTK interactable object is used and then
 * released. The Used event arms the component, and the Unused event opens the link only if armed,
 * then disarms it either way. An object not assigned in the inspector is looked up on the same
 * GameObject.
 */
using UnityEngine;
using VRTK;
using VRTK.Controllables;

public class SelectToOpenURL : MonoBehaviour
{

    [SerializeField]
    private VRTK_InteractableObject UsableObject;

    private bool MousedOver = false;

    [SerializeField]
    private string DesiredURL;

    private void OnEnable()
    {
        if (UsableObject == null)
        {
            UsableObject = GetComponent<VRTK_InteractableObject>();
        }

        if (UsableObject != null)
        {
            UsableObject.InteractableObjectUsed += MouseOver;
            UsableObject.InteractableObjectUnused += Use;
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
            Debug.Log("Open URL");
            Application.OpenURL(DesiredURL);
        }
        MousedOver = false;

    }
}
