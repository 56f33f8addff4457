using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Clitch.Twitch
{
    /// <summary>
    /// A live broadcast of a channel.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Stream
    {
        [JsonProperty("channel")]
        public Channel ChannelInfo { get; private set; }

        [JsonProperty("viewers")]
        public int ViewerCount { get; private set; }

        [JsonProperty("game")]
        public string Game { get; private set; }

        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; private set; }

        [JsonProperty("video_height")]
        public int VideoHeight { get; private set; }

        /// <summary>
        /// The API gives only the height, so the width is guessed for a 16:9 picture.
        /// </summary>
        public int VideoWidth
        {
            get { return VideoHeight * 16 / 9; }
        }

        [JsonProperty("average_fps")]
        public double AverageFps { get; private set; }

        [JsonProperty("preview")]
        public PreviewImage PreviewImage { get; private set; }

        /// <summary>
        /// The channel's live stream, or null when it is offline.
        /// </summary>
        public static Stream GetForId(string channelId)
        {
            return TwitchApi.Get<JObject>("streams/" + Uri.EscapeDataString(channelId))["stream"].ToObject<Stream>();
        }

        /// <summary>
        /// The named channel's live stream, or null when it is offline.
        /// </summary>
        public static Stream GetForName(string channelName)
        {
            return GetForId(User.GetForName(channelName).Id);
        }
    }
}
