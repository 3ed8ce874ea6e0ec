/*
 * Checks the video sequencing components against a MediaPlayer. HologramVideoSequencer pauses at a
 * stop time, hides Buttons and shows an object. QuizScript resumes playback on the right answer,
 * and RewindButton returns to the start. HologramVideoEventSequencer with VideoInterfaceButtons
 * plays, pauses, resets and skips between timed events. Every test gets a new player and Buttons
 * object from the constructor, which runs after SceneTest's, so they live in that test's fresh
 * scene.
 */
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.Events;
using VRTK;
using Xunit;

public class VideoTests : SceneTest
{
    private readonly MediaPlayer player;
    private readonly GameObject buttons;

    public VideoTests()
    {
        player = new GameObject("video").AddComponent<MediaPlayer>();
        buttons = new GameObject("buttons");
    }

    /// <summary>
    /// Builds a sequencer with a single stop at 2 s that shows the given object.
    /// </summary>
    private HologramVideoSequencer StopAtTwoSeconds(GameObject shown)
    {
        return new GameObject("sequence").AddComponent<HologramVideoSequencer>()
            .Set("HologramVideoPlayer", player).Set("Buttons", buttons)
            .Set("Stops", new List<VideoStop> { new VideoStop { TimeInSeconds = 2, ObjectToShow = shown } });
    }

    private void PlaysToTheStop(GameObject shown)
    {
        player.Control.Play();
        // Three frames of 1 s would reach 3000 ms, but the stop pauses the player at exactly 2000,
        // hides Buttons and activates the shown object.
        Frames(3, 1);
        Assert.False(player.Control.IsPlaying());
        Assert.Equal(2000, player.Control.GetCurrentTimeMs());
        Assert.False(buttons.activeSelf);
        Assert.True(shown.activeSelf);
    }

    /// <summary>
    /// Runs once with A as the right answer and once with B.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void QuizAtTheStopTakesAWrongThenTheRightAnswer(bool aIsCorrect)
    {
        GameObject quiz = Inactive("quiz");
        HologramVideoSequencer sequence = StopAtTwoSeconds(quiz);
        VRTK_InteractableObject a = new GameObject("A").AddComponent<VRTK_InteractableObject>();
        VRTK_InteractableObject b = new GameObject("B").AddComponent<VRTK_InteractableObject>();
        GameObject aRight = Inactive("A right"), aWrong = Inactive("A wrong"), bRight = Inactive("B right"), bWrong = Inactive("B wrong");
        AudioClip correct = new AudioClip { name = "correct" }, incorrect = new AudioClip { name = "incorrect" };
        AudioSource sound = quiz.AddComponent<AudioSource>();
        quiz.AddComponent<QuizScript>().Set("VideoSequence", sequence).Set("AnswerA", a).Set("AnswerB", b)
            .Set("CorrectSound", correct).Set("IncorrectSound", incorrect).Set("AIsCorrectBIsNot", aIsCorrect)
            .Set("ACorrectObject", aRight).Set("AIncorrectObject", aWrong).Set("BCorrectObject", bRight).Set("BIncorrectObject", bWrong);
        PlaysToTheStop(quiz);

        Press(aIsCorrect ? b : a);
        Assert.True((aIsCorrect ? bWrong : aWrong).activeSelf);
        Assert.Equal(new[] { incorrect }, sound.played);
        // A wrong answer leaves the video paused even after another second.
        Frames(1, 1);
        Assert.False(player.Control.IsPlaying());

        // The right answer resumes playback and shows Buttons and its own marker, while the
        // earlier wrong marker stays visible.
        Press(aIsCorrect ? a : b);
        Assert.True(player.Control.IsPlaying());
        Assert.True(buttons.activeSelf);
        Assert.True((aIsCorrect ? aRight : bRight).activeSelf);
        Assert.True((aIsCorrect ? bWrong : aWrong).activeSelf);
        Assert.Equal(new[] { incorrect, correct }, sound.played);

        // A second right answer plays nothing more. Disabling the quiz hides all four markers, and
        // re-enabling lets the right answer count again, for a third sound.
        Press(aIsCorrect ? a : b);
        Assert.Equal(2, sound.played.Count);
        quiz.SetActive(false);
        Assert.All(new[] { aRight, aWrong, bRight, bWrong }, marker => Assert.False(marker.activeSelf));
        quiz.SetActive(true);
        Press(aIsCorrect ? a : b);
        Assert.Equal(3, sound.played.Count);
    }

    [Fact]
    public void RewindGoesBackToTheStartAndTheStopComesAgain()
    {
        GameObject quiz = Inactive("quiz");
        HologramVideoSequencer sequence = StopAtTwoSeconds(quiz);
        sequence.AdditionalAnimator = new GameObject("hologram").AddComponent<Animator>();
        GameObject rewind = new GameObject("rewind");
        VRTK_InteractableObject usable = rewind.AddComponent<VRTK_InteractableObject>();
        rewind.AddComponent<RewindButton>().Set("Sequence", sequence).Set("AnimationTriggerToSend", "Rewound");
        PlaysToTheStop(quiz);

        // Rewinding sets the time to 0, hides the quiz, shows Buttons and sends the trigger to
        // AdditionalAnimator. The next run then pauses at the same stop again.
        Press(usable);
        Assert.Equal(0, player.Control.GetCurrentTimeMs());
        Assert.False(quiz.activeSelf);
        Assert.True(buttons.activeSelf);
        Assert.True(sequence.AdditionalAnimator.GetBool("Rewound"));
        PlaysToTheStop(quiz);
    }

    [Fact]
    public void InterfaceButtonsRunTheirListenersThenTheSequencer()
    {
        List<string> seen = new List<string>();
        UnityEvent first = new UnityEvent(), second = new UnityEvent();
        first.AddListener(() => seen.Add("event at 1"));
        second.AddListener(() => seen.Add("event at 3"));
        HologramVideoEventSequencer sequence = new GameObject("events").AddComponent<HologramVideoEventSequencer>()
            .Set("HologramVideoPlayer", player).Set("Events", new List<VideoEvent>
            {
                new VideoEvent { TimeInSeconds = 1, Event = first },
                new VideoEvent { TimeInSeconds = 3, Event = second },
            });
        Dictionary<ButtonFunction, VRTK_InteractableObject> button = new Dictionary<ButtonFunction, VRTK_InteractableObject>();
        foreach (ButtonFunction function in new[] { ButtonFunction.Pause, ButtonFunction.Play, ButtonFunction.Reset, ButtonFunction.Skip })
        {
            GameObject gameObject = new GameObject(function.ToString());
            button[function] = gameObject.AddComponent<VRTK_InteractableObject>();
            VideoInterfaceButtons buttonScript = gameObject.AddComponent<VideoInterfaceButtons>().Set("Sequence", sequence);
            buttonScript.ButtonFunctions = function;
            // The listener records the playing state at the moment of the press. Since Play logs
            // False, each entry shows the player before the button's own action takes effect.
            buttonScript.Pressed.AddListener(() => seen.Add(function + " pressed while playing " + player.Control.IsPlaying()));
        }

        // An Unuse without a Use does nothing: no listener runs and the player stays stopped.
        button[ButtonFunction.Play].Unuse();
        Assert.Empty(seen);
        Assert.False(player.Control.IsPlaying());

        Press(button[ButtonFunction.Play]);
        Engine.PlayFrame(0.5f);
        // Reset at 500 ms, before the first event, returns to 0. Three more frames of 0.5 s then
        // reach 1500 ms and fire the event at 1 s on the way.
        Press(button[ButtonFunction.Reset]);
        Assert.Equal(0, player.Control.GetCurrentTimeMs());
        Frames(3, 0.5f);
        Press(button[ButtonFunction.Pause]);
        Assert.False(player.Control.IsPlaying());
        Assert.Equal(1500, player.Control.GetCurrentTimeMs());

        // Reset while paused at 1500 ms is expected at 1000 ms and fires the event at 1 s again,
        // with the player still paused. So it goes back to the latest event already passed rather
        // than to 0.
        Press(button[ButtonFunction.Reset]);
        Engine.PlayFrame(0.5f);
        Assert.Equal(1000, player.Control.GetCurrentTimeMs());
        // Skip from 1000 ms jumps to the event at 3 s and fires it. A second Skip, with no later
        // event, leaves the time at 3000 ms.
        Press(button[ButtonFunction.Skip]);
        Engine.PlayFrame(0.5f);
        Press(button[ButtonFunction.Skip]);
        Assert.Equal(3000, player.Control.GetCurrentTimeMs());
        Assert.Equal(new[]
        {
            "Play pressed while playing False", "Reset pressed while playing True", "event at 1", "Pause pressed while playing True",
            "Reset pressed while playing False", "event at 1", "Skip pressed while playing False", "event at 3", "Skip pressed while playing False",
        }, seen);
    }

    [Fact]
    public void UnpauserPlaysOnPressGrabAndEnable()
    {
        HologramVideoEventSequencer sequence = new GameObject("events").AddComponent<HologramVideoEventSequencer>().Set("HologramVideoPlayer", player);
        VRTK_InteractableObject usable = new GameObject("handle").AddComponent<VRTK_InteractableObject>();
        GameObject unpauser = Inactive("unpauser");
        unpauser.AddComponent<VideoUnpauser>().Set("VideoSequence", sequence).Set("UsableObject", usable);
        unpauser.SetActive(true);
        Assert.False(player.Control.IsPlaying());

        // An Unuse alone does not play. A full press does, and so does a grab after pausing.
        usable.Unuse();
        Assert.False(player.Control.IsPlaying());
        Press(usable);
        Assert.True(player.Control.IsPlaying());
        player.Control.Pause();
        usable.Grab();
        Assert.True(player.Control.IsPlaying());
        player.Control.Pause();

        // With PerformOnAwake set and no UsableObject, enabling the object plays the video by
        // itself.
        GameObject onAwake = Inactive("on awake");
        onAwake.AddComponent<VideoUnpauser>().Set("VideoSequence", sequence).Set("PerformOnAwake", true);
        onAwake.SetActive(true);
        Assert.True(player.Control.IsPlaying());
    }
}
