// Plays the engine's part for the scripts in src/: builds one scene of the lesson, wired as the
// inspector would wire it, plays frames, raises the controllers' events and prints what happens.
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.Events;
using VRTK;
using VRTK.Controllables;

// Objects load inactive and are enabled once wired, so that OnEnable sees the inspector's values.
List<GameObject> loading = new List<GameObject>();

// The hologram, its video, and the video's buttons, hidden at the quiz stop at 3 s.
GameObject hologram = new GameObject("hologram");
// The hologram is active from creation, so components added to it get OnEnable at once, before any
// Set call; objects made through Loading or Inactive wait until their fields are set.
Animator anim = hologram.AddComponent<Animator>();
// The stub Animator reads an unset name as its listed parameter's default, so Open starts false
// and Fade at 0; names not listed here, such as Rewound, Appear and Cutting, read as false until
// set.
anim.parameters = new[]
{
    new AnimatorControllerParameter { name = "Open", type = AnimatorControllerParameterType.Bool },
    new AnimatorControllerParameter { name = "Fade", type = AnimatorControllerParameterType.Float },
};
AnimatorReset animatorReset = hologram.AddComponent<AnimatorReset>();
TransformReset transformReset = hologram.AddComponent<TransformReset>();
// The player starts paused at 0 ms and its Update moves the clock by deltaTime while playing.
// Frames update objects in creation order, and this one comes before the sequence and events
// objects, so in each frame the sequencers see the time already advanced.
MediaPlayer player = new GameObject("video").AddComponent<MediaPlayer>();
GameObject buttons = new GameObject("video buttons");
// The quiz is not in the loading list, so it stays hidden until the 3 s stop activates it, and its
// components get OnEnable only then.
GameObject quiz = Inactive("quiz");
// Set replaces the empty list AddComponent put in Stops; with one stop, NextStop goes from 0 to 1
// once and nothing more happens until the sequencer's Reset.
HologramVideoSequencer sequence = new GameObject("sequence").AddComponent<HologramVideoSequencer>()
    .Set("HologramVideoPlayer", player).Set("Buttons", buttons).Set("AdditionalAnimator", anim)
    .Set("Stops", new List<VideoStop> { new VideoStop { TimeInSeconds = 3, ObjectToShow = quiz } });
// The events must stay in time order, because Update fires them by index and stops at the first
// one still ahead.
HologramVideoEventSequencer events = new GameObject("events").AddComponent<HologramVideoEventSequencer>()
    .Set("HologramVideoPlayer", player).Set("Events", new List<VideoEvent>
    {
        new VideoEvent { TimeInSeconds = 1, Event = Saying("event at 1 s: the skin") },
        new VideoEvent { TimeInSeconds = 5, Event = Saying("event at 5 s: the muscles") },
    });

// The quiz, where B is the right answer.
VRTK_InteractableObject answerA = Usable(new GameObject("answer A")), answerB = Usable(new GameObject("answer B"));
quiz.AddComponent<AudioSource>();
quiz.AddComponent<QuizScript>().Set("VideoSequence", sequence).Set("AnswerA", answerA).Set("AnswerB", answerB)
    .Set("CorrectSound", new AudioClip { name = "correct" }).Set("IncorrectSound", new AudioClip { name = "incorrect" })
    .Set("ACorrectObject", Inactive("A right")).Set("AIncorrectObject", Inactive("A wrong"))
    .Set("BCorrectObject", Inactive("B right")).Set("BIncorrectObject", Inactive("B wrong"));

// The start handle, the video buttons (Reset also restores the hologram's save points), rewind and the URL.
VRTK_InteractableObject start = Usable(new GameObject("start"));
Loading("unpauser").AddComponent<VideoUnpauser>().Set("VideoSequence", events).Set("UsableObject", start);
Dictionary<ButtonFunction, VRTK_InteractableObject> button = new Dictionary<ButtonFunction, VRTK_InteractableObject>();
foreach (ButtonFunction function in new[] { ButtonFunction.Pause, ButtonFunction.Play, ButtonFunction.Reset, ButtonFunction.Skip })
{
    GameObject gameObject = Loading(function + " button");
    button[function] = Usable(gameObject);
    VideoInterfaceButtons videoButton = gameObject.AddComponent<VideoInterfaceButtons>().Set("Sequence", events);
    // ButtonFunctions is set on an object that is still inactive, so the component's OnEnable, run
    // by the loop below, sees it along with Sequence.
    videoButton.ButtonFunctions = function;
    if (function == ButtonFunction.Reset)
    {
        // The stub UnityEvent calls listeners in the order they were added, so the animator is
        // restored before the transform.
        videoButton.Pressed.AddListener(animatorReset.ResetToSavePoint);
        videoButton.Pressed.AddListener(transformReset.ResetToSavePoint);
    }
}
GameObject rewind = Loading("rewind");
VRTK_InteractableObject rewindHandle = Usable(rewind);
rewind.AddComponent<RewindButton>().Set("Sequence", sequence).Set("AnimationTriggerToSend", "Rewound");
GameObject link = Loading("link");
VRTK_InteractableObject linkHandle = Usable(link);
link.AddComponent<SelectToOpenURL>().Set("DesiredURL", "http://localhost/anatomy-lesson");

// The dial over the three layer groups, and the table whose objects the reset button puts back.
VRTK_BaseControllable dial = new GameObject("dial").AddComponent<VRTK_BaseControllable>();
GameObject skin = new GameObject("skin"), muscle = new GameObject("muscle"), skeleton = new GameObject("skeleton");
Loading("view switcher").AddComponent<ViewSwitcher>().Set("Dial", dial).Set("SkinGroup", new List<GameObject> { skin })
    .Set("MuscleGroup", new List<GameObject> { muscle }).Set("SkeletonGroup", new List<GameObject> { skeleton });
GameObject table = new GameObject("table"), resetButton = new GameObject("reset button"), burst = new GameObject("burst");
resetButton.transform.SetParent(table.transform);
burst.transform.SetParent(table.transform);
ParticleSystem particle = burst.AddComponent<ParticleSystem>();
burst.AddComponent<AudioSource>().clip = new AudioClip { name = "chime" };
GameObject heart = new GameObject("heart");
// ResetButton is enabled only after this line, so anything it records on enable or start sees the
// heart at (0, 1, 0).
heart.transform.position = new Vector3(0, 1, 0);
Rigidbody heartBody = heart.AddComponent<Rigidbody>();
VRTK_BaseControllable press = resetButton.AddComponent<VRTK_BaseControllable>();
Loading("resetter").AddComponent<ResetButton>().Set("Controllable", press).Set("ObjectsToReset", new List<Transform> { heart.transform });
VRTK_InteractableObject tableHandle = Usable(Loading("table handle"));
tableHandle.gameObject.AddComponent<ResetObjectsOnTableMove>();

// The tool, the teleporting rig, the panel that sets the animator on enable, and the movers.
GameObject scalpel = Loading("scalpel");
VRTK_InteractableObject grabbedScalpel = Usable(scalpel);
scalpel.AddComponent<AudioSource>();
scalpel.AddComponent<UseTool>().Set("GrabbedObject", grabbedScalpel).Set("Anim", anim).Set("AnimCommand", "Cutting")
    .Set("UseSound", new AudioClip { name = "buzz" }).Set("UnuseSound", new AudioClip { name = "click" });
GameObject rig = Loading("rig");
VRTK_HeightAdjustTeleport teleporter = rig.AddComponent<VRTK_HeightAdjustTeleport>();
AudioSource whoosh = rig.AddComponent<AudioSource>();
whoosh.clip = new AudioClip { name = "whoosh" };
rig.AddComponent<TeleportSound>().Set("SoundEffect", whoosh);
// The panel is inactive and not in the loading list, so its three components set nothing on the
// animator until the panel is shown near the end.
GameObject panel = Inactive("info panel");
panel.AddComponent<SendAnimationTriggerOnEnable>().Set("Animator", anim).Set("StringToSend", "Appear");
panel.AddComponent<SetAnimatorBoolWhenEnabled>().Set("Animator", anim).Set("BoolNameToFire", "Open").Set("ValueToGiveToBool", true);
panel.AddComponent<SetAnimatorFloatWhenEnabled>().Set("Animator", anim).Set("FloatToModify", "Fade").Set("AnimationSpeed", 2f);
GameObject destination = new GameObject("destination");
destination.transform.position = new Vector3(2, 1, 0);
GameObject mover = Loading("mover"), label = Loading("label"), badge = new GameObject("badge");
// Set returns the component itself, so Destination, assigned directly, lands on the same
// SmoothMoveOnEnable.
mover.AddComponent<SmoothMoveOnEnable>().Set("SmoothTime", 0.5f).Destination = destination.transform;
label.AddComponent<SetPositionScript>().Set("TargetObject", mover.transform).Set("Offset", new Vector3(0, 0.5f, 0));
badge.transform.SetParent(mover.transform);
// SetParent came first, so this position is relative to the mover; the stub Transform works out
// the badge's world position from the mover's on each read, (1, 0, 0) past it while the mover has
// no rotation.
badge.transform.localPosition = new Vector3(1, 0, 0);
badge.AddComponent<TransformFollowParent>();
MeshRenderer screen = hologram.AddComponent<MeshRenderer>();
hologram.AddComponent<TileTexture>();
foreach (GameObject gameObject in loading)
{
    // Each SetActive(true) sends OnEnable to every component on that object, now wired, in the
    // order the objects were loaded.
    gameObject.SetActive(true);
}

// On this zero-length first frame, every component on an active object gets Start, then the update
// messages run with deltaTime 0, so the video clock stays at 0.
Engine.PlayFrame(0);
hologram.transform.position = new Vector3(0, 1, 2);
// The save points hold (0, 1, 2) and Open false; both are changed below so that the Reset button's
// listeners have something to restore.
animatorReset.SetSavePoint();
transformReset.SetSavePoint();
Press(start);
// Once start has set the video playing, the first second fires the 1 s event. At 3000 ms in the
// third frame the stop pauses the clock, hides the buttons and shows the quiz, and the fourth
// frame leaves the clock there, so the line below prints 3.0.
Frames(4, 1);
Say($"video at {Seconds()} s, paused: {!player.Control.IsPlaying()}, buttons shown: {buttons.activeSelf}, quiz shown: {quiz.activeSelf}");
Press(answerA);
Say($"after A: video playing: {player.Control.IsPlaying()}");
Press(answerB);
Say($"after B: video playing: {player.Control.IsPlaying()}, buttons shown: {buttons.activeSelf}");
// With the 1 s event already fired, Skip seeks to the next event at 5000 ms; the zero-length frame
// then fires the 5 s event without moving the clock, so the line below prints 5.0.
Press(button[ButtonFunction.Skip]);
Frames(1, 0);
Say($"skipped to {Seconds()} s");
anim.SetBool("Open", true);
hologram.transform.position = new Vector3(3, 0, 0);
// One more second of play takes the clock to 6000 ms, past the last event, so no event fires.
Frames(1, 1);
Say($"played on to {Seconds()} s");
// Reverse steps NextEvent back from 2 to 1 and seeks to 5000 ms; the zero-length frame fires the 5
// s event again, and the reading is 5.0.
Press(button[ButtonFunction.Reset]);
Frames(1, 0);
Say($"reversed to {Seconds()} s; save points restored: hologram at {hologram.transform.position}, Open {anim.GetBool("Open")}");
// No frame follows, so the stop sequencer's Reset has hidden the quiz but has not yet checked the
// 3 s stop again.
Press(rewindHandle);
Say($"rewound to {Seconds()} s, quiz shown: {quiz.activeSelf}, Rewound sent: {anim.GetBool("Rewound")}");
foreach (float value in new[] { 1f, 2f, 3f })
{
    dial.ChangeValue(value);
    Say($"dial at {value}: skin {skin.activeSelf}, muscle {muscle.activeSelf}, skeleton {skeleton.activeSelf}");
}
// The heart is moved and given a velocity first, so the printout shows whether releasing the table
// and pressing the button put both back.
heart.transform.position = new Vector3(4, 0, 4);
heartBody.velocity = new Vector3(0, -2, 0);
tableHandle.Ungrab();
press.ReachMaxLimit();
Say($"reset button: heart back at {heart.transform.position}, velocity {heartBody.velocity}, burst playing: {particle.isPlaying}");
grabbedScalpel.Use();
Say($"scalpel used: Cutting {anim.GetBool("Cutting")}");
grabbedScalpel.Unuse();
Say($"scalpel released: Cutting {anim.GetBool("Cutting")}");
teleporter.Teleport();
Press(linkHandle);
panel.SetActive(true);
Say($"panel shown: Appear {anim.GetBool("Appear")}, Open {anim.GetBool("Open")}");
// Ten frames of 0.1 s add one second, taking Time.time from 5 to 6, and give the mover, label and
// badge ten updates each.
Frames(10, 0.1f);
Say($"after 1 s more: Fade {anim.GetFloat("Fade"):F2}; mover at {mover.transform.position}, label at {label.transform.position}, badge at {badge.transform.position}");
// Time.time is a float sum of every frame's deltaTime; F1 rounds away the error left by the ten
// 0.1 s steps and prints 6.0.
Say($"texture offset at {Time.time:F1} s: {screen.material.GetTextureOffset("_MainTex")}");

// A new GameObject starts active, so deactivating it here sends OnDisable only to its Transform;
// components added later get no OnEnable until the object is activated.
GameObject Inactive(string name)
{
    GameObject gameObject = new GameObject(name);
    gameObject.SetActive(false);
    return gameObject;
}

GameObject Loading(string name)
{
    GameObject gameObject = Inactive(name);
    loading.Add(gameObject);
    return gameObject;
}

VRTK_InteractableObject Usable(GameObject gameObject) => gameObject.AddComponent<VRTK_InteractableObject>();

// Builds the UnityEvent that a VideoEvent invokes, with one listener that prints the text.
UnityEvent Saying(string text)
{
    UnityEvent said = new UnityEvent();
    said.AddListener(() => Say(text));
    return said;
}

// Use and Unuse each raise the object's event at once, so every handler has run before Press
// returns; the name is printed first so the output shows what followed the press.
void Press(VRTK_InteractableObject usable)
{
    Say("press " + usable.gameObject.name);
    usable.Use();
    usable.Unuse();
}

// Each call adds count × deltaTime to Time.time; a deltaTime of 0 runs the updates without moving
// the video clock.
void Frames(int count, float deltaTime)
{
    for (int i = 0; i < count; i++)
    {
        Engine.PlayFrame(deltaTime);
    }
}

// Converts milliseconds to seconds with one decimal, so 3000 gives 3.0.
string Seconds() => (player.Control.GetCurrentTimeMs() / 1000).ToString("F1");

void Say(string text) => System.Console.WriteLine(text);
