// The frame loop of the Unity stand-in: messages found by name, coroutines, Invoke, deferred destruction.
// The player (stubs/Player) plays it frame by frame; 60 frames make a game second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float frameTime = 1f / 60f;
        const double epsilon = 1e-6;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Exception> errors = new List<Exception>();
        internal static int frameCount;
        internal static double time;
        internal static double unscaledTime;
        internal static float timeScale = 1f;

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float rate;
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }

        // An exception thrown by a script is logged and play goes on, as in Unity.
        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            errors.Add(e);
            Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + argc;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == argc)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        // Calls the message on a MonoBehaviour; false when it has no such method.
        internal static bool Call(Component c, string name, object arg = null, bool withArg = false)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (ReferenceEquals(mb, null))
            {
                return false;
            }
            MethodInfo m = FindMethod(mb.GetType(), name, withArg ? 1 : 0);
            if (m == null && withArg && arg == null)
            {
                m = FindMethod(mb.GetType(), name, 0);
                withArg = false;
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                // Any message that returns an IEnumerator starts a coroutine here, Awake and
                // Update included, whereas Unity lets only some messages, such as Start, run as
                // coroutines.
                object result = m.Invoke(mb, withArg ? new object[] { arg } : null);
                if (result is IEnumerator && mb.gameObject.activeInHierarchy)
                {
                    StartCoroutine(mb, (IEnumerator)result);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            bool any = false;
            foreach (Component c in go.GetComponents().ToArray())
            {
                any |= Call(c, name, arg, true);
            }
            return any;
        }

        internal static void Awaken(Component c)
        {
            Behaviour b = c as Behaviour;
            if (ReferenceEquals(b, null) || b.awoken)
            {
                return;
            }
            b.awoken = true;
            if (b is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)b);
            }
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnEnable");
            }
        }

        // The object has become active in the hierarchy: Awake (the first time) and OnEnable, then its children.
        internal static void Activate(GameObject go)
        {
            if (go.isAsset)
            {
                return;
            }
            foreach (Component c in go.GetComponents().ToArray())
            {
                Behaviour b = c as Behaviour;
                if (ReferenceEquals(b, null) || b.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (!b.awoken)
                {
                    Awaken(b);
                }
                else if (b.enabled)
                {
                    Call(b, "OnEnable");
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        // The object has become inactive in the hierarchy: OnDisable, and its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset)
            {
                return;
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
            foreach (Component c in go.GetComponents().ToArray())
            {
                Behaviour b = c as Behaviour;
                if (!ReferenceEquals(b, null) && b.awoken && b.enabled)
                {
                    Call(b, "OnDisable");
                }
                if (c is MonoBehaviour)
                {
                    StopCoroutines((MonoBehaviour)c);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.stack.Push(routine);
            Step(co);
            if (!co.done)
            {
                coroutines.Add(co);
            }
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner))
                {
                    co.done = true;
                }
            }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator && !(y is WWW))
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.waitFor = y;
                co.fromFrame = frameCount;
                if (y is WaitForSeconds)
                {
                    co.resumeAt = time + ((WaitForSeconds)y).seconds;
                }
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.waitFor;
            if (y is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || co.fromFrame >= frameCount)
            {
                return false;
            }
            if (y is WaitForSeconds)
            {
                return time >= co.resumeAt - epsilon;
            }
            if (y is WaitUntil)
            {
                return ((WaitUntil)y).predicate();
            }
            if (y is Coroutine)
            {
                return ((Coroutine)y).done;
            }
            if (y is WWW)
            {
                return ((WWW)y).isDone;
            }
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                bool ready;
                try
                {
                    ready = Ready(co, endOfFrame);
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    continue;
                }
                if (ready)
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            Invocation i = new Invocation();
            i.owner = owner;
            i.method = method;
            i.at = time + delay;
            i.rate = rate;
            invokes.Add(i);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                }
                else if (time >= i.at - epsilon && invokes.Contains(i) && i.owner.gameObject.activeInHierarchy)
                {
                    if (i.rate < 0)
                    {
                        invokes.Remove(i);
                    }
                    else
                    {
                        i.at += Math.Max(i.rate, frameTime);
                    }
                    Call(i.owner, i.method);
                }
            }
        }

        // Runs the action `frames` frames from now (1 = the next frame); the SDK stand-ins answer so.
        internal static void Later(int frames, Action action)
        {
            later.Add(new KeyValuePair<int, Action>(frameCount + frames, action));
        }

        static void RunLater()
        {
            foreach (KeyValuePair<int, Action> pair in later.ToArray())
            {
                if (pair.Key <= frameCount)
                {
                    later.Remove(pair);
                    try
                    {
                        pair.Value();
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> pair in pendingDestroy.ToArray())
            {
                if (time >= pair.Value - epsilon)
                {
                    pendingDestroy.Remove(pair);
                    DestroyNow(pair.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (!ReferenceEquals(go, null))
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                DestroyTree(go);
                go.transform.RemoveFromParent();
                roots.Remove(go);
            }
            else if (c is Transform)
            {
                Debug.Log("Destroying the transform component is not permitted.");
            }
            else if (!ReferenceEquals(c, null))
            {
                Behaviour b = c as Behaviour;
                if (!ReferenceEquals(b, null) && b.awoken)
                {
                    if (b.enabled && c.gameObject.activeInHierarchy)
                    {
                        Call(b, "OnDisable");
                    }
                    Call(b, "OnDestroy");
                }
                if (c is MonoBehaviour)
                {
                    StopCoroutines((MonoBehaviour)c);
                }
                c.destroyed = true;
                c.gameObject.Detach(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.GetComponents().ToArray())
            {
                Behaviour b = c as Behaviour;
                if (!ReferenceEquals(b, null) && b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                if (c is MonoBehaviour)
                {
                    StopCoroutines((MonoBehaviour)c);
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transform)
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        // One frame: Start, Update, coroutines, Invoke, answers due, tweens, LateUpdate, end of frame, destruction.
        internal static void Frame()
        {
            // Every frame adds a fixed 1/60 s, scaled by timeScale, whatever the real clock does,
            // unlike Unity, whose frame time follows the real clock; on the first frame time stays
            // 0.
            if (frameCount > 0)
            {
                time += frameTime * timeScale;
                unscaledTime += frameTime;
            }
            frameCount++;
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && mb.isActiveAndEnabled)
                    {
                        mb.started = true;
                        any = true;
                        Call(mb, "Start");
                    }
                }
            }
            // FixedUpdate, OnGUI and Unity's physics and animation steps never run in this loop;
            // only Start, Update and LateUpdate are sent to every behaviour.
            CallAll("Update");
            RunCoroutines(false);
            RunInvokes();
            RunLater();
            DG.Tweening.TweenRunner.Update();
            CallAll("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        // A new empty world: every object gone without messages, every stand-in back to its start state.
        internal static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
            {
                Forget(go);
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            later.Clear();
            pendingDestroy.Clear();
            errors.Clear();
            frameCount = 0;
            time = 0;
            unscaledTime = 0;
            timeScale = 1f;
            Resources.Reset();
            PureMVC.Patterns.Facade.Reset();
            DG.Tweening.TweenRunner.Reset();
            Heyzap.HeyzapAds.Reset();
            OneWaySDK.Reset();
            PlayerPrefs.Reset();
            Input.Reset();
            Random.Reset();
            AndroidJavaObject.Reset();
        }

        static void Forget(GameObject go)
        {
            foreach (Component c in go.GetComponents())
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform)
            {
                Forget(child.gameObject);
            }
            go.destroyed = true;
        }
    }
}
