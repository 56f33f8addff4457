/*
 * Turns an emote tag value into the emote occurrences in a message, each holding the matched text
 * and its inclusive start and end positions, sorted by start.
 */
using System;
using System.Collections.Generic;

namespace Clitch.Twitch
{
    public class ChatMessageEmote : IComparable
    {
        public Emote Emote { get; private set; }
        public int StartIndex { get; private set; }
        public int EndIndex { get; private set; }

        public ChatMessageEmote(Emote emote, int startIndex, int endIndex)
        {
            Emote = emote;
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public static List<ChatMessageEmote> ExtractListFromMessage(string message, string emoteInfo)
        {
            List<ChatMessageEmote> emotes = new List<ChatMessageEmote>();
            if (string.IsNullOrEmpty(emoteInfo)) {
                return emotes;
            }


            // Groups are separated by '/' and take the form 'id:start-end,start-end'. For the
            // message 'Kappa Keepo Kappa' and the info '1:0-4,12-16/2:6-10', this gives three
            // entries, which are ordered 0, 6, 12 after sorting.
            foreach (string emoteData in emoteInfo.Split('/')) {
                string[] emoteDataArray = emoteData.Split(new char[] { ':' }, 2);
                int emoteId;
                if (emoteDataArray.Length > 1 && int.TryParse(emoteDataArray[0], out emoteId)) {
                    foreach (string instanceData in emoteDataArray[1].Split(',')) {
                        string[] instanceArray = instanceData.Split(new char[] { '-' }, 2);
                        int startIndex, endIndex;
                        // An instance is dropped without error if it is malformed, negative, ends
                        // before it starts or runs past the message, or if the message is null.
                        // The Substring length adds 1 because the end index is inclusive.
                        if (instanceArray.Length > 1 && int.TryParse(instanceArray[0], out startIndex) && int.TryParse(instanceArray[1], out endIndex)
                            && message != null && startIndex >= 0 && endIndex >= startIndex && endIndex < message.Length) {
                            Emote emote = new Emote(emoteId, message.Substring(startIndex, endIndex - startIndex + 1));
                            emotes.Add(new ChatMessageEmote(emote, startIndex, endIndex));
                        }
                    }
                }
            }

            emotes.Sort();
            return emotes;
        }

        public int CompareTo(object obj)
        {
            ChatMessageEmote other = obj as ChatMessageEmote;
            if (other == null ) {
                throw new ArgumentException("Object is not a ChatMessageEmote");
            }

            // Orders by StartIndex ascending, and equal starts compare as 0.
            return this.StartIndex - other.StartIndex;
        }
    }
}
