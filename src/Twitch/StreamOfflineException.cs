using System;

namespace Clitch.Twitch
{
    /// <summary>
    /// Thrown when a channel has no stream to watch; the message says why.
    /// </summary>
    public class StreamOfflineException : Exception
    {
        public StreamOfflineException(string message) : base(message)
        {
        }
    }
}
