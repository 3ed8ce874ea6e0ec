// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): the player's Control is a
// clock that runs in Update while playing; nothing is decoded or shown.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayer : MonoBehaviour
    {
        public MediaControl Control { get; } = new MediaControl();

        void Update()
        {
            if (Control.IsPlaying())
            {
                Control.Seek(Control.GetCurrentTimeMs() + Time.deltaTime * 1000);
            }
        }
    }

    public class MediaControl
    {
        private float timeMs;
        private bool playing;

        public void Play() => playing = true;
        public void Pause() => playing = false;
        public void Rewind() => timeMs = 0;
        public void Seek(float timeMs) => this.timeMs = timeMs;
        public float GetCurrentTimeMs() => timeMs;
        public bool IsPlaying() => playing;
    }
}
