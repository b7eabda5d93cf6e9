// Host side of the Unity stand-in: scene builders by name, frames, held keys, the trigger a cut
// delivers, and a reset for tests (which also makes chance repeat). Calls Awake, Start, Update
// and OnTriggerEnter2D by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject target, float at)> destroys = new List<(GameObject, float)>();
        static readonly List<(GameObject target, Collider2D blade)> triggers = new List<(GameObject, Collider2D)>();
        internal static string pendingScene;
        static float time;
        static int frame;

        public static readonly Dictionary<string, int> Prefs = new Dictionary<string, int>();
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static string Scene { get; private set; }

        public static void Register(string scene, Action builder)
        {
            builders[scene] = builder;
        }

        /// <summary>Takes a built object and its children out of the scene, to be copied.</summary>
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform child in g.transform.children)
            {
                Prefab(child.gameObject);
            }
            return g;
        }

        /// <summary>The blade touches target in the next frame's physics.</summary>
        public static void Cut(GameObject target, Collider2D blade)
        {
            triggers.Add((target, blade));
        }

        public static List<GameObject> Active()
        {
            return objects.Where(g => g.activeInHierarchy).ToList();
        }

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            triggers.Clear();
            Prefs.Clear();
            Held.Clear();
            pendingScene = Scene = null;
            time = frame = 0;
            Time.timeScale = AudioListener.volume = 1;
            Advertisements.Advertisement.initialized = false;
            Random.random = new System.Random(0);
        }

        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            // Awake runs at the next Frame after an object is created or copied, not inside
            // Instantiate as in Unity, which wakes an active copy at once.
            foreach (MonoBehaviour b in Live().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Live().Where(b => b.started))
            {
                Send(b, "Update");
            }
            foreach (Routine r in routines.Where(r => r.frame < frame && time >= r.until).ToList())
            {
                Step(r);
            }
            // Physics and the triggers from Cut run after Update and coroutines; Unity steps
            // physics and sends trigger messages before Update.
            foreach (GameObject g in Active())
            {
                Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
                if (rb == null || rb.bodyType != RigidbodyType2D.Dynamic || rb.constraints == RigidbodyConstraints2D.FreezeAll)
                {
                    continue;
                }
                rb.velocity.y -= 9.81f * rb.gravityScale * Time.deltaTime;
                g.transform.position += (Vector3)rb.velocity * Time.deltaTime;
                g.transform.angle += rb.angularVelocity * Time.deltaTime;
            }
            var touched = triggers.ToList();
            triggers.Clear();
            foreach (var (target, blade) in touched.Where(t => t.target.activeInHierarchy && !t.target.destroyed))
            {
                foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                {
                    Send(b, "OnTriggerEnter2D", blade);
                }
            }
            foreach (var due in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.target);
            }
            if (pendingScene != null)
            {
                Scene = pendingScene;
                pendingScene = null;
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                {
                    DestroyNow(g);
                }
                builders[Scene]();
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, active = original.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.angle = original.transform.angle;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // Components are copied field by field, so a field pointing at the original's own
                // children still points there, where Unity's Instantiate redirects such references
                // to the copies.
                Component clone = c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m)
                {
                    m.awoken = m.started = false;
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static void Destroy(GameObject target, float t)
        {
            destroys.Add((target, time + t));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (r.owner.gameObject.destroyed || !Run(() => r.steps.MoveNext()))
            {
                routines.Remove(r);
                return;
            }
            // Only WaitForSeconds delays a routine; any other yielded value, a nested coroutine
            // included, resumes it at the next frame, where Unity would wait for the nested
            // coroutine to finish.
            r.until = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            r.frame = frame;
        }

        static void DestroyNow(GameObject g)
        {
            g.transform.parent?.children.Remove(g.transform);
            Kill(g);
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!b.enabled || b.gameObject.destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && Run(() => method.Invoke(b, args)) is IEnumerator steps)
            {
                b.StartCoroutine(steps);
            }
        }

        /// <summary>As the engine does, a script's exception is logged and the frame goes on.</summary>
        static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.Error.WriteLine(cause.GetType().Name + ": " + cause.Message + cause.StackTrace?.Split('\n').FirstOrDefault());
                return default;
            }
        }
    }
}
