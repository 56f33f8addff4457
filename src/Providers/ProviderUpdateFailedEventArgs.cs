/*
 * Carries the exception thrown by a provider's GetItems to UpdateFailed handlers.
 */
using System;

namespace Clitch.Providers
{
    public class ProviderUpdateFailedEventArgs : EventArgs
    {
        public Exception Reason { get; private set; }

        public ProviderUpdateFailedEventArgs(Exception reason)
        {
            this.Reason = reason;
        }
    }
}
