using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Clitch.Forms;
using Clitch.Streamlink;
using Clitch.Twitch;
using Xunit;

namespace Clitch.Tests
{
    [Collection("Twitch stand-in")]
    public class StreamlinkTests
    {
        private readonly StreamlinkExecutable Executable = new StreamlinkExecutable(Path.Combine(StandIn.TestFolder, "Streamlink", "Python", "python.exe"));

        public StreamlinkTests(StandIn server)
        {
        }

        private static Twitch.Stream GetStream(string channelName)
        {
            return StreamApi.GetForSearchQuery(channelName, 1, 0).Streams.Single();
        }

        [Fact]
        public void Qualities_AreThoseOfTheLiveStream()
        {
            Assert.Equal(new[] { "audio", "mobile", "low", "worst", "best" }, Executable.GetQualityOptions("nightowl"));
            Assert.Equal(new Version(0, 14, 2), Executable.GetVersion());
        }

        [Fact]
        public void OfflineChannel_HasNoQualities()
        {
            var error = Assert.Throws<StreamOfflineException>(() => Executable.GetQualityOptions("quietlake"));
            Assert.Contains("No playable streams", error.Message);
        }

        [Fact]
        public void Host_ServesTheStreamAtItsMediaUri()
        {
            StreamlinkHttpHost host = Executable.CreateHttpHost(GetStream("kingpawn"), "low");
            var started = new ManualResetEventSlim();
            var exited = new ManualResetEventSlim();
            host.StreamingStarted += (sender, e) => started.Set();
            host.Exited += (sender, e) => exited.Set();

            host.Start();
            Assert.True(started.Wait(10000));
            var request = WebRequest.Create(host.MediaUri);
            byte[] header = new byte[12];
            using (WebResponse response = request.GetResponse())
                response.GetResponseStream().Read(header, 0, header.Length);
            host.Stop();

            Assert.Equal("127.0.0.1", host.MediaUri.Host);
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(header, 0, 4));
            Assert.Equal("AVI ", System.Text.Encoding.ASCII.GetString(header, 8, 4));
            Assert.True(exited.Wait(5000));
        }

        [Fact]
        public void Host_ThatEndsBeforeStreaming_OnlyExits()
        {
            StreamlinkHttpHost host = Executable.CreateHttpHost(GetStream("nightowl"), "source");
            bool started = false;
            var exited = new ManualResetEventSlim();
            host.StreamingStarted += (sender, e) => started = true;
            host.Exited += (sender, e) => exited.Set();

            host.Start();

            Assert.True(exited.Wait(10000));
            Assert.False(started);
            Assert.Null(host.MediaUri);
        }

        [Fact]
        public void LogWindow_ShowsEachHostsOutput()
        {
            StreamlinkLogForm log = StreamlinkLogForm.GetInstance();
            StreamlinkHttpHost host = Executable.CreateHttpHost(GetStream("speedyfox"), "audio");
            bool started = false;
            host.StreamingStarted += (sender, e) => started = true;
            log.AddHttpHost(host, "SpeedyFox");
            var tabs = (TabControl)log.Controls[0];
            TabPage page = tabs.TabPages.Cast<TabPage>().Last();

            host.Start();
            Assert.True(StandIn.WaitFor(() => started && page.Controls[0].Text.Contains("Starting server")));
            host.Stop();
            string output = page.Controls[0].Text;
            log.RemoveHttpHost(host);

            Assert.Equal("SpeedyFox", page.Text);
            Assert.Contains("Found matching plugin twitch for URL twitch.tv/speedyfox", output);
            Assert.DoesNotContain(page, tabs.TabPages.Cast<TabPage>());
        }
    }
}
