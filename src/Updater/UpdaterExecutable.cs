using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Clitch.Updater
{
    /// <summary>
    /// The updater program in its temporary file. Its events come on the thread that started it
    /// when that thread runs a message loop.
    /// </summary>
    public class UpdaterExecutable
    {
        private readonly string FileName;

        public event EventHandler<UpdaterExitedEventArgs> Exited;
        /// <summary>
        /// The updater is about to replace Clitch's files: Clitch must end now.
        /// </summary>
        public event EventHandler<UpdateStartingEventArgs> UpdateStarting;

        public UpdaterExecutable(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// Runs the updater against the update server of the settings.
        /// </summary>
        /// <param name="askUser">The updater asks the user before it installs a newer version.</param>
        /// <param name="restartApplication">The updater starts Clitch again after the update.</param>
        /// <param name="waitForExit">Returns only once the updater has ended.</param>
        public void Start(bool askUser, bool restartApplication, bool waitForExit)
        {
            // While this thread waits, it can't take the events.
            SynchronizationContext context = waitForExit ? null : SynchronizationContext.Current;
            string arguments = $"\"{Properties.Settings.Default.UpdateUrl}\" \"{Application.ExecutablePath}\" {Process.GetCurrentProcess().Id} {askUser} {restartApplication}";
            var process = new Process
            {
                StartInfo = new ProcessStartInfo(FileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true },
                EnableRaisingEvents = !waitForExit,
            };
            process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data == Program.UPDATE_STARTING_MESSAGE)
                    Utils.Utils.PostOrRun(context, () => UpdateStarting?.Invoke(this, new UpdateStartingEventArgs()));
            };
            process.Exited += (sender, e) => Utils.Utils.PostOrRun(context, () => Exited?.Invoke(this, new UpdaterExitedEventArgs(GetExitCode(process))));

            process.Start();
            process.BeginOutputReadLine();
            if (waitForExit)
            {
                process.WaitForExit();
                Exited?.Invoke(this, new UpdaterExitedEventArgs(GetExitCode(process)));
            }
        }

        /// <summary>
        /// Unix keeps only the low byte of an exit code, so -1 comes back as 255.
        /// </summary>
        private static UpdaterExitCode GetExitCode(Process process)
        {
            return (UpdaterExitCode)(sbyte)process.ExitCode;
        }
    }
}
