/*
 * Passes limit and offset unchanged to StreamApi.GetAll and returns its Streams, under a fixed
 * title.
 */
using System.Collections.Generic;
using Clitch.Twitch;

namespace Clitch.Providers
{
	public class StreamProvider : IStreamProvider
	{
		public ICollection<Stream> GetStreams(uint limit, uint offset)
		{
			return StreamApi.GetAll(limit, offset).Streams;
		}

		public string GetTitle()
		{
			return "All streams";
		}
	}
}
