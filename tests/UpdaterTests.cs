/*
 * Runs the updater against the update endpoint of the shared StandIn server and checks its exit
 * code or its effect on disk. The served data or the update URL is changed for each case and
 * restored in finally. CheckForUpdate covers the cases that only report a result. The
 * newer-version case starts the updater executable directly on a throwaway application folder and
 * inspects the files it leaves behind.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Clitch.Settings;
using Clitch.Updater;
using Xunit;

namespace Clitch.Tests
{
    [Collection("Twitch stand-in")]
    public class UpdaterTests
    {
        private readonly StandIn Server;

        public UpdaterTests(StandIn server)
        {
            Server = server;
        }

        /// <summary>
        /// Starts a temporary copy of the updater, checks that its path is recorded in settings
        /// while it exists, then deletes it and checks that the path is cleared. exitCode.Value
        /// throws if Exited has not fired by the time Start returns.
        /// </summary>
        private static UpdaterExitCode CheckForUpdate()
        {
            UpdaterExecutable updater = Updater.Updater.GetTempExecutable();
            UpdaterExitCode? exitCode = null;
            updater.Exited += (sender, e) => exitCode = e.ExitCode;
            updater.Start(false, false, true);
            Assert.True(File.Exists(ValidatedSettings.UpdaterExecutablePath.Value));
            Updater.Updater.DeleteTempExecutable();
            Assert.Equal("", ValidatedSettings.UpdaterExecutablePath.Value);
            return exitCode.Value;
        }

        [Fact]
        public void SameVersion_IsUpToDate()
        {
            // The served version is set to the running executable's own assembly version, so the
            // server offers nothing newer.
            Server.EditData(data => data["update"]["version"] = AssemblyName.GetAssemblyName(System.Windows.Forms.Application.ExecutablePath).Version.ToString());
            try
            {
                Assert.Equal(UpdaterExitCode.VersionUpToDate, CheckForUpdate());
            }
            finally
            {
                Server.RestoreData();
            }
        }

        [Fact]
        public void ServerThatDoesNotAnswer_IsUnavailable()
        {
            var settings = Properties.Settings.Default;
            string updateUrl = settings.UpdateUrl;
            // The update URL points at loopback on a port taken from StandIn.FreePort. The
            // original URL is restored in finally.
            settings["UpdateUrl"] = $"http://127.0.0.1:{StandIn.FreePort()}/update/";
            try
            {
                Assert.Equal(UpdaterExitCode.UpdateServerUnavailable, CheckForUpdate());
            }
            finally
            {
                settings["UpdateUrl"] = updateUrl;
            }
        }

        [Fact]
        public void NewerVersion_IsInstalledOnceClitchHasEnded()
        {
            // Both folders have GUID names under the temp path, so runs never collide, and both
            // are deleted in finally.
            string application = Path.Combine(Path.GetTempPath(), $"clitch-app-{Guid.NewGuid():N}");
            string package = Path.Combine(Path.GetTempPath(), $"clitch-package-{Guid.NewGuid():N}");
            Directory.CreateDirectory(Path.Combine(package, "Streamlink"));
            File.WriteAllText(Path.Combine(package, "Streamlink", "New.txt"), "new");
            Directory.CreateDirectory(application);
            File.Copy(Path.Combine(StandIn.TestFolder, "Clitch.exe"), Path.Combine(application, "Clitch.exe"));
            // Version 9.0 with a package path makes the server offer an update whose files come
            // from the package folder built above.
            Server.EditData(data => data["update"] = new Newtonsoft.Json.Linq.JObject { ["version"] = "9.0", ["package"] = package });
            // A short-lived process is started and awaited, so the id handed to the updater
            // belongs to a process that has already ended.
            Process clitch = Process.Start(new ProcessStartInfo("python3", "-c pass") { UseShellExecute = false });
            clitch.WaitForExit();
            try
            {
                // Arguments in order: update URL, path of the application to update, process id,
                // and two False flags.
                Process updater = Process.Start(new ProcessStartInfo(Path.Combine(StandIn.TestFolder, "Clitch.Updater.exe"),
                    $"\"{Server.BaseUrl}update/\" \"{Path.Combine(application, "Clitch.exe")}\" {clitch.Id} False False")
                    { UseShellExecute = false, RedirectStandardOutput = true });
                // Standard output is read to the end before WaitForExit. Waiting first could block
                // both processes once the output pipe fills.
                string output = updater.StandardOutput.ReadToEnd();
                updater.WaitForExit();

                Assert.Equal(Updater.Program.UPDATE_STARTING_MESSAGE, output.Trim());
                Assert.Equal((int)UpdaterExitCode.OK, updater.ExitCode);
                // The file from the package now sits in the application folder, which shows the
                // package was copied over it.
                Assert.Equal("new", File.ReadAllText(Path.Combine(application, "Streamlink", "New.txt")));
            }
            finally
            {
                Server.RestoreData();
                Directory.Delete(application, true);
                Directory.Delete(package, true);
            }
        }
    }
}
