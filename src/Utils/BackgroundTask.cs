using System;
using System.Threading;

namespace Clitch.Utils
{
    /// <summary>
    /// Runs a method on a background thread. Finished comes back with its result on the thread
    /// that started the task when that thread runs a message loop, else on the background thread;
    /// a cancelled task raises no Finished.
    /// </summary>
    public class BackgroundTask<T> : BaseTask
    {
        public delegate T MethodDelegate();

        public event EventHandler<BackgroundTaskFinishedEventArgs<T>> Finished;

        private readonly MethodDelegate Method;
        private readonly object StateLock = new object();
        private bool Running;
        private bool Canceled;

        public BackgroundTask(MethodDelegate method)
        {
            Method = method;
        }

        public void Start()
        {
            lock (StateLock)
            {
                if (Running || Canceled)
                    return;
                Running = true;
            }
            OnTaskStarted();

            SynchronizationContext startingContext = SynchronizationContext.Current;
            var thread = new Thread(() =>
            {
                T result = Method();
                Utils.PostOrRun(startingContext, () => Finish(result));
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The method may still run to its end, but its result is dropped.
        /// </summary>
        public void Cancel()
        {
            lock (StateLock)
            {
                if (Canceled)
                    return;
                Canceled = true;
                if (!Running)
                    return;
                Running = false;
            }
            OnTaskCanceled();
        }

        private void Finish(T result)
        {
            lock (StateLock)
            {
                if (!Running)
                    return;
                Running = false;
            }
            OnTaskFinished();
            Finished?.Invoke(this, new BackgroundTaskFinishedEventArgs<T>(result));
        }
    }
}
