/*
 * Lists all games page by page through GameApi.GetAll; without an Equals override, instances are
 * equal only by reference.
 */
using System.Collections.Generic;

using Clitch.Twitch;

namespace Clitch.Providers
{
    public class UnfilteredGameProvider : Provider<GameEntry>
    {
        public override List<GameEntry> GetItems(uint limit, uint offset)
        {
            return GameApi.GetAll(limit, offset).GameEntries;
        }

        public override string GetTitle()
        {
            return "Games";
        }
    }
}
