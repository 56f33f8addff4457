/*
 * Carries one parsed chat line to MessageReceived subscribers: its command type, sender and text
 * (either may be null when absent) and tag map, with the time the arguments were created.
 */
using System;
using System.Collections.Generic;
using Clitch.Twitch.Chat;

namespace Clitch.Twitch
{
    public class ChatMessageReceivedEventArgs : EventArgs
    {
        public ChatMessageType MessageType { get; private set; }
        public string UserName { get; private set; }
        public string Message { get; private set; }
        public DateTime Timestamp { get; private set; }
        public Dictionary<string, string> Tags { get; private set; }

        public ChatMessageReceivedEventArgs(ChatMessageType messageType, string userName, string message, Dictionary<string, string> tags)
        {
            // This is local time taken on the client's read thread when the line was parsed, not a
            // time sent by the server.
            Timestamp = DateTime.Now;
            MessageType = messageType;
            UserName = userName;
            Message = message;
            Tags = tags;
        }
    }
}
