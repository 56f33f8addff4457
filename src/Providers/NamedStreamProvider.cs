using System.Collections.Generic;

using Clitch.Twitch;

namespace Clitch.Providers
{
    /// <summary>
    /// Streams for a fixed set of channel ids. Without an Equals override, two instances are equal
    /// only when they are the same object.
    /// </summary>
    public class NamedStreamProvider : Provider<Stream>
    {
        public ICollection<string> ChannelIds { get; private set; }

        /// <summary>
        /// The collection is stored as given, so later changes to it affect the next fetch.
        /// </summary>
        public NamedStreamProvider(ICollection<string> channelIds)
        {
            this.ChannelIds = channelIds;
        }

        public override List<Stream> GetItems(uint limit, uint offset)
        {
            return StreamApi.GetForChannelIds(this.ChannelIds, limit, offset).Streams;
        }

        public override string GetTitle()
        {
            return "Specific Streams";
        }
    }
}
