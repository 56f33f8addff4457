/*
 * Base for sources that fetch one page of items by limit and offset and report each fetch through
 * UpdateFinished or UpdateFailed. SetUpUpdates stores the page bounds, StartUpdating refetches on
 * a timer every given number of seconds, and UpdateItems fetches once on a new thread. Both paths
 * run UpdateTimer_Elapsed, which calls the subclass's GetItems and raises an event only while the
 * timer is enabled, so a fetch that finishes while updates are stopped reports nothing.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace Clitch.Providers
{
    public abstract class Provider<T>
    {
        public delegate void ProviderUpdateFinishedEventHandler(object sender, ProviderUpdateFinishedEventArgs<T> e);
        public delegate void ProviderUpdateFailedEventHandler(object sender, ProviderUpdateFailedEventArgs e);

        public abstract string GetTitle();
        public abstract List<T> GetItems(uint limit, uint offset);

        public uint UpdateLimit  { get; protected set; }
        public uint UpdateOffset { get; protected set; }

        public event ProviderUpdateFinishedEventHandler UpdateFinished;
        public event ProviderUpdateFailedEventHandler   UpdateFailed;

        /// <summary>
        /// Elapsed fires on a thread-pool thread unless a SynchronizingObject is set, so event
        /// handlers do not run on the caller's thread.
        /// </summary>
        protected Timer UpdateTimer = new Timer();

        public Provider()
        {
            this.UpdateTimer.Elapsed += UpdateTimer_Elapsed;
        }

        /// <summary>
        /// Limit and offset start at 0 and are read on every fetch, so call this before starting
        /// updates.
        /// </summary>
        public void SetUpUpdates(uint limit, uint offset = 0)
        {
            this.UpdateLimit  = limit;
            this.UpdateOffset = offset;
        }

        public void UpdateItems(bool resetTimer = true)
        {
            //stop the timer if its running and the timer should be reset
            bool timerWasRunning = this.UpdateTimer.Enabled;
            if(resetTimer && timerWasRunning)
            {
                this.StopUpdating();
            }

            //run the timer code in a new thread for concurrency
            System.Threading.Thread updateThread = new System.Threading.Thread(() => this.UpdateTimer_Elapsed(this.UpdateTimer, null));
            updateThread.Start();

            //start the timer again if it was stopped to be reset
            if(resetTimer && timerWasRunning)
            {
                // The interval is kept in milliseconds, so 5000 becomes 5 seconds again;
                // restarting also puts the next tick a full interval after this manual fetch.
                this.StartUpdating((uint)this.UpdateTimer.Interval / 1000);
            }
        }

        public void StartUpdating(uint updateInterval)
        {
            this.StopUpdating();

            // 5 seconds gives 5000 ms; the timer rejects 0 with an ArgumentException, and the
            // first tick comes one interval after Start.
            this.UpdateTimer.Interval = updateInterval * 1000; //timer interval is in milliseconds
            this.UpdateTimer.Start();
        }

        public void StopUpdating()
        {
            if(this.UpdateTimer.Enabled)
            {
                this.UpdateTimer.Stop();
            }
        }

        protected void UpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            List<T> items;
            try
            {
                items = this.GetItems(this.UpdateLimit, this.UpdateOffset);
            }
            catch(Exception reason)
            {
                //apparently we failed to load items, notify the UpdateFailed() event
                if(this.UpdateFailed != null && this.UpdateTimer.Enabled)
                {
                    this.UpdateFailed(this, new ProviderUpdateFailedEventArgs(reason));
                }
                return;
            }

            //notify the UpdateFinished() event
            if(this.UpdateFinished != null && this.UpdateTimer.Enabled)
            {
                this.UpdateFinished(this, new ProviderUpdateFinishedEventArgs<T>(items));
            }
        }
    }
}
