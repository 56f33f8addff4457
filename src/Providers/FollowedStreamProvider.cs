/*
 * Lists followed streams by passing the page limit and offset straight to FollowedStreamTracker.
 */
using System.Collections.Generic;

using Clitch.Twitch;

namespace Clitch.Providers
{
    public class FollowedStreamProvider : Provider<Stream>
    {
        public override List<Stream> GetItems(uint limit, uint offset)
        {
            return FollowedStreamTracker.GetStreams(limit, offset);
        }

        public override string GetTitle()
        {
            return "Followed Streams";
        }

        public override bool Equals(object obj)
        {
            return (obj is FollowedStreamProvider);
        }

        public override int GetHashCode()
        {
            // An empty anonymous object hashes alike for every instance, which matches Equals
            // treating any two instances as equal.
            return new { }.GetHashCode();
        }
    }
}
