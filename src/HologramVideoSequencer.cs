using System.Collections.Generic;
using UnityEngine;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// A point in the video where it stops and shows an object, such as a quiz.
/// </summary>
[System.Serializable]
public class VideoStop
{
    public float TimeInSeconds;
    public GameObject ObjectToShow;
}

/// <summary>
/// Pauses the hologram video at each stop in turn, hides its buttons and shows that stop's object.
/// A right answer in QuizScript plays the video again and shows the buttons.
/// </summary>
public class HologramVideoSequencer : MonoBehaviour
{
    public MediaPlayer HologramVideoPlayer;
    public GameObject Buttons;
    // Held for RewindButton, which sends it a trigger.
    public Animator AdditionalAnimator;

    [SerializeField]
    private List<VideoStop> Stops;
    private int NextStop = 0;

    void Update()
    {
        if (NextStop < Stops.Count && HologramVideoPlayer.Control.GetCurrentTimeMs() >= Stops[NextStop].TimeInSeconds * 1000)
        {
            HologramVideoPlayer.Control.Pause();
            Buttons.SetActive(false);
            Stops[NextStop].ObjectToShow.SetActive(true);
            NextStop++;
        }
    }

    /// <summary>
    /// Back to the first stop with every stop's object hidden; RewindButton calls this after
    /// rewinding the video.
    /// </summary>
    public void Reset()
    {
        NextStop = 0;
        for (int i = 0; i < Stops.Count; i++)
        {
            Stops[i].ObjectToShow.SetActive(false);
        }
        Buttons.SetActive(true);
    }
}
