using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Clitch.Twitch
{
    /// <summary>
    /// Knows the channels a user follows and checks which of them are live, at once and then every
    /// interval. After each check it raises TrackingFinished; from the second check on, it also
    /// tells which channels went live, changed their game or ended their stream. The events come on
    /// the thread that started the tracking when that thread runs a message loop.
    /// </summary>
    public static class FollowedStreamTracker
    {
        public delegate void ChannelStatusChangedEventHandler(object sender, ChannelStatusChangedEventArgs e);

        public static event EventHandler TrackingFinished;
        public static event ChannelStatusChangedEventHandler StreamStarted;
        public static event ChannelStatusChangedEventHandler GameChanged;
        public static event ChannelStatusChangedEventHandler StreamEnded;

        /// <summary>
        /// The most channels and streams that the API gives on one page.
        /// </summary>
        private const int PAGE_SIZE = 100;

        private static readonly object StateLock = new object();
        private static readonly object TrackLock = new object();
        private static List<Channel> Channels = new List<Channel>();
        private static Dictionary<string, Stream> LiveStreams;
        private static HashSet<string> TrackedChannelIds;
        private static System.Timers.Timer TrackTimer;
        private static SynchronizationContext EventContext;

        /// <summary>
        /// Reads the channels that the user follows.
        /// </summary>
        public static void UpdateChannels(string userId)
        {
            var channels = new List<Channel>();
            JArray follows;
            do
            {
                follows = (JArray)TwitchApi.Get<JObject>($"users/{Uri.EscapeDataString(userId)}/follows/channels?limit={PAGE_SIZE}&offset={channels.Count}")["follows"];
                channels.AddRange(follows.Select(follow => follow["channel"].ToObject<Channel>()));
            }
            while (follows.Count == PAGE_SIZE);

            lock (StateLock)
                Channels = channels;
        }

        /// <summary>
        /// Checks at once and then every interval (in seconds). Tracking that runs already goes on
        /// as it is, unless restart is set.
        /// </summary>
        public static void StartTracking(uint interval, bool restart = false)
        {
            lock (StateLock)
            {
                if (TrackTimer != null)
                {
                    if (!restart)
                        return;
                    TrackTimer.Dispose();
                }
                EventContext = SynchronizationContext.Current;
                TrackTimer = new System.Timers.Timer(interval * 1000.0);
                TrackTimer.Elapsed += (sender, e) => Track();
                TrackTimer.Start();
            }
            new Thread(Track) { IsBackground = true }.Start();
        }

        private static void Track()
        {
            lock (TrackLock)
            {
                List<Channel> channels;
                lock (StateLock)
                    channels = Channels;

                var streams = new Dictionary<string, Stream>();
                try
                {
                    for (int i = 0; i < channels.Count; i += PAGE_SIZE)
                    {
                        var ids = channels.Skip(i).Take(PAGE_SIZE).Select(channel => channel.Id).ToList();
                        foreach (Stream stream in StreamApi.GetForChannelIds(ids, PAGE_SIZE, 0).Streams)
                            streams[stream.ChannelInfo.Id] = stream;
                    }
                }
                catch (WebException)
                {
                    // A check that fails changes nothing; the next one tries again.
                    return;
                }

                Dictionary<string, Stream> previousStreams;
                HashSet<string> previousChannelIds;
                lock (StateLock)
                {
                    previousStreams = LiveStreams;
                    previousChannelIds = TrackedChannelIds;
                    LiveStreams = streams;
                    TrackedChannelIds = new HashSet<string>(channels.Select(channel => channel.Id));
                }

                // Only channels that the previous check knew can have changed.
                if (previousChannelIds != null)
                {
                    foreach (Channel channel in channels.Where(channel => previousChannelIds.Contains(channel.Id)))
                    {
                        Stream before, now;
                        previousStreams.TryGetValue(channel.Id, out before);
                        streams.TryGetValue(channel.Id, out now);
                        if (before == null && now != null)
                            Utils.Utils.PostOrRun(EventContext, () => StreamStarted?.Invoke(null, new ChannelStatusChangedEventArgs(now.ChannelInfo, now)));
                        else if (before != null && now == null)
                            Utils.Utils.PostOrRun(EventContext, () => StreamEnded?.Invoke(null, new ChannelStatusChangedEventArgs(before.ChannelInfo, before)));
                        else if (before != null && before.Game != now.Game)
                            Utils.Utils.PostOrRun(EventContext, () => GameChanged?.Invoke(null, new ChannelStatusChangedEventArgs(now.ChannelInfo, now)));
                    }
                }

                Utils.Utils.PostOrRun(EventContext, () => TrackingFinished?.Invoke(null, EventArgs.Empty));
            }
        }

        /// <summary>
        /// The followed channels' live streams as the last check found them, most viewers first.
        /// </summary>
        public static List<Stream> GetStreams(uint limit, uint offset = 0)
        {
            lock (StateLock)
            {
                if (LiveStreams == null)
                    return new List<Stream>();
                return LiveStreams.Values.OrderByDescending(stream => stream.ViewerCount)
                    .Skip((int)Math.Min(offset, int.MaxValue)).Take((int)Math.Min(limit, int.MaxValue)).ToList();
            }
        }

        public static List<Channel> GetChannels()
        {
            lock (StateLock)
                return new List<Channel>(Channels);
        }
    }
}
