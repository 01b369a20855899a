// Stand-in for Unity's coroutine types: what a coroutine is and what it may wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _waitFor;
        internal int _yieldFrame;
        internal float _resumeTime;
        internal bool _done;

        internal Coroutine(MonoBehaviour inOwner, IEnumerator inRoutine)
        {
            _owner = inOwner;
            _root = inRoutine;
            _stack.Push(inRoutine);
        }
    }

    /// <summary> Resumes after the given seconds of simulated time. </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// <summary> Resumes at the end of the frame. </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
