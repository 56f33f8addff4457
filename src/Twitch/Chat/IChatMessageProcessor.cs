/*
 * Contract that turns a chat message and its tags into a string.
 */
using System.Collections.Generic;

namespace Clitch.Twitch.Chat
{
    public interface IChatMessageProcessor
    {
        string ProcessMessage(string message, Dictionary<string, string> tags);
    }
}
