// Stand-in for the Unity engine: coroutines and what they can wait for (YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation), and Invoke/InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Waits this much scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_YieldFrame;
        internal double m_ResumeAt;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        // The values scripts see, taken at the start of each frame from the live ones.
        bool m_IsDone;
        float m_Progress;
        internal bool m_LiveDone;
        internal float m_LiveProgress;
        // A level load: frames counted, and the scene to switch to.
        internal int m_Frames;
        internal int m_Level = -1;

        static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();

        internal AsyncOperation(bool done)
        {
            m_IsDone = m_LiveDone = done;
            m_Progress = m_LiveProgress = done ? 1f : 0f;
            if (!done)
            {
                s_Pending.Add(this);
            }
        }

        public bool isDone => m_IsDone;
        public float progress => m_Progress;

        internal static void Snapshot()
        {
            foreach (AsyncOperation op in s_Pending.ToArray())
            {
                if (op.m_Level >= 0 && !op.m_LiveDone)
                {
                    // Scene content plays no part here: a level load always takes six snapshots,
                    // progress rising 0.15 each to at most 0.9 (third frame 0.45, sixth 0.9), and
                    // then the switch is requested for the end of that frame; in Unity, both
                    // progress and duration follow the actual loading.
                    op.m_Frames++;
                    op.m_LiveProgress = Math.Min(0.9f, op.m_Frames * 0.15f);
                    if (op.m_Frames >= 6)
                    {
                        Application.RequestSwitch(op.m_Level, op);
                    }
                }
                op.m_IsDone = op.m_LiveDone;
                op.m_Progress = op.m_LiveProgress;
                if (op.m_IsDone)
                {
                    s_Pending.Remove(op);
                }
            }
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            GameObject go = owner.m_GameObject;
            if (go == null || owner.m_Destroyed || (!go.activeInHierarchy && !Lifecycle.Deferred))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Name = name;
            co.m_Stack.Push(routine);
            s_All.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield (a nested IEnumerator runs to its end first).
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    co.m_ResumeAt = Time.s_Time + w.m_Seconds;
                }
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.m_Done) return false;
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.m_YieldFrame) return false;
            if (w is WaitForSeconds) return Time.s_Time >= co.m_ResumeAt - 1e-6;
            if (w is Coroutine other) return other.m_Done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        // The coroutine pass after Update (endOfFrame false) or the WaitForEndOfFrame pass.
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in s_All.ToArray())
            {
                if (Ready(co, endOfFrame))
                {
                    if (co.m_Owner.m_Destroyed)
                    {
                        co.m_Done = true;
                        continue;
                    }
                    Step(co);
                }
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in s_All)
            {
                if (ReferenceEquals(co.m_Owner, owner) && co.m_Name == name)
                {
                    co.m_Done = true;
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_All)
            {
                if (ReferenceEquals(co.m_Owner, owner))
                {
                    co.m_Done = true;
                }
            }
        }
    }

    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour Owner;
            internal string Name;
            internal double Due;
            internal float Rate;
            internal bool Cancelled;
        }

        static readonly List<Entry> s_All = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float time, float rate)
        {
            s_All.Add(new Entry { Owner = owner, Name = name, Due = Time.s_Time + time, Rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            foreach (Entry e in s_All)
            {
                if (ReferenceEquals(e.Owner, owner) && (name == null || e.Name == name))
                {
                    e.Cancelled = true;
                }
            }
        }

        // Calls the due ones whose object is active (an inactive object's wait until it is active).
        internal static void Run()
        {
            foreach (Entry e in s_All.ToArray())
            {
                if (e.Cancelled || e.Due > Time.s_Time + 1e-6) continue;
                if (e.Owner.m_Destroyed || e.Owner.m_GameObject == null)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (!e.Owner.m_GameObject.activeInHierarchy) continue;
                if (e.Rate > 0f)
                {
                    e.Due += e.Rate;
                }
                else
                {
                    e.Cancelled = true;
                }
                // A method the script lacks is skipped without any message here, whereas Unity
                // logs an error that the invoked method couldn't be called.
                Messages.TryCall(e.Owner, e.Name, null, out object unused);
            }
            s_All.RemoveAll(e => e.Cancelled);
        }
    }
}
