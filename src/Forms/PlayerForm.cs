/*
 * Plays one channel's stream from a local streamlink HTTP host in an embedded VLC control and
 * wraps it in a window with an optional chat side panel. Once the first Playing event fires, a
 * background thread restores the saved volume and mute state and opens the chat if it was left
 * visible. It then waits for VLC's own child window and hooks that window's mouse messages so
 * clicks can toggle the overlay or open a context menu. The title and stats overlay is refreshed
 * by a NamedStreamProvider, but only while the overlay is shown. Two chat clients share one
 * handler: one reads the room, and the other sends messages and reads notices for logged-in users.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Clitch.Controls;
using Clitch.Providers;
using Clitch.Streamlink;
using Clitch.Utils;
using Clitch.Twitch;
using Clitch.Twitch.Chat;
using Vlc.DotNet.Core;
using Vlc.DotNet.Forms;

namespace Clitch.Forms
{
    public partial class PlayerForm : Form
    {
        /// <summary>
        /// Created here but configured in the constructor, where it must get its library directory
        /// before EndInit. Dispose sets it to null, and the setup thread in Player_Playing checks
        /// that to tell a closed window from a real failure.
        /// </summary>
        private VlcControl Player = new VlcControl();

        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;

        /// <summary>
        /// Window title the child-window search matches when looking for VLC's video output window
        /// inside this form.
        /// </summary>
        private const string PLAYER_WINDOW_TITLE = "VLC (Direct3D output)";

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Cached result of GetPlayerWindowHandle; stays zero until exactly one matching window has
        /// been found.
        /// </summary>
        private IntPtr PlayerWindowHandle = IntPtr.Zero;

        /// <summary>
        /// Replaced with a new panel on every SetUpChat call; the message handler writes into
        /// whichever panel is current.
        /// </summary>
        private ChatPanel Chat;

        /// <summary>
        /// Both clients use the same server and port. This one reads the room; the write client is
        /// only connected for logged-in users.
        /// </summary>
        private ChatClient ChatReadClient = new ChatClient(Properties.Settings.Default.TwitchChatServer, 6667);
        private ChatClient ChatWriteClient = new ChatClient(Properties.Settings.Default.TwitchChatServer, 6667);

        private WindowsHook PlayerMouseHook;

        private StreamlinkHttpHost HttpHost;
        private NamedStreamProvider Provider;

        public PlayerForm(StreamlinkHttpHost httpHost)
        {
            HttpHost = httpHost;
            // The provider tracks only this channel's id, so an update that finds it live returns
            // exactly one item.
            Provider = new NamedStreamProvider(new string[] { HttpHost.StreamInfo.ChannelInfo.Id });
            Provider.SetUpUpdates(1, 0);
            Provider.UpdateFinished += Provider_UpdateFinished;

            // Must run before any designer control is touched below.
            InitializeComponent();

            this.Text = string.Format("{0} - {1}", httpHost.StreamInfo.ChannelInfo.DisplayName, Application.ProductName);
            // Chat starts hidden; it is opened later from Player_Playing if the saved setting asks
            // for it.
            FormSplitter.Panel2Collapsed = true;

            Player.Dock = DockStyle.Fill;
            Player.VlcLibDirectory = new System.IO.DirectoryInfo(Utils.Vlc.LIB_DIRECTORY);
            Player.Playing += Player_Playing;
            Player.EndInit();
            FormSplitter.Panel1.Controls.Add(Player);

            // Playback starts right away; the rest of the setup waits for the first Playing event.
            Player.Play(httpHost.MediaUri);

            StreamTitleLabel.ForeColor = ViewerCountLabel.ForeColor = ViewCountLabel.ForeColor = FollowerCountLabel.ForeColor = TwitchColors.MediumText;

            UpdateInfoLabels(httpHost.StreamInfo);

            VolumeSlider.GotFocus += VolumeSlider_GotFocus;

            ChatReadClient.MessageReceived += ChatClient_MessageReceived;
            ChatWriteClient.MessageReceived += ChatClient_MessageReceived;
        }

        /// <summary>
        /// The mouse hook is removed and the player stopped before the host and chat clients are
        /// shut down. Player is nulled last, which the exception filter in Player_Playing relies
        /// on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (PlayerMouseHook != null)
                {
                    PlayerMouseHook.Unhook();
                }

                Player.Stop();

                Provider.StopUpdating();
                HttpHost.Stop();

                ChatReadClient.Disconnect();
                ChatWriteClient.Disconnect();

                StreamlinkLogForm.GetInstance().RemoveHttpHost(HttpHost);

                FormSplitter.Panel1.Controls.Remove(Player);
                Player.Dispose();
                Player = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// True only when both the title bar and the control bar are shown, which the setter always
        /// changes together.
        /// </summary>
        public bool PlayerOverlayVisible
        {
            get
            {
                return ControlSplitter.Visible && TitleOverlaySplitter.Visible;
            }
            set
            {
                if (PlayerOverlayVisible == value)
                {
                    return;
                }

                ControlSplitter.Visible = TitleOverlaySplitter.Visible = value;

                // Showing the overlay reloads the stats at once, then repeats every ReloadInterval
                // times 60 (5 gives 300); a setting of 0 means only the one reload. Hiding stops
                // the updates, so stats are fetched only while visible.
                if (value)
                {
                    Provider.UpdateItems(true);
                    uint interval = Settings.ValidatedSettings.ReloadInterval.Value;
                    if (interval > 0)
                    {
                        Provider.StartUpdating(interval * 60);
                    }
                }
                else
                {
                    Provider.StopUpdating();
                }
            }
        }

        public bool Fullscreen
        {
            get
            {
                // Fullscreen is identified by the missing border alone, so a borderless form
                // always counts as fullscreen.
                return this.FormBorderStyle == FormBorderStyle.None;
            }
            set
            {
                if (Fullscreen == value)
                {
                    return;
                }

                if (value)
                {
                    // Going back to Normal first means the switch to Maximized happens after the
                    // border is gone, so even a form that is already maximized gets resized to a
                    // borderless full window.
                    this.WindowState = FormWindowState.Normal;
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.WindowState = FormWindowState.Maximized;
                    this.Activate();

                    // The icon shows the action a click will take, so fullscreen shows the disable
                    // image.
                    FullscreenIcon.Image = Properties.Resources.DisableFullscreen;
                }
                else
                {
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.WindowState = FormWindowState.Normal;

                    FullscreenIcon.Image = Properties.Resources.EnableFullscreen;
                }
            }
        }

        /// <summary>
        /// Derived from the collapsed state of the splitter's right panel. The setter also saves
        /// the choice, which Player_Playing reads on the next start.
        /// </summary>
        public bool ChatVisible
        {
            get
            {
                return !FormSplitter.Panel2Collapsed;
            }
            set
            {
                if (ChatVisible == value)
                {
                    return;
                }

                if (value)
                {
                    ChatIcon.Image = Properties.Resources.DisableChat;
                }
                else
                {
                    ChatIcon.Image = Properties.Resources.EnableChat;
                }

                FormSplitter.Panel2Collapsed = !value;
                Settings.ValidatedSettings.ChatVisible.Value = value;
            }
        }

        private bool PlayerMute
        {
            get
            {
                return Player.Audio.IsMute;
            }
            set
            {
                // VLC only offers a toggle, so the current state is read first and the toggle is
                // skipped when it already matches.
                bool mute = PlayerMute;
                if (mute == value)
                {
                    return;
                }

                Player.Audio.ToggleMute();
                // The icon shows the next action: after muting, the unmute image is shown.
                if (!mute)
                {
                    MuteIcon.Image = Properties.Resources.Unmute;
                }
                else
                {
                    MuteIcon.Image = Properties.Resources.Mute;
                }

                // save mute state in settings
                Settings.ValidatedSettings.PlayerVolume.Value *= -1;
            }
        }

        /// <summary>
        /// Paused means not playing, so a stream that has stopped or not yet started also counts as
        /// paused.
        /// </summary>
        private bool PlayerPaused
        {
            get
            {
                return !Player.IsPlaying;
            }
            set
            {
                bool paused = PlayerPaused;
                if (paused == value)
                {
                    return;
                }

                // Pause toggles the player, so the guard above keeps it from being resumed by
                // mistake.
                Player.Pause();
                if (paused)
                {
                    PauseIcon.Image = Properties.Resources.Pause;
                }
                else
                {
                    PauseIcon.Image = Properties.Resources.Play;
                }
            }
        }

        private void UpdateInfoLabels(Stream stream)
        {
            StreamTitleLabel.Text = stream.ChannelInfo.Status;
            // The n0 format adds group separators and no decimals, for example 12345 becomes
            // "12,345" with an English culture.
            ViewerCountLabel.Text = string.Format("{0:n0}", stream.ViewerCount);
            ViewCountLabel.Text = string.Format("{0:n0}", stream.ChannelInfo.ViewCount);
            FollowerCountLabel.Text = string.Format("{0:n0}", stream.ChannelInfo.FollowerCount);
        }

        private void SetUpChat()
        {
            // The chat icon stays disabled until Chat_SetupCompleted runs, which stops a second
            // setup from starting meanwhile.
            ChatIcon.Enabled = false;
            // Removes any earlier chat panel before the new one is added.
            FormSplitter.Panel2.Controls.Clear();

            Chat = new ChatPanel(HttpHost.StreamInfo.ChannelInfo, Settings.ValidatedSettings.TwitchUserName.Value, ChatStyle.Dark);
            Chat.Dock = DockStyle.Fill;
            FormSplitter.Panel2.Controls.Add(Chat);

            // Handlers are attached before SetUp so that completion is not missed.
            Chat.SetupCompleted += Chat_SetupCompleted;
            Chat.InputEntered += Chat_InputEntered;

            Chat.SetUp();
        }

        /// <summary>
        /// Caches the handle only when exactly one matching child window exists. With none or
        /// several it returns IntPtr.Zero and searches again next time; the setup thread polls it
        /// this way.
        /// </summary>
        public IntPtr GetPlayerWindowHandle()
        {
            if (PlayerWindowHandle != IntPtr.Zero)
            {
                return PlayerWindowHandle;
            }

            HashSet<IntPtr> playerWindowHandles = Utils.Utils.FindChildWindows(this.Handle, PLAYER_WINDOW_TITLE);
            if (playerWindowHandles.Count == 1)
            {
                foreach (IntPtr handle in playerWindowHandles)
                {
                    PlayerWindowHandle = handle;
                    return handle;
                }
            }

            return IntPtr.Zero;
        }

        // Left-clicks in the player window toggle the visibility of the on-screen controls,
        // right-clicks open a context menu with the player commands.
        private void PlayerMouseHookCallback(IntPtr wParam, IntPtr lParam)
        {
            int mouseMessage = wParam.ToInt32();
            if (mouseMessage == WM_LBUTTONDOWN)
            {
                // left mouse button click
                this.BeginInvoke(new Action(() =>
                {
                    PlayerOverlayVisible = !PlayerOverlayVisible;
                }));
            }
            else if (mouseMessage == WM_RBUTTONDOWN)
            {
                // right mouse button click
                MouseHookStruct clickInfo = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));

                // The menu is made on this form's thread, which owns it; the hook runs on another.
                this.BeginInvoke(new Action(() =>
                {
                    ContextMenuStrip contextMenu = new ContextMenuStrip();
                    // Menu entries are chosen from the current state, so each one offers the
                    // opposite of what is active now.
                    if (PlayerPaused)
                    {
                        contextMenu.Items.Add("Play", null, delegate (object sender, EventArgs e) { PlayerPaused = false; });
                    }
                    else
                    {
                        contextMenu.Items.Add("Pause", null, delegate (object sender, EventArgs e) { PlayerPaused = true; });
                    }
                    if (PlayerMute)
                    {
                        contextMenu.Items.Add("Unmute", null, delegate (object sender, EventArgs e) { PlayerMute = false; });
                    }
                    else
                    {
                        contextMenu.Items.Add("Mute", null, delegate (object sender, EventArgs e) { PlayerMute = true; });
                    }
                    contextMenu.Items.Add("Toggle chat", null, ChatIcon_Click);
                    contextMenu.Items.Add("Toggle fullscreen", null, FullscreenIcon_Click);
                    // The reload entry is offered only while the overlay is shown, since the stats
                    // are not visible otherwise.
                    if (PlayerOverlayVisible)
                    {
                        contextMenu.Items.Add("Reload stream title and stats", null, delegate (object sender, EventArgs e) { Provider.UpdateItems(true); });
                    }

                    contextMenu.Show(new Point(clickInfo.pt.x, clickInfo.pt.y));
                }));
            }
        }

        private void Player_Playing(object sender, VlcMediaPlayerPlayingEventArgs e)
        {
            // Runs on a separate thread, so every UI or player change inside it goes through
            // InvokeIfRequired.
            ThreadStart setUpPlayer = () =>
            {
                // The saved volume carries the mute state in its sign: -80 means muted at 80, and
                // 80 means unmuted at 80.
                int volume = Settings.ValidatedSettings.PlayerVolume.Value;
                bool hasVideo = false;

                // It can take a while until the value is overwritten by the player
                while (Player.Audio.Volume < 0)
                {
                    Thread.Sleep(10);
                }

                Action volumeAction = () =>
                {
                    // Assigning VolumeSlider.Value raises ValueChanged, which writes the positive
                    // volume back to the setting. It runs before the mute below, so that it does
                    // not unmute.
                    Player.Audio.Volume = VolumeSlider.Value = Math.Abs(volume);

                    // A muted start is restored here from the negative setting, which is saved
                    // again, and the icon is switched to match.
                    if (volume < 0 && !Player.Audio.IsMute)
                    {
                        // VLC always starts playing unmuted, so we need to toggle it.
                        Player.Audio.ToggleMute();
                        MuteIcon.Image = Properties.Resources.Unmute;
                        Settings.ValidatedSettings.PlayerVolume.Value = volume;
                    }

                    if (Settings.ValidatedSettings.ChatVisible.Value)
                    {
                        SetUpChat();
                    }

                    // hasVideo is set inside this action and read after the call below; a stream
                    // without video tracks shows the overlay at once, and no mouse hook is set up
                    // for it.
                    hasVideo = Player.Video.Tracks.Count > 0;
                    if (!hasVideo)
                    {
                        PlayerOverlayVisible = true;
                    }
                };
                Utils.Utils.InvokeIfRequired(this, volumeAction);

                if (hasVideo)
                {
                    // This is supposed to find the currently running player window handle.
                    // The problem is that it can take some time (a few tenths of a second)
                    // after the "Playing" event from VlcMediaPlayer is fired until the
                    // player renders the window, so we need to wait for it.
                    // We will wait a maximum of 10 seconds though.

                    uint playerThreadId = 0;
                    // The loop asks for the handle every 500 ms until a thread id is found or 10
                    // seconds pass, which is about 20 attempts.
                    DateTime timeOut = DateTime.Now.AddSeconds(10);

                    while (playerThreadId == 0 && DateTime.Now <= timeOut)
                    {
                        Action threadIdAction = () =>
                        {
                            IntPtr hWnd = GetPlayerWindowHandle();
                            if (hWnd != IntPtr.Zero)
                            {
                                uint processId; // don't care about this, but it's required for the parameter
                                // The hook is bound to the thread that owns VLC's window, so only
                                // mouse messages for that window reach PlayerMouseHookCallback.
                                playerThreadId = GetWindowThreadProcessId(hWnd, out processId);
                            }
                        };
                        Utils.Utils.InvokeIfRequired(this, threadIdAction);

                        Thread.Sleep(500);
                    }

                    Action hookAction = () =>
                    {
                        // Still 0 after the timeout means the window was never found, so there is
                        // no hook and the form closes with an error.
                        if (playerThreadId == 0)
                        {
                            MessageBox.Show("An error occured while configuring the video player. Please try to open the player window again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Close();
                        }
                        else
                        {
                            PlayerMouseHook = new WindowsHook(HookType.WH_MOUSE, PlayerMouseHookCallback, IntPtr.Zero, playerThreadId);
                        }
                    };
                    Utils.Utils.InvokeIfRequired(this, hookAction);
                }
            };

            // The window may be closed before the setup is done. Dispose sets Player to null before
            // the form is torn down, so a failure after that ends the setup without an error.
            Thread playerStartedThread = new Thread(() =>
            {
                try
                {
                    setUpPlayer();
                }
                catch (Exception) when (Player == null)
                {
                }
            });
            playerStartedThread.Start();

            // Unsubscribes after the first event so the setup runs once, and later Playing events,
            // such as resuming from pause, do not start it again.
            Player.Playing -= Player_Playing;
        }

        private void PauseIcon_Click(object sender, EventArgs e)
        {
            PlayerPaused = !PlayerPaused;
        }

        private void MuteIcon_Click(object sender, EventArgs e)
        {
            PlayerMute = !PlayerMute;
        }

        private void VolumeSlider_ValueChanged(object sender, EventArgs e)
        {
            // Moving the slider while muted unmutes first. The mute setter flips the saved sign
            // (-80 to 80), then the line below overwrites it with the slider value, say 60.
            if (PlayerMute)
            {
                PlayerMute = false; // unmute if volume is adjusted
            }

            // The slider value also becomes the saved volume, which is always positive here.
            Player.Audio.Volume = Settings.ValidatedSettings.PlayerVolume.Value = VolumeSlider.Value;
        }

        private void FullscreenIcon_Click(object sender, EventArgs e)
        {
            Fullscreen = !Fullscreen;
        }

        private void ChatIcon_Click(object sender, EventArgs e)
        {
            // Hiding disconnects both clients and drops the panel at once. Showing only starts
            // SetUpChat, and ChatVisible becomes true in Chat_SetupCompleted after a successful
            // connect.
            if (ChatVisible)
            {
                ChatReadClient.Disconnect();
                ChatWriteClient.Disconnect();
                FormSplitter.Panel2.Controls.Clear();

                ChatVisible = false;
            }
            else
            {
                SetUpChat();
            }
        }

        private void ChatClient_MessageReceived(object sender, ChatMessageReceivedEventArgs e)
        {
            // Every message from either client goes to the current panel, including the notices
            // the write client reads.
            Chat.AddMessage(e.MessageType, e.UserName, e.Message, e.Tags);

            if (e.MessageType == ChatMessageType.HostTarget)
            {
                // get the name of the channel that we were hosted by, it's always the first word in Message
                string hostedChannel = e.Message.Split(' ')[0];

                // a HOSTTARGET notification is also sent when hosting stops (empty channel or "-")
                if (String.IsNullOrEmpty(hostedChannel) || hostedChannel == "-")
                {
                    return;
                }

                // get the details of the channel that has started hosting us
                BackgroundTask<Stream> task = new BackgroundTask<Stream>(() =>
                {
                    Stream stream;

                    try
                    {
                        stream = Stream.GetForId(Twitch.User.GetForName(hostedChannel).Id);
                    }
                    catch
                    {
                        return null;
                    }

                    // The question is skipped if the form is already closing, but a found stream
                    // is still returned.
                    if (!IsDisposed && !Disposing)
                    {
                        string msg = string.Format("{0} is now hosting the channel \"{1}\". Do you want to be redirected to the details of this stream in the main window?",
                                                  HttpHost.StreamInfo.ChannelInfo.DisplayName, stream.ChannelInfo.DisplayName);
                        Action msgboxAction = () =>
                        {
                            if (MessageBox.Show(msg, "Host started", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                // Answering No clears the result, so nothing is shown in the main
                                // window.
                                stream = null;
                            }
                        };
                        Utils.Utils.InvokeIfRequired(this, msgboxAction);
                    }

                    return stream;
                });
                // The details are loaded on the main form's thread, since that form owns the
                // controls.
                task.Finished += (object obj, BackgroundTaskFinishedEventArgs<Stream> args) =>
                {
                    if (args.Result != null)
                    {
                        // show the details of the channel that has just started to host us in the main window
                        MainForm mainForm = MainForm.GetInstance();
                        Action showStreamDetails = () =>
                        {
                            mainForm.LoadStreamDetails(args.Result);
                            Utils.Utils.ShowOrFocusForm(mainForm);
                        };
                        Utils.Utils.InvokeIfRequired(mainForm, showStreamDetails);
                    }
                };
                task.Start();
            }
        }

        private void Chat_SetupCompleted(object sender, EventArgs e)
        {
            ChatIcon.Enabled = true;

            ChatCredentials credentials = ChatCredentials.Validate(Settings.ValidatedSettings.TwitchUserName.Value, Settings.ValidatedSettings.TwitchOAuthToken.Value);
            bool loggedIn = !credentials.IsGuest;

            try
            {
                // A logged-in user reads UserState in the read client and Notice in the write
                // client, which is connected first. A guest has only the read client, which then
                // reads Notice too.
                if (loggedIn)
                {
                    ChatReadClient.ReadMessageTypes = ChatMessageType.PrivMsg | ChatMessageType.HostTarget
                        | ChatMessageType.ClearChat | ChatMessageType.UserState | ChatMessageType.UserNotice;

                    ChatWriteClient.ReadMessageTypes = ChatMessageType.Notice;
                    ChatWriteClient.Connect(credentials, HttpHost.StreamInfo.ChannelInfo.Name);
                }
                else
                {
                    ChatReadClient.ReadMessageTypes = ChatMessageType.PrivMsg | ChatMessageType.Notice | ChatMessageType.HostTarget
                        | ChatMessageType.ClearChat | ChatMessageType.UserNotice;
                }

                ChatReadClient.Connect(credentials, HttpHost.StreamInfo.ChannelInfo.Name);
                // Guests get a read-only panel, since no write client is connected for them.
                Chat.ReadOnly = !loggedIn;
            }
            catch (Exception ex)
            {
                // On failure the panel is cleared, a connected write client is disconnected and
                // ChatVisible stays false. The chat icon was already re-enabled, so the user can
                // try again.
                MessageBox.Show(string.Format("Could not connect to the chat room for this channel:\n{0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ChatWriteClient.Disconnect();
                FormSplitter.Panel2.Controls.Clear();
                return;
            }

            // Set only after a successful connect, which also shows the disable chat icon and
            // saves the choice.
            ChatVisible = true;

            if (loggedIn)
            {
                Chat.AddSystemMessage(string.Format("Welcome to the chat room, {0}!", credentials.UserName));
            }
            else
            {
                Chat.AddSystemMessage("Welcome to the chat room (anonymous read-only access)!");
            }
        }

        private void Chat_InputEntered(object sender, InputEnteredEventArgs e)
        {
            // Input can only come from a logged-in user, because the panel is read-only for guests
            // and only then is the write client connected.
            ChatWriteClient.SendMessage(e.Input);
        }

        private void PlayerForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Designer KeyPreview is on, so these keys reach the form even while a child control
            // has focus. Escape only leaves fullscreen and never enters it.
            if (e.KeyCode == Keys.F11)
            {
                Fullscreen = !Fullscreen;
            }
            else if (e.KeyCode == Keys.Escape && Fullscreen)
            {
                Fullscreen = false;
            }
            else if (e.Control && e.KeyCode == Keys.M)
            {
                PlayerMute = !PlayerMute;
            }
            else if (e.KeyCode == Keys.MediaPlayPause)
            {
                PlayerPaused = !PlayerPaused;
            }
        }

        private void Provider_UpdateFinished(object sender, ProviderUpdateFinishedEventArgs<Stream> e)
        {
            // Exactly one item means the channel is live, and all four labels are refreshed.
            if (e.Items.Count == 1)
            {
                this.BeginInvoke(new Action(() =>
                {
                    UpdateInfoLabels(e.Items[0]);
                }));
            }
            else
            {
                // Any other count shows the viewer label as offline, and the title and other stats
                // keep their last values.
                this.BeginInvoke(new Action(() =>
                {
                    ViewerCountLabel.Text = "(offline)";
                }));
            }
        }

        /// <summary>
        /// Hides the focus rectangle when the volume slider is focussed.
        /// </summary>
        private void VolumeSlider_GotFocus(object sender, EventArgs e)
        {
            // The wParam is built as 1 << 16 | 1, which is 65537 with 1 in both the high and low
            // 16 bits.
            SendMessage(this.Handle, 0x0128, 1 << 16 | 1, 0);
        }
    }
}
