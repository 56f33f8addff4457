using System;
using System.Drawing;
using Newtonsoft.Json;

namespace Clitch.Twitch
{
    /// <summary>
    /// The sizes of a stream's preview or a game's box art, read from their addresses when asked
    /// for; a failed read throws a WebException.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PreviewImage
    {
        [JsonProperty("small")]
        public Uri SmallUrl { get; private set; }

        [JsonProperty("medium")]
        public Uri MediumUrl { get; private set; }

        [JsonProperty("large")]
        public Uri LargeUrl { get; private set; }

        public Image Small
        {
            get { return TwitchApi.GetImage(SmallUrl); }
        }

        public Image Medium
        {
            get { return TwitchApi.GetImage(MediumUrl); }
        }

        public Image Large
        {
            get { return TwitchApi.GetImage(LargeUrl); }
        }
    }
}
