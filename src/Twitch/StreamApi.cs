/*
 * Page types filled directly from API responses. Each static method builds a query path relative
 * to the API address and passes limit and offset through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Clitch.Twitch
{
    /// <summary>
    /// One page of live streams and how many there are in all.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class StreamApi
    {
        [JsonProperty("_total")]
        public int TotalStreamCount { get; private set; }

        [JsonProperty("streams")]
        public List<Stream> Streams { get; private set; }

        /// <summary>
        /// No filter, so this pages through every live stream.
        /// </summary>
        public static StreamApi GetAll(uint limit, uint offset)
        {
            return TwitchApi.Get<StreamApi>($"streams/?limit={limit}&offset={offset}");
        }

        public static StreamApi GetForGame(string gameName, uint limit, uint offset)
        {
            return TwitchApi.Get<StreamApi>($"streams/?game={Uri.EscapeDataString(gameName)}&limit={limit}&offset={offset}");
        }

        public static StreamApi GetForChannelIds(ICollection<string> channelIds, uint limit, uint offset)
        {
            // Each id is escaped on its own and then joined with plain commas, so ["12","34"]
            // gives channel=12,34. FollowedStreamTracker sends at most PAGE_SIZE ids with limit
            // PAGE_SIZE, so a single page covers them all.
            return TwitchApi.Get<StreamApi>($"streams/?channel={string.Join(",", channelIds.Select(Uri.EscapeDataString))}&limit={limit}&offset={offset}");
        }

        public static StreamApi GetForSearchQuery(string query, uint limit, uint offset)
        {
            // Uses the search endpoint, not streams/, and sends the query escaped.
            return TwitchApi.Get<StreamApi>($"search/streams?query={Uri.EscapeDataString(query)}&limit={limit}&offset={offset}");
        }
    }

    /// <summary>
    /// One page of the games with the most viewers and how many games there are in all.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class GameApi
    {
        [JsonProperty("_total")]
        public int TotalGameCount { get; private set; }

        [JsonProperty("top")]
        public List<GameEntry> GameEntries { get; private set; }

        public static GameApi GetAll(uint limit, uint offset)
        {
            // The top games are read from games/top, with their totals in GameEntries.
            return TwitchApi.Get<GameApi>($"games/top?limit={limit}&offset={offset}");
        }
    }
}
