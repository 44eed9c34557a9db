// Stand-in, not Unity's code: the player loop that the Unity engine runs, driven here by the host
// (example/ and the tests). Only what the scripts in src/ rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the active scene's behaviours as Unity does: Awake and OnEnable when their object becomes
    /// active, Start before the next frame in the order they were made, then each frame Update, due
    /// Invoke calls and coroutines, all counted in scaled time.
    /// </summary>
    public static class Engine
    {
        /// <summary>What a player would see or hear happen once: sounds, ads, URLs, scenes, saved prefs.</summary>
        public static event Action<string> Reported;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
        internal static bool loading;
        static double time;
        static int frame;

        public static void Report(string what) => Reported?.Invoke(what);

        /// <summary>Runs one frame that lasts the given real seconds.</summary>
        public static void RunFrame(float seconds)
        {
            SceneManager.LoadPending();
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in behaviours.ToArray())
                if (b.awake && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var i in invokes.ToArray())
                if (i.due <= time && invokes.Remove(i)) Call(i.owner, i.method);
            foreach (var r in routines.ToArray())
                if (r.due <= time && r.frame < frame && routines.Remove(r)) Step(r.owner, r.routine);
            Input.keysDown.Clear();
        }

        internal static void Add(MonoBehaviour b) => behaviours.Add(b);

        // Awake once, then OnEnable each time the object becomes active, while it stays active.
        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && go.activeSelf)
                {
                    if (!b.awake) { b.awake = true; Call(b, "Awake"); }
                    if (b.enabled && !b.live && go.activeSelf) { b.live = true; Call(b, "OnEnable"); }
                }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that scaled time.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
            }
            catch (Exception e) { Report("exception " + e.GetType().Name + " in " + owner.GetType().Name + ": " + e.Message); }
        }

        internal static void Stop(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        // Drops the scene's objects with their pending Invoke calls and coroutines.
        internal static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
        }

        // Calls the parameterless method of that name, private ones too; an exception is reported and
        // the game goes on, as Unity logs it.
        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { method?.Invoke(b, null); }
            catch (TargetInvocationException e)
            {
                Report("exception " + e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message);
            }
        }
    }
}
