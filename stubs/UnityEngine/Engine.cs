// Stand-in for the Unity engine: the frame loop that Unity runs, driven by a host that registers the scenes' builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene builders, by build index.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int? sceneToLoad;

        record Routine(MonoBehaviour owner, IEnumerator body, int frame, float resumeAt);

        static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        static float time;

        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Debug.lines.Clear();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                objects.RemoveAll(o => !o.dontDestroyOnLoad);
                routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
                int kept = objects.Count;
                scenes[index]();
                // Unity runs Awake and OnEnable as soon as a component is added to an active
                // object. Here they wait until the whole builder has run, and active objects made
                // outside a scene load never get them unless they are later reactivated.
                foreach (GameObject o in objects.Skip(kept).Where(o => o.activeSelf).ToList())
                    Enable(o);
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours())
                Send(b, "Update");
            foreach (Routine r in routines.Where(r => r.frame < frame && r.resumeAt <= time).ToList())
            {
                routines.Remove(r);
                Run(r.owner, r.body);
            }
        }

        internal static void Enable(GameObject o)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                Send(b, "OnEnable");
            }
        }

        // Runs a coroutine to its next yield: null resumes it next frame, WaitForSeconds once its time has passed.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
                routines.Add(new Routine(owner, body, frame, time + (body.Current is WaitForSeconds wait ? wait.seconds : 0f)));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(MonoBehaviour b, string message)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
        }
    }
}
