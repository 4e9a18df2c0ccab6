// Stand-in only (no Unity counterpart): the frame loop that tests and the player drive in place of the Unity engine's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Drives a simulated Unity frame: RunFrame waits for tracked background tasks, steps Time and
    /// Input, then runs posted actions, catch-up Awake/OnEnable, Start, Update, Invokes and
    /// coroutines, LateUpdate, end-of-frame coroutines, onFrameEnd and due destroys, in that order.
    /// Behaviours, coroutines, invokes and destroys sit in static lists that BootCore empties.
    /// Posted actions and in-flight tasks are guarded by s_postLock, and the epoch counter lets
    /// work started before a reboot drop its completion.
    /// </summary>
    public static class EngineLoop
    {
        // Seconds per frame.
        public static float frameStep = 1f / 30f;

        // Set by Application.Quit().
        public static bool isQuit;

        // Runs once per frame after LateUpdate and end-of-frame coroutines, before end-of-frame destroys.
        public static event Action onFrameEnd;

        internal const double TimeEpsilon = 1e-5;

        private enum Phase
        {
            Outside,
            Post,
            Start,
            Update,
            Coroutines,
            LateUpdate,
            EndOfFrame,
            FrameEnd,
            Destroy,
        }

        private sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal int readyFrame;
            internal float repeat;
            internal bool cancelled;
        }

        private sealed class DestroyEntry
        {
            internal Object obj;
            internal double due;
        }

        private static readonly object s_postLock = new object();
        private static List<Action> s_posted = new List<Action>();
        private static readonly List<Task> s_inflight = new List<Task>();
        private static readonly HashSet<GameObject> s_gameObjects = new HashSet<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> s_destroys = new List<DestroyEntry>();
        private static Phase s_phase = Phase.Outside;
        internal static int s_epoch;

        // ---- the public API ----

        public static void Boot(string runFolder)
        {
            BootCore(runFolder, false);
        }

        // The Unity Editor's part: a fresh engine whose project folder is projectFolder (the working
        // folder, as the Editor runs in its project), Application answering as in edit mode.
        public static void BootEditor(string projectFolder)
        {
            BootCore(projectFolder, true);
            Directory.SetCurrentDirectory(Path.GetFullPath(projectFolder));
        }

        private static void BootCore(string runFolder, bool isEditor)
        {
            string root = Path.GetFullPath(runFolder);
            Directory.CreateDirectory(root);
            foreach (GameObject go in new List<GameObject>(s_gameObjects))
            {
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
            }
            s_gameObjects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            lock (s_postLock)
            {
                s_posted = new List<Action>();
                s_inflight.Clear();
                s_epoch++;
            }
            s_phase = Phase.Outside;
            isQuit = false;
            Time.Reset();
            if (isEditor)
            {
                Application.SetEditorPaths(root);
            }
            else
            {
                Application.SetPaths(root);
            }
            Screen.Reset();
            // Seeds Random with a fixed value on each boot, unlike Unity, which picks a seed at
            // startup.
            Random.InitState(12345);
            PlayerPrefs.Reset();
            Resources.Reset();
            RenderTexture.active = null;
            EventSystems.EventSystem.current = null;
            UnityEditor.EditorSession.Reset();
        }

        public static void RunFrame()
        {
            WaitForInflight();
            // Each frame passes the fixed frameStep to Time.Advance, whereas Unity measures real
            // elapsed time.
            Time.Advance(frameStep);
            Input.NextFrame();
            int frame = Time.frameCount;
            try
            {
                s_phase = Phase.Post;
                RunPosted();

                // Awake/OnEnable normally run at once (AddComponent, SetActive, Instantiate); this
                // catches any behaviour whose state still lags its flags.
                foreach (MonoBehaviour b in s_behaviours.ToArray())
                {
                    if (!b.m_destroyed && b.m_gameObject != null && b.m_gameObject.activeInHierarchy && (!b.m_awoken || (b.enabled && !b.m_on)))
                    {
                        b.SyncState();
                    }
                }

                s_phase = Phase.Start;
                foreach (MonoBehaviour b in s_behaviours.ToArray())
                {
                    if (!b.m_destroyed && b.m_on && !b.m_started)
                    {
                        b.RunStart();
                    }
                }

                // This loop has no FixedUpdate phase; Unity runs FixedUpdate before Update.
                s_phase = Phase.Update;
                foreach (MonoBehaviour b in s_behaviours.ToArray())
                {
                    if (!b.m_destroyed && b.m_on && b.m_started && b.messages.update != null)
                    {
                        b.CallMessage(b.messages.update);
                    }
                }

                s_phase = Phase.Coroutines;
                RunInvokes(frame);
                RunCoroutines(frame, false);

                s_phase = Phase.LateUpdate;
                foreach (MonoBehaviour b in s_behaviours.ToArray())
                {
                    if (!b.m_destroyed && b.m_on && b.m_started && b.messages.lateUpdate != null)
                    {
                        b.CallMessage(b.messages.lateUpdate);
                    }
                }

                s_phase = Phase.EndOfFrame;
                RunCoroutines(frame, true);

                s_phase = Phase.FrameEnd;
                Action handlers = onFrameEnd;
                if (handlers != null)
                {
                    foreach (Action h in handlers.GetInvocationList())
                    {
                        try
                        {
                            h();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }

                s_phase = Phase.Destroy;
                RunDestroys();
            }
            finally
            {
                s_phase = Phase.Outside;
                s_behaviours.RemoveAll(b => b.m_destroyed);
                s_coroutines.RemoveAll(c => c.m_done);
                s_invokes.RemoveAll(i => i.cancelled);
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                RunFrame();
            }
            return done();
        }

        // Thread-safe; the action runs on the main thread at the start of the next RunFrame.
        public static void Post(Action action)
        {
            if (action == null)
            {
                return;
            }
            lock (s_postLock)
            {
                s_posted.Add(action);
            }
        }

        // ---- posted actions and background work ----

        private static void RunPosted()
        {
            List<Action> batch;
            lock (s_postLock)
            {
                batch = s_posted;
                s_posted = new List<Action>();
            }
            foreach (Action a in batch)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // Background work (HTTP, file loads) whose completion is posted back. A frame waits for the
        // work started before it, so a download takes one frame of game time however long it takes.
        internal static void TrackBackground(Task task)
        {
            lock (s_postLock)
            {
                s_inflight.Add(task);
            }
        }

        internal static int epoch
        {
            get
            {
                lock (s_postLock)
                {
                    return s_epoch;
                }
            }
        }

        internal static void PostIfEpoch(int epochAtStart, Action action)
        {
            lock (s_postLock)
            {
                if (epochAtStart == s_epoch)
                {
                    s_posted.Add(action);
                }
            }
        }

        private static void WaitForInflight()
        {
            Task[] tasks;
            lock (s_postLock)
            {
                tasks = s_inflight.ToArray();
                s_inflight.Clear();
            }
            if (tasks.Length > 0)
            {
                try
                {
                    Task.WaitAll(tasks, TimeSpan.FromSeconds(60));
                }
                catch (AggregateException)
                {
                }
            }
        }

        // ---- registration ----

        internal static void RegisterGameObject(GameObject go)
        {
            s_gameObjects.Add(go);
        }

        internal static void UnregisterGameObject(GameObject go)
        {
            s_gameObjects.Remove(go);
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            return new List<GameObject>(s_gameObjects);
        }

        internal static void RegisterBehaviour(MonoBehaviour b)
        {
            if (!b.m_registered)
            {
                b.m_registered = true;
                s_behaviours.Add(b);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            s_destroys.Add(new DestroyEntry { obj = obj, due = Time.s_time + Math.Max(0f, t) });
        }

        private static void RunDestroys()
        {
            for (int i = 0; i < s_destroys.Count; i++)
            {
                DestroyEntry e = s_destroys[i];
                if (Time.s_time >= e.due - TimeEpsilon)
                {
                    s_destroys.RemoveAt(i);
                    i--;
                    try
                    {
                        Object.DestroyNow(e.obj);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                    }
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_coroutines)
            {
                if (!c.m_done && ReferenceEquals(c.m_owner, owner) && (match == null || match(c)))
                {
                    c.m_done = true;
                }
            }
        }

        private static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                bool more;
                try
                {
                    more = co.m_routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_owner);
                    more = false;
                }
                if (!more || co.m_done)
                {
                    co.m_done = true;
                    return;
                }
                object y = co.m_routine.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    if (co.m_owner.m_destroyed || !co.m_owner.m_gameObject.activeInHierarchy)
                    {
                        co.m_done = true;
                        return;
                    }
                    y = StartCoroutine(co.m_owner, (IEnumerator)y, null);
                }
                Coroutine nested = y as Coroutine;
                if (nested != null && nested.m_done)
                {
                    continue;
                }
                SetWait(co, y);
                return;
            }
        }

        private static void SetWait(Coroutine co, object y)
        {
            co.m_wait = y;
            co.m_readyFrame = Time.frameCount + 1;
            WaitForSeconds ws = y as WaitForSeconds;
            if (ws != null)
            {
                co.m_readyTime = Time.s_time + ws.m_Seconds;
            }
            else if (y is WaitForEndOfFrame && s_phase != Phase.Outside && s_phase < Phase.EndOfFrame)
            {
                co.m_readyFrame = Time.frameCount;
            }
        }

        private static bool IsReady(Coroutine co, int frame, bool endOfFrame)
        {
            object y = co.m_wait;
            if (y is WaitForEndOfFrame)
            {
                return endOfFrame && frame >= co.m_readyFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            Coroutine nested = y as Coroutine;
            if (nested != null)
            {
                return nested.m_done;
            }
            if (frame < co.m_readyFrame)
            {
                return false;
            }
            if (y is WaitForSeconds)
            {
                return Time.s_time >= co.m_readyTime - TimeEpsilon;
            }
            CustomYieldInstruction custom = y as CustomYieldInstruction;
            if (custom != null)
            {
                try
                {
                    return !custom.keepWaiting;
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_owner);
                    co.m_done = true;
                    return false;
                }
            }
            AsyncOperation op = y as AsyncOperation;
            if (op != null)
            {
                return op.isDone;
            }
            return true;
        }

        private static void RunCoroutines(int frame, bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done)
                {
                    continue;
                }
                if (co.m_owner.m_destroyed || co.m_owner.m_gameObject == null || !co.m_owner.m_gameObject.activeInHierarchy)
                {
                    co.m_done = true;
                    continue;
                }
                if (IsReady(co, frame, endOfFrame) && !co.m_done)
                {
                    Step(co);
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.s_time + time, readyFrame = Time.frameCount + 1, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                {
                    e.cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RunInvokes(int frame)
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.cancelled)
                {
                    continue;
                }
                if (e.owner.m_destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (frame < e.readyFrame || Time.s_time < e.due - TimeEpsilon)
                {
                    continue;
                }
                if (e.repeat > 0f)
                {
                    e.due += e.repeat;
                }
                else
                {
                    e.cancelled = true;
                }
                MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    e.cancelled = true;
                    continue;
                }
                e.owner.CallMessage(m);
            }
        }
    }
}
