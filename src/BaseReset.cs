/*
 * Defines empty save and restore hooks for reset components to override.
 */
using UnityEngine;

public class BaseReset : MonoBehaviour
{
	public virtual void SetSavePoint() { }
	public virtual void ResetToSavePoint() { }
}
