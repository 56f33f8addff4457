/*
 * Hands the list a provider's GetItems returned to UpdateFinished handlers as the same list
 * object.
 */
using System;
using System.Collections.Generic;

namespace Clitch.Providers
{
    public class ProviderUpdateFinishedEventArgs<T> : EventArgs
    {
        public List<T> Items { get; private set; }

        public ProviderUpdateFinishedEventArgs(List<T> items)
        {
            this.Items = items;
        }
    }
}
