/*
 * Holds a chat badge's two image URLs and title, filled from JSON by Newtonsoft, which maps only
 * the attributed properties.
 */
using System;
using Newtonsoft.Json;

namespace Clitch.Twitch
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ChatBadge
    {
        [JsonProperty("image_url_1x")]
        public Uri SmallUrl { get; private set; }

        [JsonProperty("image_url_2x")]
        public Uri ImageUrl { get; private set; }

        [JsonProperty("title")]
        public string Title { get; private set; }
    }
}
