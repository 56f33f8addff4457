using System;

namespace Clitch.Updater
{
    public class UpdaterExitedEventArgs : EventArgs
    {
        public UpdaterExitCode ExitCode { get; private set; }

        public UpdaterExitedEventArgs(UpdaterExitCode exitCode)
        {
            ExitCode = exitCode;
        }
    }
}
