/*
 * Carries the channel and its stream to status-change handlers. Both values are set once, in the
 * constructor.
 */
using System;

namespace Clitch.Twitch
{
    public class ChannelStatusChangedEventArgs : EventArgs
    {
        public Channel ChannelInfo { get; private set; }
        public Stream StreamInfo { get; private set; }

        public ChannelStatusChangedEventArgs(Channel channelInfo, Stream streamInfo)
        {
            ChannelInfo = channelInfo;
            StreamInfo = streamInfo;
        }
    }
}
