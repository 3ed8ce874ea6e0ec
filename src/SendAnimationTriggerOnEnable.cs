/*
 * Sets a named trigger on the assigned Animator each time this component is enabled.
 */
using UnityEngine;

public class SendAnimationTriggerOnEnable : MonoBehaviour
{
	[SerializeField]
	private Animator Animator;

	[SerializeField]
	private string StringToSend;

	void OnEnable ()
	{
		Animator.SetTrigger(StringToSend);
	}
}
