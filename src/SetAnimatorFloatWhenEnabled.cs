/*
 * Ramps a named Animator float from 0 to 1 over AnimationSpeed seconds and restarts the ramp each
 * time the component is enabled.
 */
using UnityEngine;

public class SetAnimatorFloatWhenEnabled : MonoBehaviour
{

    [SerializeField]
    private Animator Animator;

    [SerializeField]
    private string FloatToModify;

    [SerializeField]
    private float FloatToLerp;
    private bool Start;
    private float totalTime;
    private float currentTime;

    [SerializeField]
    private float AnimationSpeed;
    
    private void OnEnable()
    {
        Start = true;
        FloatToLerp = 0;
        currentTime = 0;
        totalTime = AnimationSpeed;
    }

    void Update()
    {
        currentTime += Time.deltaTime;
        // Example: with AnimationSpeed 2, the value is 0.25 after 0.5 seconds and stays clamped at
        // 1 from 2 seconds on.
        FloatToLerp = Mathf.Clamp01(currentTime / totalTime);
        Animator.SetFloat(FloatToModify, FloatToLerp);
    }
    
    private void OnDisable ()
    {
        Start = false;
        FloatToLerp = 0;
    }
}
