/*
 * Game and GameEntry define equality by game id, so entries for the same game match in collections
 * whatever their counts. Each GetHashCode agrees with its Equals.
 */
using Newtonsoft.Json;

namespace Clitch.Twitch
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Game
    {
        [JsonProperty("_id")]
        public string Id { get; private set; }

        [JsonProperty("name")]
        public string Name { get; private set; }

        [JsonProperty("box")]
        public PreviewImage PreviewImage { get; private set; }

        public override bool Equals(object obj)
        {
            return obj is Game other && other.Id == Id;
        }

        public override int GetHashCode()
        {
            // Two games with null ids are equal, and both hash to 0, which keeps the hash
            // consistent with Equals.
            return Id == null ? 0 : Id.GetHashCode();
        }
    }

    /// <summary>
    /// A game in the list of games with its totals. Entries of the same game are equal.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class GameEntry
    {
        [JsonProperty("game")]
        public Game GameInfo { get; private set; }

        [JsonProperty("channels")]
        public int ChannelCount { get; private set; }

        [JsonProperty("viewers")]
        public int ViewerCount { get; private set; }

        public override bool Equals(object obj)
        {
            // Delegates to Game.Equals, so entries with different channel or viewer counts are
            // equal when their game ids match.
            return obj is GameEntry other && other.GameInfo.Equals(GameInfo);
        }

        public override int GetHashCode()
        {
            return GameInfo.GetHashCode();
        }
    }
}
