// Stand-in for the Unity engine: audio. No sound device; playing prints one line.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound " + clip.name);

        public void Play() => Console.WriteLine("loop on " + clip.name);

        public void Stop() => Console.WriteLine("loop off " + clip.name);
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
