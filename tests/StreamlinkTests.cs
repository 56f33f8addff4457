using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Clitch.Controls;
using Clitch.Forms;
using Clitch.Settings;
using Clitch.Streamlink;
using Clitch.Twitch;
using Vlc.DotNet.Forms;
using Xunit;

namespace Clitch.Tests
{
    /// <summary>
    /// Joining the collection makes xUnit inject the one shared StandIn and run these tests apart
    /// from other collections.
    /// </summary>
    [Collection("Twitch stand-in")]
    public class StreamlinkTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this lookup runs once per test.
        /// </summary>
        private readonly StreamlinkExecutable Executable = Streamlink.Streamlink.GetExecutable();

        private readonly StandIn Server;

        public StreamlinkTests(StandIn server)
        {
            Server = server;
        }

        /// <summary>
        /// Shows the channel's detail panel in a window, with the stream section that is shown
        /// while it is live.
        /// </summary>
        private static StreamDetailPanel ShowDetails(string channelName, out Control streamSection)
        {
            var panel = new StreamDetailPanel(GetStream(channelName));
            var form = new Form();
            form.Controls.Add(panel);
            form.Show();
            streamSection = panel.Controls["StreamGroupBox"];
            Assert.True(streamSection.Visible);
            return panel;
        }

        private static Twitch.Stream GetStream(string channelName)
        {
            // Single throws unless the search yields exactly one stream, so channelName must match
            // one live channel.
            return StreamApi.GetForSearchQuery(channelName, 1, 0).Streams.Single();
        }

        [Fact]
        public void Qualities_AreThoseOfTheLiveStream()
        {
            // Checks both the quality list, in the order returned, and the version the executable
            // reports.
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
            // MediaUri is read only after StreamingStarted, once the host is serving.
            StreamlinkHttpHost host = Executable.CreateHttpHost(GetStream("kingpawn"), "low");
            var started = new ManualResetEventSlim();
            var exited = new ManualResetEventSlim();
            host.StreamingStarted += (sender, e) => started.Set();
            host.Exited += (sender, e) => exited.Set();

            host.Start();
            Assert.True(started.Wait(10000));
            var request = WebRequest.Create(host.MediaUri);
            // Twelve bytes suffice: "RIFF" at offsets 0–3 and the form type "AVI " at 8–11
            // identify an AVI container, while bytes 4–7 hold a size that is not checked.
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
            // "source" is not among nightowl's qualities in the quality test, so the host ends
            // without streaming.
            StreamlinkHttpHost host = Executable.CreateHttpHost(GetStream("nightowl"), "source");
            bool started = false;
            var exited = new ManualResetEventSlim();
            host.StreamingStarted += (sender, e) => started = true;
            host.Exited += (sender, e) => exited.Set();

            host.Start();

            // A null MediaUri after Exited shows the address is never set when streaming does not
            // start.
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
            // The host's tab is taken as the last page, which assumes AddHttpHost appends it.
            TabPage page = tabs.TabPages.Cast<TabPage>().Last();

            host.Start();
            Assert.True(StandIn.WaitFor(() => started && page.Controls[0].Text.Contains("Starting server")));
            host.Stop();
            // The output is captured before RemoveHttpHost takes the page out of the tab control.
            string output = page.Controls[0].Text;
            log.RemoveHttpHost(host);

            Assert.Equal("SpeedyFox", page.Text);
            Assert.Contains("Found matching plugin twitch for URL twitch.tv/speedyfox", output);
            Assert.DoesNotContain(page, tabs.TabPages.Cast<TabPage>());
        }

        [Fact]
        public void DetailPanel_ThatFindsTheChannelOffline_HidesTheStreamOnItsOwnThread()
        {
            StreamDetailPanel panel = ShowDetails("kingpawn", out Control streamSection);
            Thread hiddenOn = null;
            streamSection.VisibleChanged += (sender, e) => hiddenOn = Thread.CurrentThread;
            try
            {
                Server.EditData(data => StandIn.User(data, "kingpawn")["stream"] = null);
                panel.StartUpdating(1);

                Assert.True(StandIn.WaitFor(() => hiddenOn != null));
                // VisibleChanged must fire on the test thread, which owns the form.
                Assert.Same(Thread.CurrentThread, hiddenOn);
                Assert.False(streamSection.Visible);
            }
            finally
            {
                // Updating is stopped before the data is restored, so the panel does not keep
                // polling.
                panel.StopUpdating();
                panel.FindForm().Dispose();
                Server.RestoreData();
            }
        }

        [Fact]
        public void DetailPanel_HostThatEndsBeforeStreaming_ShowsTheError_AndTheStreamCanBeOpenedAgain()
        {
            StreamDetailPanel panel = ShowDetails("nightowl", out Control streamSection);
            var openStream = (Button)streamSection.Controls["StreamStartButton"];
            bool errorShown = false;
            // A WinForms timer ticks on this thread's message loop, which WaitFor pumps, so it can
            // find and close the "Stream Error" form and record that it appeared.
            var errorCloser = new System.Windows.Forms.Timer { Interval = 100 };
            errorCloser.Tick += (sender, e) =>
            {
                Form error = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "Stream Error");
                errorShown |= error != null;
                error?.Close();
            };
            errorCloser.Start();
            try
            {
                Server.EditData(data => StandIn.User(data, "nightowl")["stream"] = null);
                openStream.PerformClick();

                // Checked right after the click: the button stays disabled until the failed host
                // has been handled, then is enabled again.
                Assert.False(openStream.Enabled);
                Assert.True(StandIn.WaitFor(() => errorShown && !streamSection.Visible));
                Assert.True(openStream.Enabled);
            }
            finally
            {
                errorCloser.Dispose();
                panel.FindForm().Dispose();
                Server.RestoreData();
            }
        }

        [Fact]
        public void Player_StartsMutedWhenTheSavedVolumeIs()
        {
            int savedVolume = ValidatedSettings.PlayerVolume.Value;
            bool savedChat = ValidatedSettings.ChatVisible.Value;
            // The test expects a negative saved volume to mean muted at its magnitude: -40 shows
            // the slider at 40 and mutes the video, while the saved value stays -40.
            ValidatedSettings.PlayerVolume.Value = -40;
            ValidatedSettings.ChatVisible.Value = false;
            StreamlinkHttpHost host = Executable.CreateHttpHost(GetStream("kingpawn"), "low");
            var started = new ManualResetEventSlim();
            host.StreamingStarted += (sender, e) => started.Set();
            host.Start();
            // The player is built only once the host has started streaming.
            Assert.True(started.Wait(10000));
            var player = new PlayerForm(host);
            player.Show();
            try
            {
                var volume = (TrackBar)player.Controls.Find("VolumeSlider", true).Single();
                // Find with true searches nested children, so the controls are reached by name
                // wherever they sit in the layout.
                VlcControl video = ((SplitContainer)player.Controls.Find("FormSplitter", true).Single()).Panel1.Controls.OfType<VlcControl>().Single();

                Assert.True(StandIn.WaitFor(() => volume.Value == 40));
                Assert.True(video.Audio.IsMute);
                Assert.Equal(-40, ValidatedSettings.PlayerVolume.Value);
            }
            finally
            {
                // The player is disposed before the saved settings are put back.
                player.Dispose();
                ValidatedSettings.PlayerVolume.Value = savedVolume;
                ValidatedSettings.ChatVisible.Value = savedChat;
            }
        }
    }
}
