/*
 * Lists all streams page by page through StreamApi.GetAll, keeping only the Streams list of the
 * result.
 */
using System.Collections.Generic;

using Clitch.Twitch;

namespace Clitch.Providers
{
    public class UnfilteredStreamProvider : Provider<Stream>
    {
        public override List<Stream> GetItems(uint limit, uint offset)
        {
            return StreamApi.GetAll(limit, offset).Streams;
        }

        public override string GetTitle()
        {
            return "All Streams";
        }

        public override bool Equals(object obj)
        {
            return (obj is UnfilteredStreamProvider);
        }

        public override int GetHashCode()
        {
            // Every instance hashes alike, which matches Equals treating any two instances as
            // equal.
            return new { }.GetHashCode();
        }
    }
}
