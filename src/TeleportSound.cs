/*
 * Plays the AudioSource's assigned clip each time the VRTK height-adjust teleporter on this
 * GameObject raises its Teleporting event.
 */
using UnityEngine;
using VRTK;

public class TeleportSound : MonoBehaviour {

    private VRTK_HeightAdjustTeleport Teleporter;
    [SerializeField]
    private AudioSource SoundEffect;
    void OnEnable () {
        // Looked up on every enable, and OnDisable unsubscribes from that same instance.
        Teleporter = GetComponent<VRTK_HeightAdjustTeleport>();
        Teleporter.Teleporting += Teleport;
	}

    private void OnDisable ()
    {
        Teleporter.Teleporting -= Teleport;
    }
	
    private void Teleport (object sender, DestinationMarkerEventArgs e)
    {
        SoundEffect.PlayOneShot(SoundEffect.clip);
    }
}
