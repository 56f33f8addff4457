/*
 * Drives the Twitch clients, providers, panels and main window against the StandIn server that
 * this xUnit collection shares. Tests that change served data do so through EditData and always
 * undo it with RestoreData in a finally block. Static state such as settings, tracker events and
 * the thread's synchronization context is likewise reset in finally. Waits on UI updates use
 * StandIn.WaitFor, so they poll until the condition holds instead of sleeping a fixed time.
 * FindControls searches a control tree to reach panels without going through the form's own
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Clitch.Controls;
using Clitch.Forms;
using Clitch.Providers;
using Clitch.Settings;
using Clitch.Twitch;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Clitch.Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, and UpdaterTests shares this
    /// collection, so edits to the served data cannot overlap.
    /// </summary>
    [Collection("Twitch stand-in")]
    public class TwitchTests
    {
        private readonly StandIn Server;

        public TwitchTests(StandIn server)
        {
            Server = server;
        }

        /// <summary>
        /// Walks the tree depth first and yields a match before its own descendants. A matching
        /// control does not stop the search, so matches nested inside matches are also returned.
        /// </summary>
        private static IEnumerable<T> FindControls<T>(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                    yield return found;
                foreach (T grandChild in FindControls<T>(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void MainWindow_OpensWithTheGameList()
        {
            // A Windows Forms context is installed before the form is created, so code that
            // captures the current context on this thread gets one. The finally block clears it
            // again.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            MainForm main = MainForm.GetInstance();
            try
            {
                // Five tiles means the all-games tile plus the four games counted by the "4 games"
                // detail checked in GameList_StartsWithTheAllGamesTile.
                Assert.True(StandIn.WaitFor(() => FindControls<GamePanel>(main).Count() == 5));

                Assert.Equal(new[] { "ALL THE GAMES", "Farm Builder", "Chess Tactics", "Retro Platformers", "Space Trader" }, FindControls<GamePanel>(main).Select(game => game.Title));
                Assert.Single(FindControls<StreamTabControl>(main));
                Assert.NotNull(main.Icon);

                main.Show();
                main.Close();
                Assert.False(main.Visible);
                // Application.Exit sets Cancel when a form refuses to close. False means the
                // closed window did not hold the application open.
                var exit = new System.ComponentModel.CancelEventArgs();
                Application.Exit(exit);
                Assert.False(exit.Cancel);
            }
            finally
            {
                main.Dispose();
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        [Fact]
        public void GameList_StartsWithTheAllGamesTile()
        {
            GamePanel allGames = GamePanel.GetForAllGames();
            // The served order is Farm Builder, Chess Tactics, Retro Platformers, Space Trader.
            // GetItems(2, 1) returns the second and third of these, as the assertion below shows.
            List<GameEntry> games = new UnfilteredGameProvider().GetItems(2, 1);

            Assert.Equal(new[] { "ALL THE GAMES", "5 channels", "4 games" }, new[] { allGames.Title, allGames.Detail1, allGames.Detail2 });
            Assert.IsType<UnfilteredStreamProvider>(allGames.StreamProvider);
            Assert.Equal(new[] { "Chess Tactics", "Retro Platformers" }, games.Select(game => game.GameInfo.Name));
            Assert.Equal(new Size(52, 72), games[0].GameInfo.PreviewImage.Small.Size);
        }

        [Fact]
        public void GameTile_OpensOneTabOfItsStreams()
        {
            GameEntry chess = new UnfilteredGameProvider().GetItems(10, 0).Single(game => game.GameInfo.Name == "Chess Tactics");
            GamePanel tile = GamePanel.GetForGame(chess);
            // The second provider is built from a separately fetched entry. The equality and hash
            // checks therefore show that providers for the same game compare equal even as
            // distinct objects.
            var again = new GameStreamProvider(new UnfilteredGameProvider().GetItems(10, 0).Single(game => game.GameInfo.Name == "Chess Tactics"));

            List<Stream> streams = tile.StreamProvider.GetItems(10, 0);

            Assert.Equal(new[] { "kingpawn", "nightowl" }, streams.Select(stream => stream.ChannelInfo.Name));
            Assert.Equal("2 channels", tile.Detail1);
            Assert.Equal(tile.StreamProvider, again);
            Assert.Equal(tile.StreamProvider.GetHashCode(), again.GetHashCode());
        }

        [Fact]
        public void ListReloads_DisposeTheTilesTheyReplace()
        {
            var form = new Form();
            var games = new GameProviderPanel(new UnfilteredGameProvider());
            var streams = new StreamProviderPanel(new SearchStreamProvider("platform"));
            form.Controls.Add(games);
            form.Controls.Add(streams);
            // The form is shown so the panels get handles before their lists load.
            form.Show();
            try
            {
                games.LoadGames();
                streams.LoadStreams();

                // The same checks run on both panels, each named with the control that holds its
                // tiles and the call that refreshes its provider.
                var lists = new (UserControl Panel, string List, Action Refresh)[]
                {
                    (games, "GameContainer", () => games.Provider.UpdateItems()),
                    (streams, "StreamContainer", () => streams.Provider.UpdateItems()),
                };
                foreach (var (panel, listName, refresh) in lists)
                {
                    Control list = panel.Controls.Find(listName, true).Single();
                    Assert.True(StandIn.WaitFor(() => list.Controls.Count > 0));
                    // A reference to the first tile is kept so the test can see that a refresh
                    // disposes it instead of leaving it orphaned.
                    Control tile = list.Controls[0];
                    refresh();
                    Assert.True(StandIn.WaitFor(() => tile.IsDisposed && list.Controls.Count > 0));

                    tile = list.Controls[0];
                    ((Button)panel.Controls.Find("ReloadButton", true).Single()).PerformClick();
                    Assert.True(StandIn.WaitFor(() => tile.IsDisposed && list.Controls.Count > 0));
                }
            }
            finally
            {
                // Both providers stop updating before the form is disposed, so no refresh outlives
                // the test.
                games.Provider.StopUpdating();
                streams.Provider.StopUpdating();
                form.Dispose();
            }
        }

        [Fact]
        public void Search_FindsStreamsByTitleNameOrGame()
        {
            var streams = new SearchStreamProvider("platform").GetItems(10, 0);

            Assert.Equal(new[] { "pixelbard", "speedyfox" }, streams.Select(stream => stream.ChannelInfo.Name));
            Assert.Equal(1920, streams[0].VideoWidth);
        }

        [Fact]
        public void FollowedStreams_AreTheLiveFollowedChannels_AndChangesAreTold()
        {
            var changes = new List<string>();
            FollowedStreamTracker.ChannelStatusChangedEventHandler started = (s, e) => changes.Add("started " + e.ChannelInfo.Name);
            FollowedStreamTracker.ChannelStatusChangedEventHandler gameChanged = (s, e) => changes.Add("game " + e.StreamInfo.Game);
            FollowedStreamTracker.ChannelStatusChangedEventHandler ended = (s, e) => changes.Add("ended " + e.ChannelInfo.Name);
            FollowedStreamTracker.StreamStarted += started;
            FollowedStreamTracker.GameChanged += gameChanged;
            FollowedStreamTracker.StreamEnded += ended;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                FollowedStreamTracker.UpdateChannels(User.GetForName("viewerone").Id);
                Track();

                // Four followed channels but only three live streams on the next line: the
                // followed set also includes a channel that is offline.
                Assert.Equal(new[] { "CozyCrafter", "KingPawn", "QuietLake", "SpeedyFox" }, FollowedStreamTracker.GetChannels().OrderBy(c => c).Select(c => c.DisplayName));
                Assert.Equal(new[] { "cozycrafter", "kingpawn", "speedyfox" }, new FollowedStreamProvider().GetItems(10, 0).Select(stream => stream.ChannelInfo.Name));
                // The first tracking pass gives no events, so it only records the baseline that
                // later passes compare against.
                Assert.Empty(changes);

                // Three edits, each meant to raise one event: an offline channel gets a copy of
                // another live stream, a live stream changes game, and a live stream is removed.
                Server.EditData(data =>
                {
                    StandIn.User(data, "quietlake")["stream"] = StandIn.User(data, "nightowl")["stream"].DeepClone();
                    StandIn.User(data, "kingpawn")["stream"]["game"] = "Space Trader";
                    StandIn.User(data, "cozycrafter")["stream"] = null;
                });
                Track();

                // Sorted because the order in which the three events fire is not checked.
                Assert.Equal(new[] { "ended cozycrafter", "game Space Trader", "started quietlake" }, changes.OrderBy(change => change));
                Assert.Equal(new[] { "speedyfox" }, FollowedStreamTracker.GetStreams(1, 1).Select(stream => stream.ChannelInfo.Name));
            }
            finally
            {
                Server.RestoreData();
                FollowedStreamTracker.StreamStarted -= started;
                FollowedStreamTracker.GameChanged -= gameChanged;
                FollowedStreamTracker.StreamEnded -= ended;
            }
        }

        /// <summary>
        /// Runs one tracking pass and blocks until TrackingFinished fires, failing after ten
        /// seconds. The handler is removed afterwards so later passes do not set this gate.
        /// </summary>
        private static void Track()
        {
            var finished = new ManualResetEventSlim();
            EventHandler onFinished = (sender, e) => finished.Set();
            FollowedStreamTracker.TrackingFinished += onFinished;
            FollowedStreamTracker.StartTracking(3600, true);
            Assert.True(finished.Wait(10000));
            FollowedStreamTracker.TrackingFinished -= onFinished;
        }

        [Fact]
        public void User_IsFoundByNameAndId()
        {
            // Looks the user up by name and then by the id that lookup returned, so both lookups
            // must agree.
            User user = User.GetForId(User.GetForName("KingPawn").Id);

            Assert.Equal("Daily chess puzzles and blitz.", user.Bio);
            // CreatedAt is converted to UTC first, so the check does not depend on the machine's
            // time zone.
            Assert.Equal(new DateTime(2014, 3, 2, 18, 20, 0, DateTimeKind.Utc), user.CreatedAt.ToUniversalTime());
            // An unknown name surfaces as a WebException rather than a null result.
            Assert.Throws<WebException>(() => User.GetForName("nobody_here"));
        }

        [Fact]
        public void ChannelBadges_AreKeyedAsTheChatNamesThem()
        {
            Stream stream = Stream.GetForName("kingpawn");
            // Badge keys join the badge set and version with a slash, for example subscriber/12.
            Dictionary<string, ChatBadge> badges = stream.ChannelInfo.GetBadges();

            Assert.Equal("1-Year KingPawn Subscriber", badges["subscriber/12"].Title);
            Assert.Equal("KingPawn Subscriber", badges["subscriber/0"].Title);
            Assert.Equal("Moderator", badges["moderator/1"].Title);
            Assert.EndsWith("-18x18.png", badges["moderator/1"].SmallUrl.AbsoluteUri);
            // A channel with no live stream gives null here.
            Assert.Null(Stream.GetForName("quietlake"));
        }

        [Fact]
        public void EmoteSets_GiveTheirEmotesWithPictures()
        {
            List<Emote> emotes = Emote.GetForEmoteSets("0,33");
            // Sorted so the checks below do not depend on the order the server returns.
            emotes.Sort();

            Assert.Equal(new[] { ":)", "Kappa", "Keepo", "Kreygasm", "PogChamp" }, emotes.Select(emote => emote.Code));
            Assert.Equal(new Size(28, 28), emotes[1].Image.Size);
        }

        [Fact]
        public void Settings_RefuseInvalidNamesAndPrefixTokens()
        {
            try
            {
                ValidatedSettings.TwitchUserName.Value = "viewerone";
                // An invalid name clears the setting to an empty string. It does not keep the last
                // valid value.
                ValidatedSettings.TwitchUserName.Value = "bad name!";
                // A token given without the oauth: prefix is stored with the prefix added.
                ValidatedSettings.TwitchOAuthToken.Value = "abc123";

                Assert.Equal("", ValidatedSettings.TwitchUserName.Value);
                Assert.Equal("oauth:abc123", ValidatedSettings.TwitchOAuthToken.Value);
            }
            finally
            {
                // Both settings are reset so other tests start from empty values.
                ValidatedSettings.TwitchUserName.Value = "";
                ValidatedSettings.TwitchOAuthToken.Value = "";
            }
        }
    }
}
