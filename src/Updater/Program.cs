using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Clitch.Updater
{
    /// <summary>
    /// Updates Clitch from the update server. Arguments: the update server's address, the path of
    /// Clitch's executable, the id of Clitch's process, whether to ask the user before the update,
    /// and whether to start Clitch again after it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed once the new version is downloaded: Clitch must end now, so that its files can
        /// be replaced.
        /// </summary>
        public const string UPDATE_STARTING_MESSAGE = "Update starting";

        /// <summary>
        /// How long Clitch may take to end after being asked to.
        /// </summary>
        private const int APPLICATION_EXIT_TIMEOUT = 30000;

        [STAThread]
        public static int Main(string[] args)
        {
            int processId;
            bool askUser, restartApplication;
            if (args.Length != 5 || !int.TryParse(args[2], out processId) || !bool.TryParse(args[3], out askUser) || !bool.TryParse(args[4], out restartApplication))
            {
                return (int)UpdaterExitCode.InvalidArguments;
            }
            string applicationPath = Path.GetFullPath(args[1]);
            string applicationFolder = Path.GetDirectoryName(applicationPath);

            // The server answers with the newest version on its first line and the address of its
            // package on the second.
            Version newestVersion;
            byte[] package;
            using (var client = new WebClient())
            {
                try
                {
                    string[] answer = client.DownloadString(args[0]).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    newestVersion = new Version(answer[0].Trim());
                    if (newestVersion <= AssemblyName.GetAssemblyName(applicationPath).Version)
                    {
                        return (int)UpdaterExitCode.VersionUpToDate;
                    }
                    if (askUser && MessageBox.Show($"Clitch {newestVersion} is available. Clitch will be closed to install it{(restartApplication ? " and then started again" : "")}.", "Clitch Update",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    {
                        return (int)UpdaterExitCode.UserCanceledUpdate;
                    }
                    package = client.DownloadData(new Uri(new Uri(args[0]), answer[1].Trim()));
                }
                catch (Exception ex) when (ex is WebException || ex is IndexOutOfRangeException || ex is FormatException || ex is ArgumentException)
                {
                    return (int)UpdaterExitCode.UpdateServerUnavailable;
                }
            }

            Console.WriteLine(UPDATE_STARTING_MESSAGE);
            Console.Out.Flush();
            // Clitch is no child of this process, so its end is watched for rather than waited on.
            DateTime timeOut = DateTime.Now.AddMilliseconds(APPLICATION_EXIT_TIMEOUT);
            while (IsRunning(processId))
            {
                if (DateTime.Now > timeOut)
                {
                    return (int)UpdaterExitCode.ApplicationStillRunning;
                }
                Thread.Sleep(100);
            }

            string backupFolder = Path.Combine(Path.GetTempPath(), "Clitch.backup." + Guid.NewGuid().ToString("N"));
            CopyFolder(applicationFolder, backupFolder);
            try
            {
                using (var archive = new ZipArchive(new MemoryStream(package)))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string target = Path.GetFullPath(Path.Combine(applicationFolder, entry.FullName));
                        if (!target.StartsWith(applicationFolder + Path.DirectorySeparatorChar))
                        {
                            throw new InvalidDataException($"The package entry {entry.FullName} lies outside of Clitch's folder.");
                        }
                        if (entry.Name.Length == 0)
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        // Deleted first, so that a link is replaced instead of written through.
                        File.Delete(target);
                        entry.ExtractToFile(target);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException)
            {
                CopyFolder(backupFolder, applicationFolder);
                return (int)UpdaterExitCode.BackupRestored;
            }
            finally
            {
                Directory.Delete(backupFolder, true);
            }

            if (restartApplication)
            {
                Process.Start(new ProcessStartInfo(applicationPath) { UseShellExecute = false, WorkingDirectory = applicationFolder });
            }
            return (int)UpdaterExitCode.OK;
        }

        private static bool IsRunning(int processId)
        {
            try
            {
                Process.GetProcessById(processId).Dispose();
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static void CopyFolder(string source, string target)
        {
            foreach (string folder in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(folder.Replace(source, target));
            }
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                File.Delete(file.Replace(source, target));
                File.Copy(file, file.Replace(source, target));
            }
        }
    }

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
