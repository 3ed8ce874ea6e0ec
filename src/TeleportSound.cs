using UnityEngine;
using VRTK;

/// <summary>
/// Plays the source's own clip each time the teleporter on this object teleports.
/// </summary>
public class TeleportSound : MonoBehaviour {

    private VRTK_HeightAdjustTeleport Teleporter;
    [SerializeField]
    private AudioSource SoundEffect;
    /// <summary>
    /// Subscribes on every enable with no unsubscribe, so a re-enable adds another handler and the
    /// sound plays more than once.
    /// </summary>
    void OnEnable () {
        Teleporter = GetComponent<VRTK_HeightAdjustTeleport>();
        Teleporter.Teleporting += Teleport;
	}
	
    private void Teleport (object sender, DestinationMarkerEventArgs e)
    {
        SoundEffect.PlayOneShot(SoundEffect.clip);
    }
}
