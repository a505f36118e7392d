// Stand-in for the Unity player's own loop, which no script calls: it holds the one scene, runs its
// frames of 1/60 s with physics steps of 0.02 s, and builds a scene with the builder the host gave for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const double frameTime = 1.0 / 60;
        private const double fixedTime = 0.02;
        private const double margin = 1e-6;

        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// The builder of each scene's objects, by scene name; the host fills it.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string pendingScene;
        public static bool quit;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
        }

        private static double m_time, m_fixedTime, m_now;
        private static List<Routine> m_routines = new List<Routine>();
        private static readonly List<KeyValuePair<GameObject, double>> m_destroys = new List<KeyValuePair<GameObject, double>>();
        private static readonly Dictionary<(Type, string), MethodInfo> m_methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Replaces the scene with the named one, after OnDestroy for the old scene's scripts, and runs
        /// its first frame.
        /// </summary>
        public static void Load(string scene)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(scene, out Action build))
            {
                throw new ArgumentException("no scene " + scene);
            }
            foreach (MonoBehaviour script in scripts(true))
            {
                invoke(script, "OnDestroy", null);
            }
            objects.Clear();
            m_routines.Clear();
            m_destroys.Clear();
            // Each scene starts its physics steps with its first frame, so that a run is the same every time.
            m_fixedTime = m_time;
            build();
            Frame();
        }

        /// <summary>
        /// Keeps a prefab and its children out of the scene, so that only Instantiate brings copies in.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            remove(prefab);
        }

        private static void remove(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.m_children)
            {
                remove(child.gameObject);
            }
        }

        public static void Run(double seconds)
        {
            for (long i = (long)Math.Round(seconds / frameTime); i > 0 && !quit; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start for new scripts, the physics steps that are due (FixedUpdate, then the bodies
        /// move), Update, coroutines, destroys, then a scene load asked for during the frame.
        /// </summary>
        public static void Frame()
        {
            double end = m_time + frameTime;
            for (List<MonoBehaviour> fresh = scripts(false); fresh.Count > 0; fresh = scripts(false))
            {
                foreach (MonoBehaviour script in fresh)
                {
                    script.m_started = true;
                    invoke(script, "Start", null);
                }
            }
            while (m_fixedTime + fixedTime <= end + margin)
            {
                m_fixedTime += fixedTime;
                setTime(m_fixedTime, fixedTime);
                call("FixedUpdate");
                foreach (GameObject o in objects)
                {
                    Rigidbody body = o.GetComponent<Rigidbody>();
                    if (body != null && o.activeInHierarchy)
                    {
                        body.step((float)fixedTime);
                    }
                }
            }
            m_time = end;
            setTime(m_time, frameTime);
            call("Update");

            List<Routine> due = m_routines;
            m_routines = new List<Routine>();
            foreach (Routine r in due)
            {
                if (!r.owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (r.resumeAt <= m_now + margin)
                {
                    advance(r);
                }
                else
                {
                    m_routines.Add(r);
                }
            }
            foreach (KeyValuePair<GameObject, double> d in m_destroys.ToArray())
            {
                if (d.Value <= m_now + margin)
                {
                    m_destroys.Remove(d);
                    remove(d.Key);
                    d.Key.m_active = false;
                }
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        private static void setTime(double now, double delta)
        {
            m_now = now;
            Time.time = (float)now;
            Time.deltaTime = (float)delta;
        }

        // The scripts of active objects, started ones or those still waiting for Start.
        private static List<MonoBehaviour> scripts(bool started)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
            {
                if (o.activeInHierarchy)
                {
                    foreach (Component c in o.m_components)
                    {
                        if (c is MonoBehaviour script && script.m_started == started)
                        {
                            list.Add(script);
                        }
                    }
                }
            }
            return list;
        }

        private static void call(string method)
        {
            foreach (MonoBehaviour script in scripts(true))
            {
                if (script.gameObject.activeInHierarchy)
                {
                    invoke(script, method, null);
                }
            }
        }

        internal static void awake(Component c)
        {
            if (c is MonoBehaviour script)
            {
                invoke(script, "Awake", null);
            }
        }

        /// <summary>
        /// Calls a script's method by name, as Unity's messages do; an exception is written to the log
        /// and the game goes on, as in the player.
        /// </summary>
        internal static void invoke(MonoBehaviour script, string name, object value)
        {
            Type type = script.GetType();
            if (!m_methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
                }
                m_methods[(type, name)] = found;
            }
            if (found == null)
            {
                return;
            }
            ParameterInfo[] parameters = found.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type wanted = parameters[0].ParameterType;
                args = new[] { value == null || wanted.IsInstanceOfType(value) ? value : Convert.ChangeType(value, wanted, CultureInfo.InvariantCulture) };
            }
            try
            {
                found.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void startCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            advance(new Routine { owner = owner, steps = steps });
        }

        // Runs a coroutine to its next yield; a WaitForSeconds sets when it goes on.
        private static void advance(Routine r)
        {
            try
            {
                if (r.steps.MoveNext())
                {
                    WaitForSeconds wait = r.steps.Current as WaitForSeconds;
                    r.resumeAt = m_now + (wait == null ? 0 : wait.m_seconds);
                    m_routines.Add(r);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        internal static void destroy(GameObject obj, float t)
        {
            m_destroys.Add(new KeyValuePair<GameObject, double>(obj, m_now + t));
        }
    }
}
