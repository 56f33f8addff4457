/*
 * Polls one stream by channel name on a timer, keeping the last online snapshot and raising
 * Updated after each check that completes. TrackNow runs one check on a new thread and restores
 * the timer's prior running state.
 */
using System;
using System.Net;
using System.Timers;

namespace Clitch.Twitch
{
	public class StreamTracker
	{
		public Stream StreamInfo { get; private set; }
		private string StreamName;

		public bool IsStreamOnline { get; private set; }

		public event EventHandler Updated;

		private Timer UpdateTimer = new Timer();

		public StreamTracker(Stream stream, double updateInterval)
		{
			this.StreamInfo = stream;
			this.StreamName = stream.ChannelInfo.Name;

			this.UpdateTimer.Interval = updateInterval;
			this.UpdateTimer.Elapsed += UpdateTimer_Elapsed;
		}

		public void Start()
		{
			if (!this.UpdateTimer.Enabled)
			{
				this.UpdateTimer.Start();
			}
		}

		public void Stop()
		{
			if (this.UpdateTimer.Enabled)
			{
				this.UpdateTimer.Stop();
			}
		}

		public void TrackNow()
		{
			bool oldState = this.UpdateTimer.Enabled;
			this.Stop();

			System.Threading.Thread thread = new System.Threading.Thread(() =>
			{
				this.UpdateTimer_Elapsed(this.UpdateTimer, null);
			});
			thread.Start();

			if (oldState)
			{
				this.Start();
			}
		}

		private void UpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// A WebException ends the check silently, with no state change and no Updated event.
			try
			{
				Stream stream = Stream.GetForName(this.StreamName);
				// When the stream is offline, StreamInfo keeps its previous snapshot instead of
				// being set to null.
				this.IsStreamOnline = stream != null;
				if (this.IsStreamOnline)
				{
					this.StreamInfo = stream;
				}

				if (this.Updated != null)
				{
					this.Updated(this, new EventArgs());
				}
			}
			catch (WebException)
			{
			}
		}
	}
}
