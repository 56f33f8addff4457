/*
 * Event data that carries the Emote a user clicked in an emote panel.
 */
using Clitch.Twitch;
using System;

namespace Clitch.Controls;

public class EmoteClickedEventArgs : EventArgs
{
    public Emote Emote { get; private set; }

    public EmoteClickedEventArgs(Emote emote)
    {
        Emote = emote;
    }
}
