/*
 * Supplies a display title and pages of streams chosen by limit and offset.
 */
using System.Collections.Generic;
using Clitch.Twitch;

namespace Clitch.Providers
{
	public interface IStreamProvider
	{
		string GetTitle();
		ICollection<Stream> GetStreams(uint limit, uint offset);
	}
}
