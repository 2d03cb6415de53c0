// Stand-in for the Unity engine: the frame loop (EngineHost), lifecycle calls, coroutines and yield instructions, Time, Input, Debug, Application.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityWebSocket;

namespace UnityEngine
{
    /// <summary>
    /// What the host drives: one frame per Tick, a reset between runs, and the state it watches.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Coroutine> endOfFrame = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();
        internal static readonly List<WebSocket> sockets = new List<WebSocket>();
        internal static int requests;
        internal static double clock;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// True while a WWW, UnityWebRequest or WebSocket operation is in flight; a WebSocket counts
        /// until its close has been reported, closing handshake included.
        /// </summary>
        public static bool NetworkBusy
        {
            get
            {
                lock (sockets)
                {
                    return Volatile.Read(ref requests) > 0 || sockets.Count > 0;
                }
            }
        }

        /// <summary>
        /// Every live GameObject, active or not.
        /// </summary>
        public static IEnumerable<GameObject> AllObjects
        {
            get { return objects.ToList(); }
        }

        /// <summary>
        /// Runs one frame: Starts, Updates, coroutines, LateUpdates, tweens, end-of-frame waits,
        /// WebSocket events, a pending scene load, then destroys (and a loaded scene's Starts).
        /// </summary>
        public static void Tick(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            Time.time = (float)clock;
            Microphone.Advance();
            RunStarts();
            Each("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.Due)
                {
                    c.Step();
                }
            }
            Each("LateUpdate");
            DG.Tweening.DOTween.Advance(deltaTime);
            List<Coroutine> waiting = endOfFrame;
            endOfFrame = new List<Coroutine>();
            foreach (Coroutine c in waiting)
            {
                if (!c.done)
                {
                    c.Step();
                }
            }
            for (int n = events.Count; n > 0 && events.TryDequeue(out Action raise); n--)
            {
                try
                {
                    raise();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            }
            bool loaded = SceneManager.Process();
            DestroyPending();
            if (loaded)
            {
                // Unity starts a loaded scene before any input reaches it; the host's next
                // command comes before the next Tick.
                RunStarts();
                DestroyPending();
            }
        }

        private static void RunStarts()
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine)
                    {
                        ((MonoBehaviour)b).StartCoroutine(routine);
                    }
                }
            }
        }

        private static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                List<Object> batch = toDestroy.ToList();
                toDestroy.Clear();
                batch.ForEach(DestroyNow);
            }
        }

        /// <summary>
        /// Destroys every object at once without lifecycle calls and clears Time, Input and the
        /// loaded scenes; the scene table stays.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.ForEach(c => c.done = true);
            coroutines.Clear();
            endOfFrame.Clear();
            toDestroy.Clear();
            lock (sockets)
            {
                sockets.ForEach(s => s.Abort());
                sockets.Clear();
            }
            while (events.TryDequeue(out Action dropped))
            {
            }
            DG.Tweening.DOTween.Clear();
            Microphone.Clear();
            clock = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.Clear();
            SceneManager.Clear();
        }

        private static void Each(string method)
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Call(b, method);
                }
            }
        }

        /// <summary>
        /// Calls the named lifecycle method (private ones too, most-derived first) and logs what it
        /// throws, as Unity does; returns its result.
        /// </summary>
        internal static object Call(Behaviour b, string name)
        {
            Type type = b.GetType();
            (Type, string) key = (type, name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = m;
            }
            try
            {
                return m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Runs Awake if still pending, then OnEnable when enabled and active.
        /// </summary>
        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.isActiveAndEnabled)
            {
                Enable(b);
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.onEnabled)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>
        /// The object has just become active in the hierarchy: wakes it and its active descendants.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is Behaviour b && b.Alive)
                {
                    Wake(b);
                }
            }
            foreach (Transform t in go.transformT.children.ToList())
            {
                if (t.gameObject.activeSelf && go.activeInHierarchy)
                {
                    Activate(t.gameObject);
                }
            }
        }

        /// <summary>
        /// The object has just become inactive: OnDisable and stopped coroutines in its active
        /// hierarchy.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                Disable(b);
                (b as MonoBehaviour)?.StopAllCoroutines();
            }
            foreach (Transform t in go.transformT.children.ToList())
            {
                if (t.gameObject.activeSelf)
                {
                    Deactivate(t.gameObject);
                }
            }
        }

        /// <summary>
        /// Destroys a GameObject's hierarchy or a Component now: OnDisable, then OnDestroy for what
        /// woke.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (!o || o is Transform)
            {
                return;
            }
            List<Component> parts = new List<Component>();
            List<GameObject> tree = new List<GameObject>();
            if (o is GameObject go)
            {
                Flatten(go, tree);
                tree.ForEach(g => parts.AddRange(g.components));
            }
            else
            {
                parts.Add((Component)o);
            }
            List<Behaviour> scripts = parts.OfType<Behaviour>().ToList();
            foreach (Behaviour b in scripts)
            {
                Disable(b);
                (b as MonoBehaviour)?.StopAllCoroutines();
            }
            foreach (Behaviour b in scripts)
            {
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
            }
            if (o is GameObject root)
            {
                root.transformT.parentT?.children.Remove(root.transformT);
            }
            else
            {
                ((Component)o).go.components.Remove((Component)o);
            }
            foreach (Component c in parts)
            {
                c.destroyed = true;
                if (c is Behaviour b)
                {
                    behaviours.Remove(b);
                }
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        private static void Flatten(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform t in go.transformT.children)
            {
                Flatten(t.gameObject, tree);
            }
        }
    }

    /// <summary>
    /// Base of what a coroutine can yield.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the coroutine once the given game time has passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Resumes the coroutine at the end of the frame.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Base of yield instructions that hold the coroutine while keepWaiting is true.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// A background operation; a coroutine yielding it resumes once isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool done;
        internal float progressValue;
        internal bool activating;

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// 0 to 1; a scene load held by allowSceneActivation stops at 0.9.
        /// </summary>
        public float progress
        {
            get { return done ? 1f : progressValue; }
        }

        /// <summary>
        /// Whether a scene load may finish once ready.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>
    /// A running coroutine: an IEnumerator stepped by the frame loop.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private int yieldFrame;
        private double resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>
        /// Whether the coroutine phase of this frame resumes it.
        /// </summary>
        internal bool Due
        {
            get
            {
                if (done || yieldFrame >= Time.frameCount)
                {
                    return false;
                }
                switch (waitingOn)
                {
                    case WaitForEndOfFrame _:
                        return false;
                    case WaitForSeconds _:
                        return EngineHost.clock >= resumeAt - 1e-5;
                    case CustomYieldInstruction custom:
                        return !custom.keepWaiting;
                    case AsyncOperation operation:
                        return operation.isDone;
                    case Coroutine other:
                        return other.done;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Runs to the next yield; a yielded IEnumerator runs nested at once.
        /// </summary>
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                waitingOn = top.Current;
                if (waitingOn is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                yieldFrame = Time.frameCount;
                if (waitingOn is WaitForSeconds wait)
                {
                    resumeAt = EngineHost.clock + wait.seconds;
                }
                else if (waitingOn is WaitForEndOfFrame)
                {
                    EngineHost.endOfFrame.Add(this);
                }
                return;
            }
            Stop();
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            EngineHost.coroutines.Remove(this);
        }
    }

    /// <summary>
    /// Game time, set by the frame loop.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Seconds the current frame stands for.
        /// </summary>
        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Game seconds since the start.
        /// </summary>
        public static float time { get; internal set; }

        /// <summary>
        /// Frames run so far.
        /// </summary>
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Pointer and axes, set by the host.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Pointer position in screen pixels; the host sets it.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        /// <summary>
        /// Host-facing: sets an axis such as "Mouse ScrollWheel".
        /// </summary>
        public static void SetAxis(string axis, float value)
        {
            axes[axis] = value;
        }

        internal static void Clear()
        {
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Log messages, one line each on standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Log(message);
        }

        public static void LogError(object message)
        {
            Log(message);
        }
    }

    /// <summary>
    /// The running program's folders and outside calls.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The StreamingAssets folder beside the program.
        /// </summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>
        /// Prints the URL that a browser would open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine(url);
        }
    }
}
