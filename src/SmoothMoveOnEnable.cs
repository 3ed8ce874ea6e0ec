/*
 * Eases this object toward Destination's position and rotation after each enable and stops once it
 * is within EndingDistance.
 */
using UnityEngine;

public class SmoothMoveOnEnable : MonoBehaviour {
    Vector3 velocity = Vector3.zero;
    public Transform Destination;
    [SerializeField]
    private float SmoothTime;
    [SerializeField]
    private float EndingDistance = 0.1f;

    [SerializeField]
    private bool done = false;

    private void OnEnable()
    {
        done = false;
    }
    void LateUpdate ()
    {
        if (!done)
        {
            this.transform.position = Vector3.SmoothDamp(this.transform.position, Destination.position, ref velocity, SmoothTime);
            // SmoothTime also serves as the rotation step in degrees per frame, so the turn rate
            // depends on frame rate.
            this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Destination.rotation, SmoothTime);
        }

        // Once the object is in range, done stays true until the next enable resets it.
        if (Vector3.Distance(this.transform.position, Destination.position) <= EndingDistance)
        {
            done = true;
        }

        
	}
}
