// Stand-in for UnityEngine.AudioSource (Unity engine; no sound device): it keeps its clip, volume,
// mute, loop and play state. GetSpectrumData gives silence.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null || isPlaying; }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
        }

        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples, 0, samples.Length);
        }
    }

    public class AudioClip : Object
    {
    }

    public enum FFTWindow
    {
        BlackmanHarris
    }
}
