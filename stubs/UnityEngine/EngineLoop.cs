// Stand-in for the Unity engine, stand-in only: the frame loop that the host runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame per Step over EngineLoop.objects: Start, Update, coroutines, trigger
    /// messages, then due Destroy calls. Reset clears everything for a fresh run.
    /// </summary>
    public static class EngineLoop
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static double time;
        static List<(MonoBehaviour owner, IEnumerator steps, double resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // One frame: Start before a script's first Update, Update, coroutines, triggers, then
        // the objects whose Destroy time has come.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<MonoBehaviour> scripts = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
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
                if (Running(script)) script.Call("Update");
            }
            foreach (var routine in routines.ToArray())
            {
                if (!routine.owner || time >= routine.resumeAt)
                {
                    routines.Remove(routine);
                    if (routine.owner) Resume(routine.owner, routine.steps);
                }
            }
            // Triggers are sent after Update here, while Unity sends them from the physics step,
            // which comes before Update.
            Triggers();
            foreach (var entry in doomed.ToArray())
            {
                if (time >= entry.at)
                {
                    doomed.Remove(entry);
                    Kill(entry.obj);
                }
            }
            objects.RemoveAll(go => go.destroyed);
        }

        static bool Running(MonoBehaviour script)
        {
            return script && script.enabled && script.gameObject.activeInHierarchy;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps.MoveNext())
            {
                routines.Add((owner, steps, time + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        // Sends OnTriggerEnter2D / OnTriggerExit2D to both sides when two boxes, one a trigger,
        // begin or stop overlapping.
        static void Triggers()
        {
            List<Collider2D> colliders = objects.Select(go => go.GetComponent<Collider2D>()).Where(collider => collider && collider.enabled && collider.gameObject.activeInHierarchy).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Bounds a = colliders[i].bounds;
                    Bounds b = colliders[j].bounds;
                    // Colliders are tested as axis-aligned boxes with no Rigidbody2D needed,
                    // unlike Unity, where a trigger event needs a Rigidbody2D on one side.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D, Collider2D) pair in now)
            {
                if (!touching.Contains(pair)) Send("OnTriggerEnter2D", pair.Item1, pair.Item2);
            }
            foreach ((Collider2D, Collider2D) pair in touching)
            {
                if (!now.Contains(pair) && pair.Item1 && pair.Item2) Send("OnTriggerExit2D", pair.Item1, pair.Item2);
            }
            touching = now;
        }

        static void Send(string message, Collider2D a, Collider2D b)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                script.Call(message, b);
            }
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                script.Call(message, a);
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
                if (!root.gameObject.kept) Kill(go);
            }
        }

        // For tests: ends every object and clears the loop, preferences, keys, ads and navmesh.
        public static void Reset()
        {
            objects.ForEach(Kill);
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
