using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using RenderHeads.Media.AVProVideo;

public enum ButtonFunction { Pause, Play, Reset, Skip }

/// <summary>
/// An event invoked when the video's time passes TimeInSeconds.
/// </summary>
[System.Serializable]
public class VideoEvent
{
    public float TimeInSeconds;
    public UnityEvent Event;
}

/// <summary>
/// Invokes each event once as the hologram video passes it, and takes the video buttons' calls.
/// The events are listed in time order.
/// </summary>
public class HologramVideoEventSequencer : MonoBehaviour
{
    public MediaPlayer HologramVideoPlayer;

    [SerializeField]
    private List<VideoEvent> Events;
    private int NextEvent = 0;

    void Update()
    {
        while (NextEvent < Events.Count && HologramVideoPlayer.Control.GetCurrentTimeMs() >= Events[NextEvent].TimeInSeconds * 1000)
        {
            Events[NextEvent].Event.Invoke();
            NextEvent++;
        }
    }

    public void Play()
    {
        HologramVideoPlayer.Control.Play();
    }

    public void Pause()
    {
        HologramVideoPlayer.Control.Pause();
    }

    /// <summary>
    /// Seeks to the next event so that it fires; with none left nothing happens.
    /// </summary>
    public void Skip()
    {
        if (NextEvent < Events.Count)
        {
            HologramVideoPlayer.Control.Seek(Events[NextEvent].TimeInSeconds * 1000);
        }
    }

    /// <summary>
    /// Back to the start of the part being played: the last event fired fires again, and before
    /// the first event the video goes back to 0.
    /// </summary>
    public void Reverse()
    {
        if (NextEvent > 0)
        {
            NextEvent--;
            HologramVideoPlayer.Control.Seek(Events[NextEvent].TimeInSeconds * 1000);
        }
        else
        {
            HologramVideoPlayer.Control.Seek(0);
        }
    }
}
