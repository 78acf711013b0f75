// Stand-in for the engine's player loop: life cycle, frames, coroutines, deferred destroys and
// trigger contacts. The host program drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> _live = new List<GameObject>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> _destroys = new List<(Object, float)>();
        static int _frame;
        static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>While set, new game objects are prefabs or scene parts that are not woken yet.</summary>
        public static bool BuildingAssets { get; set; }

        internal static IEnumerable<GameObject> ActiveObjects => _live.Where(g => !g._destroyed && g.activeInHierarchy).ToList();

        /// <summary>Clears the scene and the clock, as a new launch would.</summary>
        public static void Reset()
        {
            _live.Clear();
            _coroutines.Clear();
            _destroys.Clear();
            _contacts.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.touches = new Touch[0];
        }

        /// <summary>Puts a tree built while BuildingAssets into the scene and wakes it, as a scene load does.</summary>
        public static void Load(GameObject root)
        {
            Visit(root, MakeLive);
            WakeTree(root);
        }

        internal static void MakeLive(GameObject go)
        {
            go._live = true;
            _live.Add(go);
        }

        static void Visit(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (Transform child in go.transform)
            {
                Visit(child.gameObject, action);
            }
        }

        internal static void WakeTree(GameObject root) => Visit(root, go =>
        {
            if (go.activeInHierarchy)
            {
                go._components.ToList().ForEach(Wake);
            }
        });

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour m && !m._destroyed)
            {
                if (!m._awoken)
                {
                    m._awoken = true;
                    Send(m, "Awake");
                }
                // OnEnable also goes to disabled scripts, unlike Unity, which sends it only to
                // enabled ones.
                Send(m, "OnEnable");
            }
        }

        internal static void Send(object target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!_methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                _methods[(type, message)] = method;
            }
            // An exception escapes and stops the frame, unlike Unity, which logs it and goes on
            // with the other scripts.
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static IEnumerable<MonoBehaviour> Scripts => ActiveObjects
            .SelectMany(g => g._components.ToList()).OfType<MonoBehaviour>().Where(m => m.enabled);

        /// <summary>Runs one frame of the given length in seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float seconds)
        {
            _frame++;
            // Not capped, unlike Unity's deltaTime, which Time.maximumDeltaTime limits.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Scripts.Where(m => !m._started).ToList())
            {
                m._started = true;
                Send(m, "Start");
            }
            Contacts();
            foreach (MonoBehaviour m in Scripts.Where(m => m._started).ToList())
            {
                if (!m._destroyed)
                {
                    Send(m, "Update");
                }
            }
            foreach (Coroutine c in _coroutines.ToList())
            {
                if (c._owner._destroyed || !c._owner.gameObject.activeInHierarchy)
                {
                    _coroutines.Remove(c);
                }
                else if (_coroutines.Contains(c) && c._frame != _frame && Ready(c._routine.Peek().Current))
                {
                    Step(c);
                }
            }
            foreach (var d in _destroys.Where(d => d.time <= Time.time).ToList())
            {
                _destroys.Remove(d);
                Kill(d.obj);
            }
            // A held touch ends after one frame here, while Unity keeps it, with Moved or
            // Stationary phases, until it is lifted.
            Input.touches = new Touch[0];
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { _owner = owner };
            c._routine.Push(routine);
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(object instruction) => instruction switch
        {
            WaitForSeconds w => Time.time >= w._until,
            WaitUntil u => u._predicate(),
            _ => true,
        };

        static void Step(Coroutine c)
        {
            while (c._routine.Count > 0)
            {
                IEnumerator top = c._routine.Peek();
                if (!top.MoveNext())
                {
                    c._routine.Pop();
                    continue;
                }
                if (top.Current is WaitForSeconds w)
                {
                    w._until = Time.time + w._seconds;
                }
                if (top.Current is IEnumerator nested)
                {
                    c._routine.Push(nested);
                    continue;
                }
                c._frame = _frame;
                return;
            }
            _coroutines.Remove(c);
        }

        internal static void ScheduleDestroy(Object obj, float time) => _destroys.Add((obj, time));

        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent?._children.Remove(go.transform);
                // No OnDisable or OnDestroy is sent to the destroyed scripts, unlike Unity.
                Visit(go, g =>
                {
                    g._destroyed = true;
                    g._components.ForEach(c => c._destroyed = true);
                    _live.Remove(g);
                });
            }
            else if (obj is Component c)
            {
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
            else if (obj != null)
            {
                obj._destroyed = true;
            }
        }

        /// <summary>Sends OnTriggerEnter to the scripts of both objects when two boxes start to overlap.</summary>
        static void Contacts()
        {
            var boxes = ActiveObjects.SelectMany(g => g._components.OfType<BoxCollider>())
                .Where(b => b.enabled).Select(b => (collider: b, bounds: b.WorldBounds())).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Any two enabled boxes on different objects trigger, with no trigger flag or
                    // Rigidbody needed as in Unity. Rotated boxes are tested by axis-aligned
                    // bounds, and no OnTriggerStay or OnTriggerExit is ever sent.
                    if (boxes[i].bounds.Overlaps(boxes[j].bounds) && boxes[i].collider.gameObject != boxes[j].collider.gameObject)
                    {
                        now.Add((boxes[i].collider, boxes[j].collider));
                    }
                }
            }
            foreach (var (a, b) in now.Where(p => !_contacts.Contains(p)).ToList())
            {
                a.gameObject._components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter", b));
                b.gameObject._components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter", a));
            }
            _contacts = now;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;
        internal float _until;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>The touches of the coming frame; the host sets them, and they are cleared after it.</summary>
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed defaults that the host may set, while in Unity these are read-only and give the
        /// real screen size.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
