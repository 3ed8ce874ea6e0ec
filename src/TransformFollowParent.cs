/*
 * Pins this object to its parent's origin and orientation every frame.
 */
using UnityEngine;

public class TransformFollowParent : MonoBehaviour
{
    void Update()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
