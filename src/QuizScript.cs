/*
 * Runs a two-answer quiz on two VRTK interactable objects. A Used event on an answer arms it, and
 * the following Unused event selects it, while AIsCorrectBIsNot decides which answer is right. A
 * correct pick shows its own correct marker and the other answer's incorrect marker and plays the
 * correct sound. If a video sequence is set, it also starts the video and shows the sequence's
 * buttons. A wrong pick shows only its own incorrect marker and plays the incorrect sound. Each
 * answer reacts once per enable period, and OnDisable clears those flags and hides all four
 * markers.
 */
using UnityEngine;
using VRTK;

public class QuizScript : MonoBehaviour {

    [SerializeField]
    private HologramVideoSequencer VideoSequence;
    [SerializeField]
    private VRTK_InteractableObject AnswerA;
    [SerializeField]
    private VRTK_InteractableObject AnswerB;
    private AudioSource SoundEffectPlayer;
    [SerializeField]
    private AudioClip CorrectSound;
    [SerializeField]
    private AudioClip IncorrectSound;

    [SerializeField]
    private GameObject ACorrectObject;
    [SerializeField]
    private GameObject AIncorrectObject;

    [SerializeField]
    private GameObject BCorrectObject;
    [SerializeField]
    private GameObject BIncorrectObject;

    private bool AMousedOver = false;
    private bool BMousedOver = false;
    /// <summary>
    /// Set on an answer's first selection, so later selections of that answer do nothing until the
    /// component is disabled.
    /// </summary>
    private bool ACompletedAction = false;
    private bool BCompletedAction = false;
    /// <summary>
    /// True makes A correct and B wrong, and false makes B correct and A wrong.
    /// </summary>
    public bool AIsCorrectBIsNot = false;

    void OnEnable ()
    {
        // Fetched on every enable, and both selection handlers play their sounds through it.
        SoundEffectPlayer = GetComponent<AudioSource>();

        if (AnswerA != null)
        {
            AnswerA.InteractableObjectUsed += AMouseOver;
            AnswerA.InteractableObjectUnused += ASelected;
        }

        if (AnswerB != null)
        {
            AnswerB.InteractableObjectUsed += BMouseOver;
            AnswerB.InteractableObjectUnused += BSelected;
        }
    }

    private void OnDisable()
    {
        if (AnswerA != null)
        {
            AnswerA.InteractableObjectUsed -= AMouseOver;
            AnswerA.InteractableObjectUnused -= ASelected;
        }

        if (AnswerB != null)
        {
            AnswerB.InteractableObjectUsed -= BMouseOver;
            AnswerB.InteractableObjectUnused -= BSelected;
        }

        // Clearing these lets each answer be chosen again after the next enable.
        ACompletedAction = false;
        BCompletedAction = false;
        ACorrectObject.SetActive(false);
        AIncorrectObject.SetActive(false);
        BCorrectObject.SetActive(false);
        BIncorrectObject.SetActive(false);
    }

    private void AMouseOver(object sender, InteractableObjectEventArgs e)
    {
        AMousedOver = true;
    }

    private void BMouseOver(object sender, InteractableObjectEventArgs e)
    {
        BMousedOver = true;
    }

    private void ASelected (object sender, InteractableObjectEventArgs e)
    {
        if (AMousedOver)
        {
            if (!ACompletedAction)
            {                
                ACompletedAction = true;
                if (AIsCorrectBIsNot)
                {
                    if (VideoSequence != null)
                    {
                        VideoSequence.HologramVideoPlayer.Control.Play();
                        VideoSequence.Buttons.SetActive(true);
                    }
                    ACorrectObject.SetActive(true);
                    BIncorrectObject.SetActive(true);
                    SoundEffectPlayer.PlayOneShot(CorrectSound);
                }
                else
                {
                    AIncorrectObject.SetActive(true);
                    SoundEffectPlayer.PlayOneShot(IncorrectSound);
                }
            }
            // Cleared whether or not the selection was handled, so another selection needs a fresh
            // Used event.
            AMousedOver = false;
        }
    }
    
    /// <summary>
    /// Mirrors ASelected with the correct answer inverted.
    /// </summary>
    private void BSelected(object sender, InteractableObjectEventArgs e)
    {
        if (BMousedOver)
        {
            if (!BCompletedAction)
            {
                BCompletedAction = true;
                if (!AIsCorrectBIsNot)
                {
                    if (VideoSequence != null)
                    {
                        VideoSequence.HologramVideoPlayer.Control.Play();
                        VideoSequence.Buttons.SetActive(true);
                    }
                    BCorrectObject.SetActive(true);
                    AIncorrectObject.SetActive(true);
                    SoundEffectPlayer.PlayOneShot(CorrectSound);
                }
                else
                {
                    BIncorrectObject.SetActive(true);
                    SoundEffectPlayer.PlayOneShot(IncorrectSound);
                }
            }
            BMousedOver = false;
        }
    }
}
