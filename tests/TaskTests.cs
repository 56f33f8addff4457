/*
 * Checks that a background task reports its result on the synchronization context current when it
 * started, and keeps the shared active-task count in step. A LoopContext stands in for a message
 * loop and records every post. Gates built from ManualResetEventSlim hold the work until the test
 * has made its checks. Every wait has a timeout, so a hang fails the test rather than blocking it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Clitch.Utils;
using Xunit;

namespace Clitch.Tests
{
    public class TaskTests
    {
        /// <summary>
        /// Runs what is posted to it on a thread of its own, as a message loop would.
        /// </summary>
        private class LoopContext : SynchronizationContext
        {
            /// <summary>
            /// One entry per Post call, so the number of entries is the number of callbacks the
            /// task sent through this context.
            /// </summary>
            public readonly List<int> PostingThreads = new List<int>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                PostingThreads.Add(Thread.CurrentThread.ManagedThreadId);
                // The callback runs on a fresh thread, so the test thread is never blocked. The
                // context is not current on that thread.
                new Thread(() => callback(state)).Start();
            }
        }

        [Fact]
        public void Finished_ComesWithTheResultThroughTheStartingContext_AndEndsTheActiveCount()
        {
            int before = BaseTask.ActiveTaskCount;
            var context = new LoopContext();
            var gate = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();
            string result = null;
            var task = new BackgroundTask<string>(() => { gate.Wait(); return "done"; });
            task.Finished += (sender, e) => { result = e.Result; finished.Set(); };

            // The context is set only around Start and cleared straight after. A result that still
            // arrives through it shows the task captured the context at Start, not when it
            // finished.
            SynchronizationContext.SetSynchronizationContext(context);
            task.Start();
            SynchronizationContext.SetSynchronizationContext(null);
            Assert.Equal(before + 1, BaseTask.ActiveTaskCount);
            gate.Set();

            Assert.True(finished.Wait(5000));
            Assert.Equal("done", result);
            Assert.Single(context.PostingThreads);
            Assert.Equal(before, BaseTask.ActiveTaskCount);
        }

        [Fact]
        public void Cancel_DropsTheResult()
        {
            int before = BaseTask.ActiveTaskCount;
            var gate = new ManualResetEventSlim();
            var ran = new ManualResetEventSlim();
            bool finished = false, canceled = false;
            var task = new BackgroundTask<int>(() => { gate.Wait(); ran.Set(); return 1; });
            task.Finished += (sender, e) => finished = true;
            // TaskCanceled is static and may fire for other tasks, so only this task counts, and
            // |= keeps a match once it is seen.
            EventHandler onCanceled = (sender, e) => canceled |= sender == task;
            BaseTask.TaskCanceled += onCanceled;

            task.Start();
            // Cancel runs while the work is still held at the gate, so it always comes before the
            // result.
            task.Cancel();
            gate.Set();
            Assert.True(ran.Wait(5000));
            // Gives any late Finished callback time to run before finished is checked.
            Thread.Sleep(200);
            BaseTask.TaskCanceled -= onCanceled;

            Assert.False(finished);
            Assert.True(canceled);
            Assert.Equal(before, BaseTask.ActiveTaskCount);
        }
    }
}
