/*
 * Writes the configured value to a named Animator bool every time this component is enabled.
 */
using UnityEngine;

public class SetAnimatorBoolWhenEnabled : MonoBehaviour
{

	[SerializeField]
	private Animator Animator;

	[SerializeField]
	private string BoolNameToFire;

	[SerializeField]
	private bool ValueToGiveToBool;

	void OnEnable ()
	{
		Animator.SetBool(BoolNameToFire, ValueToGiveToBool);
	}
}
