// Stand-in for the Unity engine, stand-in only: the frame loop that the host runs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
        }

        public static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static double time;
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // One frame: Start before a script's first Update, Update, coroutines, triggers, then
        // the objects whose Destroy time has come.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour script)
                    {
                        scripts.Add(script);
                    }
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Running(script) && !script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Running(script))
                {
                    script.Call("Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner)
                {
                    routines.Remove(routine);
                }
                else if (time >= routine.resumeAt)
                {
                    Resume(routine);
                }
            }
            Triggers();
            foreach (KeyValuePair<Object, double> entry in doomed.ToArray())
            {
                if (time >= entry.Value)
                {
                    doomed.Remove(entry);
                    Kill(entry.Key);
                }
            }
            objects.RemoveAll(go => go.destroyed);
        }

        static bool Running(MonoBehaviour script)
        {
            return script && script.enabled && script.gameObject.activeInHierarchy;
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.steps.MoveNext())
            {
                WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
                routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
                routines.Add(routine);
            }
        }

        // Sends OnTriggerEnter2D / OnTriggerExit2D to both sides when two boxes, one a trigger,
        // begin or stop overlapping.
        static void Triggers()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in objects)
            {
                Collider2D collider = go.GetComponent<Collider2D>();
                if (collider && collider.enabled && go.activeInHierarchy)
                {
                    colliders.Add(collider);
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Bounds a = colliders[i].bounds;
                    Bounds b = colliders[j].bounds;
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D, Collider2D) pair in now)
            {
                if (!touching.Contains(pair))
                {
                    Send("OnTriggerEnter2D", pair.Item1, pair.Item2);
                }
            }
            foreach ((Collider2D, Collider2D) pair in touching)
            {
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                {
                    Send("OnTriggerExit2D", pair.Item1, pair.Item2);
                }
            }
            touching = now;
        }

        static void Send(string message, Collider2D a, Collider2D b)
        {
            foreach (Component component in a.gameObject.components.ToArray())
            {
                (component as MonoBehaviour)?.Call(message, b);
            }
            foreach (Component component in b.gameObject.components.ToArray())
            {
                (component as MonoBehaviour)?.Call(message, a);
            }
        }

        // Ends an object now; a GameObject goes with its components and children.
        internal static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    Kill(child.gameObject);
                }
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
            }
        }

        // Scene change: ends every object but those kept with DontDestroyOnLoad and their children.
        internal static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Transform root = go.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.kept)
                {
                    Kill(go);
                }
            }
            objects.RemoveAll(go => go.destroyed);
        }

        // For tests: ends every object and clears the loop, preferences, keys, ads and navmesh.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                Kill(go);
            }
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            time = 0;
            PlayerPrefs.DeleteAll();
            Input.held.Clear();
            AudioListener.volume = 1;
            Advertisement.result = null;
            NavMesh.walkable.Clear();
        }
    }
}
