using System.Collections.Generic;
using System.Net;

namespace Clitch.Twitch.Chat
{
    /// <summary>
    /// Turns a chat message into HTML: ranges listed in the "emotes" tag become img elements, and
    /// all other text is HTML-encoded.
    /// </summary>
    public class TwitchEmoteProcessor : IChatMessageProcessor
    {
        public string ProcessMessage(string message, Dictionary<string, string> tags)
        {
            //get the emote tag and return the html encoded message if no emotes exist
            string emoteTag = null;
            // A missing key leaves emoteTag null, which is handled the same as an empty tag.
            tags.TryGetValue("emotes", out emoteTag);
            if(string.IsNullOrEmpty(emoteTag))
            {
                return WebUtility.HtmlEncode(message);
            }

            //parse the emote tag, insert img tags for the emotes into the message and return it
            string processedMessage = string.Empty;
            int messageStart = 0;
            // Emotes come sorted by start index, so each text slice runs from the end of the
            // previous emote to the start of this one. Example: "hi Kappa" with range 3-7 emits
            // encoded "hi ", then the img, and messageStart becomes 8.
            foreach(MessageEmote emote in this.ParseEmoteTag(message, emoteTag))
            {
                processedMessage +=
                    string.Format
                    (
                        "{0}<img class=\"emote\" src=\"{1}\" alt=\"{2}\" />",
                        WebUtility.HtmlEncode(message.Substring(messageStart, emote.StartIndex - messageStart)),
                        WebUtility.HtmlEncode(emote.Emote.ImageUrl.AbsoluteUri),
                        WebUtility.HtmlEncode(emote.Emote.Code)
                    );
                // Ranges are inclusive, so text resumes one past EndIndex.
                messageStart = emote.EndIndex + 1;
            }
            // Text after the last emote, or the whole message if no range parsed.
            processedMessage += WebUtility.HtmlEncode(message.Substring(messageStart));

            return processedMessage;
        }

        /// <summary>
        /// Tag format is groups split by '/', each "id:start-end,start-end". For example,
        /// "25:0-4,12-16/1902:6-10" yields three emotes. A group with a non-numeric id, or a range
        /// with a non-numeric bound, is skipped.
        /// </summary>
        private List<MessageEmote> ParseEmoteTag(string message, string emoteTag)
        {
            List<MessageEmote> emotes = new List<MessageEmote>();

            //separate the individual tag substrings for each emote type
            string[] seperatedEmoteTag = emoteTag.Split('/');
            foreach(string emoteRanges in seperatedEmoteTag)
            {
                //get the id of the emote these ranges are for
                string[] emoteIdAndRanges = emoteRanges.Split(new char[] { ':' }, 2);
                int emoteId;
                if(!int.TryParse(emoteIdAndRanges[0], out emoteId))
                {
                    continue;
                }

                //separate each range, get its start and end
                string[] seperatedRanges = emoteIdAndRanges[1].Split(',');
                foreach(string emoteRange in seperatedRanges)
                {
                    string[] rangeValues = emoteRange.Split(new char[] { '-' }, 2);
                    int rangeStart, rangeEnd;
                    if(!int.TryParse(rangeValues[0], out rangeStart)
                    || !int.TryParse(rangeValues[1], out rangeEnd))
                    {
                        continue;
                    }

                    // The tag counts code points, so a surrogate pair before or in the range
                    // moves the string positions on by one char each.
                    rangeStart = ToCharIndex(message, rangeStart);
                    rangeEnd = ToCharIndex(message, rangeEnd + 1) - 1;

                    //create a new emote instance and add it to the list
                    Emote emote = new Emote(emoteId, message.Substring(rangeStart, rangeEnd - rangeStart + 1));
                    emotes.Add(new MessageEmote(emote, rangeStart, rangeEnd));
                }
            }

            //sort the emotes list and return it
            emotes.Sort();
            return emotes;
        }

        private static int ToCharIndex(string message, int codePointIndex)
        {
            int charIndex = 0;
            for(int i = 0; i < codePointIndex; i++)
            {
                charIndex += char.IsSurrogatePair(message, charIndex) ? 2 : 1;
            }
            return charIndex;
        }

        private class MessageEmote : System.IComparable
        {
            public Emote Emote { get; private set; }
            public int StartIndex { get; private set; }
            public int EndIndex { get; private set; }

            public MessageEmote(Emote emote, int startIndex, int endIndex)
            {
                this.Emote      = emote;
                this.StartIndex = startIndex;
                this.EndIndex   = endIndex;
            }

            public int CompareTo(object obj)
            {
                MessageEmote otherEmote = obj as MessageEmote;
                if(otherEmote == null)
                {
                    throw new System.ArgumentException("Object is not a MessageEmote");
                }

                // Both indices were already accepted by Substring, so they are non-negative and
                // the difference cannot overflow.
                return this.StartIndex - otherEmote.StartIndex;
            }
        }
    }
}
