/*
 * Kinds of chat message as bit flags, so they can be combined; All sets all six bits.
 */
using System;

namespace Clitch.Twitch.Chat
{
    [Flags]
    public enum ChatMessageType
    {
        PrivMsg = 1,
        Notice = 2,
        HostTarget = 4,
        ClearChat = 8,
        UserState = 16,
        UserNotice = 32,

        All = PrivMsg | Notice | HostTarget | ClearChat | UserState | UserNotice,
    }
}
