using System;
using System.Threading;

namespace Clitch.Utils
{
    /// <summary>
    /// A piece of work that runs in the background. The static events and ActiveTaskCount tell
    /// about all tasks at once, so that one loading bar can show while any of them runs.
    /// </summary>
    public abstract class BaseTask
    {
        private static int ActiveTaskCounter;

        public static event EventHandler TaskStarted;
        public static event EventHandler TaskCanceled;
        public static event EventHandler TaskFinished;

        /// <summary>
        /// Tasks started and neither finished nor cancelled yet.
        /// </summary>
        public static int ActiveTaskCount
        {
            get { return Volatile.Read(ref ActiveTaskCounter); }
        }

        protected void OnTaskStarted()
        {
            Interlocked.Increment(ref ActiveTaskCounter);
            TaskStarted?.Invoke(this, EventArgs.Empty);
        }

        protected void OnTaskCanceled()
        {
            Interlocked.Decrement(ref ActiveTaskCounter);
            TaskCanceled?.Invoke(this, EventArgs.Empty);
        }

        protected void OnTaskFinished()
        {
            Interlocked.Decrement(ref ActiveTaskCounter);
            TaskFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}
