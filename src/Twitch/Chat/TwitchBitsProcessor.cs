using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Clitch.Twitch.Chat
{
    /// <summary>
    /// In a message that carries bits (its "bits" tag), turns each cheer such as "cheer100" into the
    /// cheer's gem and amount in the colour of its tier. It runs on the HTML that
    /// TwitchEmoteProcessor made, so the text is already encoded.
    /// </summary>
    public class TwitchBitsProcessor : IChatMessageProcessor
    {
        private static readonly Regex CHEER_REGEX = new Regex("(?<=^|\\s)cheer([1-9][0-9]{0,8})(?=\\s|$)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Tiers by the smallest amount they take, largest first, with their gem and colour.
        /// </summary>
        private static readonly (int MinimumAmount, string Gem, string Color)[] TIERS =
        {
            (10000, "red", "#F43021"),
            (5000, "blue", "#0099FE"),
            (1000, "green", "#1DB2A5"),
            (100, "purple", "#9C3EE8"),
            (1, "gray", "#979797"),
        };

        public string ProcessMessage(string message, Dictionary<string, string> tags)
        {
            string bits;
            int bitsCount;
            if (!tags.TryGetValue("bits", out bits) || !int.TryParse(bits, out bitsCount) || bitsCount <= 0)
            {
                return message;
            }

            return CHEER_REGEX.Replace(message, match =>
            {
                int amount = int.Parse(match.Groups[1].Value);
                var tier = Array.Find(TIERS, t => amount >= t.MinimumAmount);
                var gemUrl = new Uri(new Uri(Properties.Settings.Default.TwitchStaticContentUrl), $"bits/dark/animated/{tier.Gem}/1");
                return $"<img class=\"emote\" src=\"{gemUrl.AbsoluteUri}\" alt=\"cheer\" /><span style=\"color: {tier.Color}; font-weight: bold;\">{amount}</span>";
            });
        }
    }
}
