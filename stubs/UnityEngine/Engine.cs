// Stand-in for the Unity engine: the frame that Unity runs (Start, physics, contacts, Update, clips, coroutines and
// scene loads), the keys held down, WaitForSeconds, Coroutine and SceneManager. Engine and Input.Hold are stand-in only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Unity's default physics step; here one frame runs one step.</summary>
        public const float deltaTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        public static int frameCount { get; private set; }
        internal static double time => frameCount * (double)deltaTime;

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            frameCount++;
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => !s.started && s.enabled))
            {
                script.started = true;
                Call(script, "Start");
            }
            Physics.Step(deltaTime);
            Physics.Contacts();
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => s.started))
            {
                Call(script, "Update");
            }
            foreach (Animator animator in Live<Animator>())
            {
                animator.Advance(deltaTime);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (time >= coroutine.wakeAt - 1e-6)
                {
                    coroutine.Step();
                }
            }
            if (SceneManager.pending != null)
            {
                Reset(SceneManager.pending);
            }
        }

        /// <summary>Destroys every object and makes the named scene the active one, empty.</summary>
        public static void Reset(string sceneName)
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                gameObject.Remove();
            }
            coroutines.Clear();
            Physics.Clear();
            Input.Hold();
            SceneManager.pending = null;
            SceneManager.active = sceneName;
        }

        /// <summary>The components of active objects, in the order the objects were made.</summary>
        internal static List<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
        }

        /// <summary>Calls the method on each of the object's scripts that declares it.</summary>
        internal static void Send(GameObject gameObject, string method, params object[] args)
        {
            foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
            {
                Call(script, method, args);
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour script)
            {
                Invoke(script, "Awake");
            }
        }

        /// <summary>Calls a script's method by name, as Unity does, when the script is enabled on an active object.</summary>
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            if (script.enabled && script.gameObject.activeInHierarchy)
            {
                Invoke(script, method, args);
            }
        }

        private static void Invoke(MonoBehaviour script, string method, params object[] args)
        {
            (Type, string) key = (script.GetType(), method);
            if (!_methods.TryGetValue(key, out MethodInfo info))
            {
                info = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                _methods[key] = info;
            }
            info?.Invoke(script, args);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;

        /// <summary>Runs the routine to its next yield, and waits as that yield asks.</summary>
        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            wakeAt = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? Engine.deltaTime);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        private static HashSet<string> _held = new HashSet<string>();

        public static bool GetKey(string name)
        {
            return _held.Contains(name);
        }

        /// <summary>Stand-in only: there is no keyboard, so this sets the keys held down from now on.</summary>
        public static void Hold(params string[] names)
        {
            _held = new HashSet<string>(names);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = string.Empty;
        internal static string pending;

        /// <summary>The scene replaces the current one at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }
    }
}
