using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Clitch.Tests
{
    /// <summary>
    /// Runs the Twitch stand-in from stubs/ on free ports over a copy of its data, and points the
    /// program's Twitch and update addresses and the Streamlink stand-in at it.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public static readonly string TestFolder = Path.GetDirectoryName(new Uri(typeof(StandIn).Assembly.CodeBase).LocalPath);

        private readonly Process Server;
        private readonly string OriginalData;

        public string DataPath { get; } = Path.Combine(Path.GetTempPath(), $"clitch-standin-{Guid.NewGuid():N}.json");
        public string BaseUrl { get; }
        public int ChatPort { get; }

        public StandIn()
        {
            string root = TestFolder;
            while (!File.Exists(Path.Combine(root, "stubs", "twitch", "twitch.py")))
                root = Path.GetDirectoryName(root);
            OriginalData = File.ReadAllText(Path.Combine(root, "stubs", "twitch", "data.json"));
            File.WriteAllText(DataPath, OriginalData);

            int httpPort = FreePort();
            ChatPort = FreePort();
            BaseUrl = $"http://127.0.0.1:{httpPort}/";
            Server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(root, "stubs", "twitch", "twitch.py")}\" --data \"{DataPath}\" --http-port {httpPort} --irc-port {ChatPort}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            Server.StandardOutput.ReadLine();

            var settings = Properties.Settings.Default;
            // Mono's settings fail to take a first value that is set before any is read.
            settings.Reload();
            settings["TwitchApiUrl"] = BaseUrl + "kraken/";
            settings["TwitchBadgesUrl"] = BaseUrl + "badges/";
            settings["TwitchStaticContentUrl"] = BaseUrl + "static/";
            settings["UpdateUrl"] = BaseUrl + "update/";
            Environment.SetEnvironmentVariable("TWITCH_STANDIN_URL", BaseUrl);
            // The program looks for Streamlink beside the test host, which is elsewhere.
            typeof(Streamlink.Streamlink).GetField("EXECUTABLE_PATH").SetValue(null, Path.Combine(TestFolder, "Streamlink", "Python", "python.exe"));
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Changes the data, which the stand-in reads again.
        /// </summary>
        public void EditData(Action<JObject> edit)
        {
            JObject data = JObject.Parse(File.ReadAllText(DataPath));
            edit(data);
            File.WriteAllText(DataPath, data.ToString());
        }

        public static JObject User(JObject data, string name)
        {
            foreach (JObject user in data["users"])
                if ((string)user["name"] == name)
                    return user;
            throw new ArgumentException(name);
        }

        public void RestoreData()
        {
            File.WriteAllText(DataPath, OriginalData);
        }

        /// <summary>
        /// Waits for the condition while this thread takes its window messages.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime timeOut = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < timeOut)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        public void Dispose()
        {
            Server.Kill();
            File.Delete(DataPath);
        }
    }

    /// <summary>
    /// Runs alone, after the tests of other collections: its tests start the main window, whose
    /// loads count among all tasks and which stays subscribed to the tasks' events.
    /// </summary>
    [CollectionDefinition("Twitch stand-in", DisableParallelization = true)]
    public class StandInCollection : ICollectionFixture<StandIn>
    {
    }
}
