/*
 * Carries no data; Program exits when UpdateStarting is raised.
 */
using System;

namespace Clitch.Updater
{
    public class UpdateStartingEventArgs : EventArgs
    {
    }
}
