// Part of the plain stand-in for the Unity engine: what a coroutine may yield.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        protected internal bool done;
        protected internal float m_progress;
        public bool isDone => done;
        public float progress => done ? 1f : m_progress;
        public int priority { get; set; }
        /// <summary>
        /// Nothing in this stub's progress or isDone reads this flag, whereas in Unity a false
        /// value holds a scene load at 0.9 progress.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }
}
