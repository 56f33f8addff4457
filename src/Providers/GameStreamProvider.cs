/*
 * Lists the live streams of one game, looked up by the name in the wrapped GameEntry, and titles
 * the list with that name.
 */
using System.Collections.Generic;

using Clitch.Twitch;

namespace Clitch.Providers
{
    public class GameStreamProvider : Provider<Stream>
    {
        public GameEntry Entry { get; private set; }

        public GameStreamProvider(GameEntry entry)
        {
            this.Entry = entry;
        }

        public override string GetTitle()
        {
            return string.Format("Game: {0}", this.Entry.GameInfo.Name);
        }

        public override List<Stream> GetItems(uint limit, uint offset)
        {
            // Only the Streams list of the API result reaches callers.
            return StreamApi.GetForGame(this.Entry.GameInfo.Name, limit, offset).Streams;
        }

        public override bool Equals(object obj)
        {
            GameStreamProvider otherProvider = obj as GameStreamProvider;
            // Two providers are equal when their entries are equal, whatever their timers or page
            // bounds.
            return (otherProvider != null && otherProvider.Entry.Equals(this.Entry));
        }

        public override int GetHashCode()
        {
            // An anonymous object holding Entry hashes from Entry's own hash, which keeps the hash
            // consistent with Equals.
            return new { this.Entry }.GetHashCode();
        }
    }
}
