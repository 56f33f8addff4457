/*
 * Event data carrying the stream provider of the game panel a user clicked.
 */
using Clitch.Providers;
using Clitch.Twitch;
using System;

namespace Clitch.Controls;

public class GameClickedEventArgs : EventArgs
{
    public Provider<Stream> StreamProvider;

    public GameClickedEventArgs(Provider<Stream> streamProvider)
    {
        StreamProvider = streamProvider;
    }
}
