/*
 * An emote with an id and a code. Its picture address is built from the id, and the picture is
 * downloaded lazily, at most once. GetForEmoteSets reads every emote of the given sets from the
 * API.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Clitch.Twitch
{
    public class Emote : IComparable
    {
        private Image CachedImage;
        /// <summary>
        /// A separate flag is needed because null is a valid cached result (a failed read), so
        /// failures are not retried.
        /// </summary>
        private bool ImageRead;

        public int Id { get; private set; }
        public string Code { get; private set; }

        public Emote(int id, string code)
        {
            Id = id;
            Code = code;
        }

        public Uri ImageUrl
        {
            // For Id 25, the path below the configured static-content address is
            // emoticons/v1/25/1.0.
            get { return new Uri(new Uri(Properties.Settings.Default.TwitchStaticContentUrl), $"emoticons/v1/{Id}/1.0"); }
        }

        /// <summary>
        /// Read once, on first use; null when it can't be read.
        /// </summary>
        public Image Image
        {
            get
            {
                if (!ImageRead)
                {
                    try
                    {
                        CachedImage = TwitchApi.GetImage(ImageUrl);
                    }
                    catch (WebException)
                    {
                        CachedImage = null;
                    }
                    ImageRead = true;
                }
                return CachedImage;
            }
        }

        /// <summary>
        /// The emotes of the comma-separated emote set ids, e.g. "0,33".
        /// </summary>
        public static List<Emote> GetForEmoteSets(string emoteSetIds)
        {
            var emotes = new List<Emote>();
            // The whole id list is escaped, so "0,33" is sent as "0%2C33".
            foreach (JProperty emoteSet in TwitchApi.Get<JObject>("chat/emoticon_images?emotesets=" + Uri.EscapeDataString(emoteSetIds))["emoticon_sets"])
            {
                foreach (JToken emote in emoteSet.Value)
                {
                    emotes.Add(new Emote((int)emote["id"], (string)emote["code"]));
                }
            }
            return emotes;
        }

        public int CompareTo(object obj)
        {
            // Ordinal comparison sorts by character code, ignoring case.
            return string.Compare(Code, (obj as Emote)?.Code, StringComparison.OrdinalIgnoreCase);
        }
    }
}
