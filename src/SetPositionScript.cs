/*
 * Places this object at TargetObject's position plus Offset when enabled, and again in every
 * LateUpdate unless OnlyDoItAtStart is set.
 */
using UnityEngine;

public class SetPositionScript : MonoBehaviour {
    [SerializeField]
    private Transform TargetObject;
    [SerializeField]
    private Vector3 Offset;
    [SerializeField]
    private bool OnlyDoItAtStart;

    void OnEnable ()
    {
        this.transform.position = TargetObject.position + Offset;
	}

    private void LateUpdate()
    {
        // LateUpdate runs after Update, so the target's movement for this frame is already
        // applied.
        if (!OnlyDoItAtStart)
        {
            this.transform.position = TargetObject.position + Offset;
        }
    }
}
