/*
 * A channel as the Twitch API describes it. Only properties marked with JsonProperty are filled,
 * because serialization is opt-in. Logo and GetBadges each make network requests on every call.
 * CompareTo sorts channels by display name, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Clitch.Twitch
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Channel : IComparable
    {
        [JsonProperty("_id")]
        public string Id { get; private set; }

        [JsonProperty("name")]
        public string Name { get; private set; }

        [JsonProperty("display_name")]
        public string DisplayName { get; private set; }

        [JsonProperty("status")]
        public string Status { get; private set; }

        [JsonProperty("views")]
        public long ViewCount { get; private set; }

        [JsonProperty("followers")]
        public long FollowerCount { get; private set; }

        /// <summary>
        /// Nullable, so a JSON null reads as null, which a plain bool would not accept.
        /// </summary>
        [JsonProperty("mature")]
        public bool? IsAgeRestricted { get; private set; }

        [JsonProperty("partner")]
        public bool IsPartner { get; private set; }

        [JsonProperty("language")]
        public string Language { get; private set; }

        [JsonProperty("broadcaster_language")]
        public string BroadcasterLanguage { get; private set; }

        [JsonProperty("url")]
        public Uri ChannelUri { get; private set; }

        [JsonProperty("logo")]
        public Uri LogoUrl { get; private set; }

        /// <summary>
        /// The channel's logo, or the no-icon picture when it has none or it can't be read.
        /// </summary>
        public Image Logo
        {
            // The picture is downloaded on every read and never cached. A null LogoUrl makes
            // GetImage throw a WebException, so a channel without a logo also gets NoIcon.
            get
            {
                try
                {
                    return TwitchApi.GetImage(LogoUrl);
                }
                catch (WebException)
                {
                    return Properties.Resources.NoIcon;
                }
            }
        }

        /// <summary>
        /// The chat badges that show in this channel, keyed as the chat's badges tag names them,
        /// e.g. "subscriber/12": Twitch's global ones, and the channel's own in their place.
        /// </summary>
        public Dictionary<string, ChatBadge> GetBadges()
        {
            var badges = new Dictionary<string, ChatBadge>();
            // Paths resolve relative to this address, so its last segment is kept only if it ends
            // in "/". For example, ".../badges/" plus "global/display" gives
            // ".../badges/global/display", while ".../badges" would lose "badges".
            var badgesUrl = new Uri(Properties.Settings.Default.TwitchBadgesUrl);
            // Global badges are read first, so a channel badge with the same key overwrites the
            // global one.
            foreach (string path in new[] { "global/display", "channels/" + Uri.EscapeDataString(Id) + "/display" })
            {
                foreach (JProperty badgeSet in TwitchApi.Get<JObject>(new Uri(badgesUrl, path))["badge_sets"])
                {
                    foreach (JProperty version in badgeSet.Value["versions"])
                    {
                        // Assigning through the indexer, not Add, lets a later key replace an
                        // earlier one without throwing.
                        badges[badgeSet.Name + "/" + version.Name] = version.Value.ToObject<ChatBadge>();
                    }
                }
            }
            return badges;
        }

        public int CompareTo(object obj)
        {
            // A non-Channel argument compares against null, and string.Compare ranks null before
            // any string, so this channel sorts after it.
            return string.Compare(DisplayName, (obj as Channel)?.DisplayName, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
