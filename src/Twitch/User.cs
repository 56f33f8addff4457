using System;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Clitch.Twitch
{
    [JsonObject(MemberSerialization.OptIn)]
    public class User
    {
        /// <summary>
        /// Twitch names have 4 to 25 letters, digits and underscores, and don't start with an
        /// underscore.
        /// </summary>
        public static readonly Regex USERNAME_VALIDATION_REGEX = new Regex("^[a-zA-Z0-9][a-zA-Z0-9_]{3,24}$");

        [JsonProperty("_id")]
        public string Id { get; private set; }

        [JsonProperty("bio")]
        public string Bio { get; private set; }

        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; private set; }

        /// <summary>
        /// A name that no user has throws a WebException, as a failed read does.
        /// </summary>
        public static User GetForName(string name)
        {
            JArray users = (JArray)TwitchApi.Get<JObject>("users?login=" + Uri.EscapeDataString(name))["users"];
            if (users.Count == 0)
                throw new WebException($"There is no Twitch user named \"{name}\".");
            return users[0].ToObject<User>();
        }

        public static User GetForId(string id)
        {
            return TwitchApi.Get<User>("users/" + Uri.EscapeDataString(id));
        }
    }
}
