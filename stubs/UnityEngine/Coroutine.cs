// Stand-in for Unity's engine: a running coroutine and how it waits, written for this project.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        private int resumeFrame;
        private float resumeTime;
        private int endOfFrame = -1;
        private object waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool ReadyInUpdate
        {
            get
            {
                if (done || endOfFrame >= 0 || Time.frameCount < resumeFrame || Time.time + 1e-4f < resumeTime)
                {
                    return false;
                }
                if (waitingOn is CustomYieldInstruction custom)
                {
                    return !custom.keepWaiting;
                }
                return !(waitingOn is Coroutine inner) || inner.done;
            }
        }

        internal bool ReadyAtEndOfFrame => !done && endOfFrame >= 0 && endOfFrame <= Time.frameCount;

        internal void Step()
        {
            waitingOn = null;
            endOfFrame = -1;
            resumeTime = 0;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            object current = routine.Current;
            // Any other yielded value, an AsyncOperation included, resumes next frame here; Unity
            // waits for the operation to finish.
            resumeFrame = Time.frameCount + 1;
            if (current is WaitForSeconds wait)
            {
                resumeTime = Time.time + wait.seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                endOfFrame = Engine.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
            }
            else if (current is CustomYieldInstruction || current is Coroutine)
            {
                waitingOn = current;
                resumeFrame = Time.frameCount;
            }
        }
    }
}
