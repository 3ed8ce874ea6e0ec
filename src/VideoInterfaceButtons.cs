/*
 * Maps a VRTK interactable object to one playback command on a hologram video event sequencer. A
 * Used event arms the button, and the next Unused event first fires the Pressed UnityEvent. It
 * then calls Pause, Play, Reverse or Skip on the sequencer according to ButtonFunctions. The
 * object is always taken from this GameObject on enable, replacing any inspector value.
 */
using UnityEngine;
using VRTK;
using VRTK.Controllables;
using UnityEngine.Events;

public class VideoInterfaceButtons : MonoBehaviour
{

    [SerializeField]
    private VRTK_InteractableObject UsableObject;
    [SerializeField]
    private HologramVideoEventSequencer Sequence;
    /// <summary>
    /// Selects the sequencer call made on release, and the Reset option calls Reverse.
    /// </summary>
    public ButtonFunction ButtonFunctions;
    
    [SerializeField]
    private bool MousedOver = false;

    public UnityEvent Pressed;

    private void OnEnable()
    {
        UsableObject = GetComponent<VRTK_InteractableObject>();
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

    private void MouseOver (object sender, InteractableObjectEventArgs e)
    {
        MousedOver = true;
        
    }

    private void Use (object sender, InteractableObjectEventArgs e)
    {
        if (MousedOver)
        {
            // Pressed listeners run before the sequencer call.
            Pressed.Invoke();
            if (ButtonFunctions == ButtonFunction.Pause)
            {
                Debug.Log("Pause");
                Sequence.Pause();
            }
            if (ButtonFunctions == ButtonFunction.Play)
            {
                Debug.Log("Play");
                Sequence.Play();
            }
            if (ButtonFunctions == ButtonFunction.Reset)
            {
                Debug.Log("Reset");
                Sequence.Reverse();
            }
            if (ButtonFunctions == ButtonFunction.Skip)
            {
                Debug.Log("Skip");
                Sequence.Skip();
            }
            
            // Disarms only after a handled release, and an unarmed release changes nothing.
            MousedOver = false;
        }
    }
}
