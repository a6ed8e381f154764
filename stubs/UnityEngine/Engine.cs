// Stand-in for the Unity engine: the frame, coroutines, messages, scenes and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double until;
        }

        static double time;
        static List<Routine> routines = new List<Routine>();
        internal static List<Object> destroyed = new List<Object>();

        // One frame: Start, Update, coroutines, animators, then what was destroyed leaves and a scene load happens.
        public static void RunFrame(float step)
        {
            Time.deltaTime = step;
            time += step;
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!InScene(routine.owner))
                {
                    routines.Remove(routine);
                }
                else if (time > routine.until && !(routine.routine.Current is WaitUntil wait && !wait.predicate()))
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            foreach (Animator animator in Active<Animator>())
            {
                animator.Advance(step);
            }
            // No OnDestroy is sent here, while Unity sends it to a destroyed object's behaviours.
            foreach (Object obj in destroyed)
            {
                if (obj is GameObject go)
                {
                    go.transform.SetParent(null);
                    SceneManager.roots.Remove(go);
                }
                else ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            destroyed.Clear();
            SceneManager.LoadPending();
        }

        // Runs a coroutine to its next yield and keeps it while it has more; it resumes on a later frame.
        internal static void Resume(Routine routine)
        {
            try
            {
                if (routine.routine.MoveNext())
                {
                    // Any other yielded value, such as a nested IEnumerator, only waits one frame
                    // here, while Unity would run the nested routine to its end first.
                    routine.until = time + (routine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
                    routines.Add(routine);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        static bool InScene(Component component)
        {
            Transform root = component.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return component.gameObject.components.Contains(component) && SceneManager.roots.Contains(root.gameObject);
        }

        // Calls a message by name, private ones too; what it throws is written to standard error.
        internal static void Send(object target, string method)
        {
            // An IEnumerator Start only creates its iterator here, which is dropped without
            // running; Unity would run such a Start as a coroutine.
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null)
            {
                Catch(() => info.Invoke(target, null));
            }
        }

        public static void Catch(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        internal static void Awake(GameObject go)
        {
            // Here Awake runs after the whole scene is built and reaches inactive objects too;
            // Unity calls it as each component is created on an active object and skips inactive
            // ones.
            foreach (Component component in go.components.ToArray())
            {
                Send(component, "Awake");
            }
            foreach (Transform child in go.transform)
            {
                Awake(child.gameObject);
            }
        }

        // The active objects of the active scene, in hierarchy order.
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in SceneManager.roots.ToArray())
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect(GameObject go, List<GameObject> found)
        {
            if (go.activeSelf)
            {
                found.Add(go);
                foreach (Transform child in go.transform)
                {
                    Collect(child.gameObject, found);
                }
            }
        }

        static List<T> Active<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component component in go.components)
                {
                    if (component is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitUntil
    {
        public Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        LinuxPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool hasQuit;

        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        // Ends the run of frames.
        public static void Quit()
        {
            hasQuit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        // The build's scenes in order: a name and the code that builds its objects.
        public static List<(string name, Action build)> buildScenes = new List<(string, Action)>();
        internal static List<GameObject> roots = new List<GameObject>();
        static int active = -1;
        static int pending = -1;

        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending >= 0)
            {
                active = pending;
                pending = -1;
                roots.Clear();
                buildScenes[active].build();
                foreach (GameObject root in roots.ToArray())
                {
                    Engine.Awake(root);
                }
            }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active < 0 ? "" : buildScenes[active].name, buildIndex = active };
        }
    }
}
