// Stand-in for the Unity engine: the engine's own part, which the example drives. It holds the objects of the
// loaded scene and the build's scene list, and runs the frames: Start, Update, then the coroutines that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Each frame's length in seconds of game time; a power of two, so the time adds up exactly.</summary>
        public const float frameLength = 1f / 64;
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The scenes in the build: each name and what builds that scene's objects.</summary>
        public static readonly Dictionary<string, Action> buildScenes = new Dictionary<string, Action>();

        static double time;
        static readonly List<(IEnumerator routine, double resumeAt)> waiting = new List<(IEnumerator, double)>();

        /// <summary>Runs frames for that span of game time, and at least one frame.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameLength));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            Time.deltaTime = frameLength;
            time += frameLength;
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf))
            {
                behaviour.Call("Update");
            }
            var due = waiting.Where(w => w.resumeAt <= time).ToList();
            waiting.RemoveAll(w => w.resumeAt <= time);
            foreach (var w in due)
            {
                Resume(w.routine);
            }
        }

        /// <summary>Runs a coroutine to its next yield, and has it wait for the time it yields or a frame.</summary>
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                waiting.Add((routine, time + wait));
            }
        }

        internal static void Clear()
        {
            objects.Clear();
            waiting.Clear();
        }
    }

    public static class Time
    {
        /// <summary>The length of the current frame in seconds.</summary>
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
