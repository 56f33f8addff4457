/*
 * Lists streams matching a text query through StreamApi's search, titled with the query in quotes.
 */
using System.Collections.Generic;

using Clitch.Twitch;

namespace Clitch.Providers
{
    public class SearchStreamProvider : Provider<Stream>
    {
        public string Query { get; private set; }

        public SearchStreamProvider(string query)
        {
            this.Query = query;
        }

        public override List<Stream> GetItems(uint limit, uint offset)
        {
            return StreamApi.GetForSearchQuery(this.Query, limit, offset).Streams;
        }

        public override string GetTitle()
        {
            // For the query abc the title is Search: "abc".
            return string.Format("Search: \"{0}\"", this.Query);
        }

        public override bool Equals(object obj)
        {
            SearchStreamProvider otherProvider = obj as SearchStreamProvider;
            // Queries are compared ordinally, so queries differing only in case make different
            // providers; the hash built from Query matches this.
            return (otherProvider != null && otherProvider.Query == this.Query);
        }

        public override int GetHashCode()
        {
            return new { this.Query }.GetHashCode();
        }
    }
}
