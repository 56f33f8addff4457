using System;
using System.Collections.Generic;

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
            // Local time of parsing, not a time sent by the server.
            Timestamp = DateTime.Now;
            MessageType = messageType;
            UserName = userName;
            Message = message;
            Tags = tags;
        }
    }

    /// <summary>
    /// Values are single bits so they can be combined with | when choosing which kinds to read.
    /// </summary>
    [Flags]
    public enum ChatMessageType
    {
        PrivMsg = 1,
        Notice = 2,
        HostTarget = 4,
        ClearChat = 8,
        UserState = 16,
        /// <summary>
        /// Every kind above, for selecting all of them at once.
        /// </summary>
        All = PrivMsg | Notice | HostTarget | ClearChat | UserState
    }
}
