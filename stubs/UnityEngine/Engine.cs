// Stand-in for the Unity engine's player loop: Awake, Start, Update, coroutines, Instantiate and
// Destroy. Engine itself is not Unity's API: it is how the example loads a scene, steps a frame,
// taps, quits and clears.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int yieldFrame;
        internal long yieldOrder;
        internal float resumeTime;
        internal bool done;
        internal bool stopped;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool tapped;

        /// <summary>
        /// Only button 0 can report a press, and only in the frame after Engine.Tap; every other
        /// button always gives false, unlike Unity, which reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && tapped;
        }
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static List<Coroutine> waiting = new List<Coroutine>();
        private static List<Coroutine> endOfFrame = new List<Coroutine>();
        private static List<GameObject> toDestroy = new List<GameObject>();
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static bool loading;
        private static bool tapPending;
        private static int frame;
        private static long yields;
        private static Dictionary<FieldInfo, object> launchValues = new Dictionary<FieldInfo, object>();
        private static HashSet<Assembly> noted = new HashSet<Assembly>();

        // Builds the scene, then runs every Awake before any Start.
        public static void LoadScene(Action build)
        {
            loading = true;
            build();
            NoteLaunchValues();
            loading = false;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                Awake(root);
            }
        }

        // The player taps the screen: GetMouseButtonDown(0) is true during the next frame.
        public static void Tap()
        {
            tapPending = true;
        }

        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.tapped = tapPending;
            tapPending = false;
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(behaviour, routine);
                    }
                }
            }
            // Only Start and Update run in a frame here; LateUpdate and FixedUpdate, which Unity
            // also calls, never run.
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            // Waiting coroutines resume in the order in which they yielded.
            List<Coroutine> resumable = waiting.OrderBy(c => c.yieldOrder).ToList();
            waiting = new List<Coroutine>();
            foreach (Coroutine coroutine in resumable)
            {
                if (IsReady(coroutine))
                {
                    Resume(coroutine);
                }
                else if (!coroutine.stopped)
                {
                    waiting.Add(coroutine);
                }
            }
            resumable = endOfFrame;
            endOfFrame = new List<Coroutine>();
            foreach (Coroutine coroutine in resumable)
            {
                Resume(coroutine);
            }
            // Destroyed objects are detached and flagged here, at the end of the frame, but no
            // OnDisable or OnDestroy is called on their behaviours, as Unity would.
            foreach (GameObject gameObject in toDestroy.Distinct().ToList())
            {
                if (gameObject.transform.parent != null)
                {
                    gameObject.transform.parent.children.Remove(gameObject.transform);
                    gameObject.transform.parentTransform = null;
                }
                gameObject.destroyed = true;
            }
            toDestroy.Clear();
            objects.RemoveAll(o => Root(o).destroyed);
            behaviours.RemoveAll(b => Root(b.gameObject).destroyed);
            Input.tapped = false;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }

        // Clears the scene and sets the statics of the game and of these stand-ins back to their
        // values at launch (objects made since are dropped), as a new launch of the program would.
        public static void Clear()
        {
            NoteLaunchValues();
            foreach (KeyValuePair<FieldInfo, object> launch in launchValues)
            {
                if (launch.Value == null || launch.Value is string || launch.Key.FieldType.IsValueType)
                {
                    launch.Key.SetValue(null, launch.Value);
                }
            }
            objects.Clear();
            behaviours.Clear();
            waiting.Clear();
            endOfFrame.Clear();
            toDestroy.Clear();
        }

        private static void NoteLaunchValues()
        {
            string engine = typeof(Engine).Assembly.GetName().Name;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if ((assembly.GetName().Name == engine || assembly.GetReferencedAssemblies().Any(a => a.Name == engine)) && noted.Add(assembly))
                {
                    foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!field.IsLiteral && !field.IsInitOnly)
                            {
                                launchValues[field] = field.GetValue(null);
                            }
                        }
                    }
                }
            }
        }

        internal static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static GameObject Root(GameObject gameObject)
        {
            return gameObject.transform.parent == null ? gameObject : Root(gameObject.transform.parent.gameObject);
        }

        // Awake runs once, when a behaviour's object is first active in the hierarchy.
        internal static void Awake(GameObject gameObject)
        {
            if (loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    // Only Awake is called; OnEnable, which Unity calls right after Awake for an
                    // enabled behaviour and again on each reactivation, is never called here.
                    Call(behaviour, "Awake");
                }
            }
            foreach (Transform child in gameObject.transform)
            {
                Awake(child.gameObject);
            }
        }

        // Calls a method of the behaviour's class or its bases, of any visibility, if it has one.
        internal static object Call(MonoBehaviour behaviour, string methodName)
        {
            string key = behaviour.GetType().FullName + "." + methodName;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            try
            {
                return method == null ? null : method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            Resume(coroutine);
            return coroutine;
        }

        // Coroutines stop with their object: one whose object is no longer active does not resume.
        private static void Resume(Coroutine coroutine)
        {
            if (coroutine.stopped || !coroutine.owner.gameObject.activeInHierarchy)
            {
                coroutine.stopped = true;
                return;
            }
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                coroutine.done = true;
                return;
            }
            coroutine.waitFor = coroutine.routine.Current;
            coroutine.yieldFrame = frame;
            coroutine.yieldOrder = ++yields;
            WaitForSeconds wait = coroutine.waitFor as WaitForSeconds;
            if (wait != null)
            {
                coroutine.resumeTime = Time.time + wait.seconds;
            }
            (coroutine.waitFor is WaitForEndOfFrame ? endOfFrame : waiting).Add(coroutine);
        }

        private static bool IsReady(Coroutine coroutine)
        {
            if (coroutine.waitFor is WaitForSeconds)
            {
                return Time.time >= coroutine.resumeTime - 0.0001f;
            }
            if (coroutine.waitFor is Coroutine)
            {
                return ((Coroutine)coroutine.waitFor).done;
            }
            // Yielding an IEnumerator does not run it as a nested coroutine as Unity does; like
            // null or any other value, it only waits until the next frame.
            return frame > coroutine.yieldFrame;
        }

        // Deactivating an object stops its coroutines at once, even if it is active again before they resume.
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine coroutine in waiting.Concat(endOfFrame))
            {
                coroutine.stopped |= !coroutine.owner.gameObject.activeInHierarchy;
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            toDestroy.Add(gameObject);
        }

        // Public and [SerializeField] fields of a game script, which the engine saves and copies.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)) || !typeof(MonoBehaviour).IsAssignableFrom(type))
                    {
                        yield return field;
                    }
                }
            }
        }

        // Copies the whole hierarchy at the original's world pose, with no parent.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localScale = original.transform.lossyScale;
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                Component component = (Component)pair.Value;
                foreach (FieldInfo field in SerializedFields(component.GetType()))
                {
                    field.SetValue(component, CopyValue(field.GetValue(pair.Key), map));
                }
                if (component is Behaviour)
                {
                    ((Behaviour)component).enabled = ((Behaviour)pair.Key).enabled;
                }
                component.AfterCopy();
            }
            Awake(copy);
            return copy;
        }

        private static GameObject CopyHierarchy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddRaw(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // References inside the copied hierarchy point at their copies; lists and arrays are new.
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object reference = value as Object;
            if (reference != null)
            {
                Object copy;
                return map.TryGetValue(reference, out copy) ? copy : reference;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return arrayCopy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList listCopy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list)
                {
                    listCopy.Add(CopyValue(item, map));
                }
                return listCopy;
            }
            // Other reference values, such as an instance of a plain [Serializable] class, are
            // shared by the original and the copy, where Unity's serializer gives the copy its own
            // instance.
            return value;
        }
    }
}
