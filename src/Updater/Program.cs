namespace Clitch.Updater
{
    /// <summary>
    /// Exit codes for when the program has finished running.
    /// </summary>
    public enum UpdaterExitCode
    {
        /// <summary>
        /// Returned when the user has canceled the update, for example by pressing cancel
        /// while being asked to restart Clitch.
        /// </summary>
        UserCanceledUpdate = -2,

        /// <summary>
        /// Returned when Clitch is already up-to-date.
        /// </summary>
        VersionUpToDate = -1,

        /// <summary>
        /// Returned when Clitch was successfully updated.
        /// </summary>
        OK = 0,
        /// <summary>
        /// Returned when Clitch was started with invalid arguments.
        /// </summary>
        InvalidArguments = 1,

        /// <summary>
        /// Returned when Clitch is still running even after asking it to close.
        /// </summary>
        ApplicationStillRunning = 2,

        /// <summary>
        /// Returned when Clitch's backup was restored because an error occured.
        /// </summary>
        BackupRestored = 3,

        /// <summary>
        /// Returned when an update was attempted but the server could not be reached.
        /// </summary>
        UpdateServerUnavailable = 4,
    };
}
