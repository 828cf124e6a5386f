// Stand-in for the Unity engine, not the engine: the frame loop, game time and coroutines that the
// player would run. A host (the example, the tests) calls Engine.Run to let game time pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }

        static readonly List<Routine> routines = new List<Routine>();

        // Runs the routine to its first yield at once, as StartCoroutine does.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.due = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }

        // Runs frames of 1/60 s: Start once before the first Update of each enabled behaviour on an
        // active object, then Update, then the coroutines that are due.
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--)
            {
                List<Routine> waiting = routines.ToList();
                Time.deltaTime = 1f / 60;
                Time.time += Time.deltaTime;
                List<MonoBehaviour> live = GameObject.all.Where(g => g.activeInHierarchy)
                    .SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
                foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
                {
                    behaviour.started = true;
                    if (behaviour) behaviour.Call("Start");
                }
                foreach (MonoBehaviour behaviour in live)
                {
                    if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
                }
                foreach (Routine routine in waiting)
                {
                    // A destroyed owner's coroutines stop.
                    if (!routine.owner || Time.time >= routine.due && !Step(routine)) routines.Remove(routine);
                }
            }
        }

        // Destroys every object, for a host that builds a new scene.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToList()) Object.Destroy(go);
            routines.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
