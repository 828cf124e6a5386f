// Stand-in for the Unity engine, not the engine: animations and sound, remembered or written to the
// console instead of played.
using System;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        string clip;

        public void Play(string animation) { clip = animation; }

        public bool IsPlaying(string animation) => clip == animation;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("AudioSource " + Array.IndexOf(GetComponents<AudioSource>(), this) + " plays");
        }
    }
}
