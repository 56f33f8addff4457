using System;
using Newtonsoft.Json;

namespace Clitch.Twitch
{
    /// <summary>
    /// Only properties marked with JsonProperty are read from JSON; setters stay private so values
    /// come only from deserialization.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ChatBadge
    {
        [JsonProperty("alpha")]
        public Uri AlphaUrl { get; private set; }

        [JsonProperty("image")]
        public Uri ImageUrl { get; private set; }

        [JsonProperty("svg")]
        public Uri SvgUrl { get; private set; }
    }
}
