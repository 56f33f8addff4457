/*
 * Builds and runs the application's main window: a game list on the left, stream tabs on the
 * right, a status bar of icons with a loading bar, and a tray icon with its own menu. GetInstance
 * creates the single instance on first use. Its constructor subscribes to task, settings and
 * followed-stream tracker events and loads games from an unfiltered provider. Clicking a game, the
 * followed-streams icon or running a search opens a new tab through StreamTabs.AddProvider.
 * Tracker events become tray balloon tips, each gated by its own notification setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Clitch.Utils;
using Clitch.Twitch;
using Microsoft.VisualBasic;
using Clitch.Providers;
using System.Drawing;
using Clitch.Settings;
using Clitch.Controls;
using Action = System.Action;
using EventHandler = System.EventHandler;

namespace Clitch.Forms
{
    /// <summary>
    /// The main form of the application.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// This form implements the singleton pattern and this is the reference to the instance.
        /// Use GetInstance() to get a reference to the instance.
        /// </summary>
        private static MainForm Instance;
        /// <summary>
        /// Balloon tip timeout in milliseconds, the unit NotifyIcon.ShowBalloonTip takes, so 3000
        /// is three seconds.
        /// </summary>
        private const int BALLOON_TIP_DURATION = 3000;

        /// <summary>
        /// The game provider panel in the top left of the main form.
        /// </summary>
        private GameProviderPanel GameProviderPanel;
        /// <summary>
        /// Container that owns the tray icon, which is created with it in InitializeComponent; it
        /// is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ProgressBar LoadingBar;
        private SplitContainer MainSplitter;
        private SplitContainer StatusBarSplitter;
        private FlowLayoutPanel StatusBarPanel;
        private PictureBox SettingsIcon;
        private PictureBox SearchIcon;
        private PictureBox LivestreamerLogIcon;
        private PictureBox FollowedStreamsIcon;
        private NotifyIcon TrayIcon;
        private TableLayoutPanel MainLayout;
        private StreamTabControl StreamTabs;

        /// <summary>
        /// The constructor has default private access, so instances come only from GetInstance.
        /// InitializeComponent must run first because every later step uses its controls, and
        /// LoadGames relies on GameProviderPanel still being null so it skips tearing down an old
        /// panel.
        /// </summary>
        MainForm()
        {
            InitializeComponent();

            // All three task events share one handler, which recomputes loading-bar visibility
            // from the active task count, so it does not matter which event fired.
            BaseTask.TaskStarted += new EventHandler(BaseTask_TaskChanged);
            BaseTask.TaskCanceled += new EventHandler(BaseTask_TaskChanged);
            BaseTask.TaskFinished += new EventHandler(BaseTask_TaskChanged);
            ValidatedSettings.ReloadInterval.ValueChanged += new EventHandler(ReloadInterval_ValueChanged);

            // The caption and the tray tooltip both take the product name, replacing the designer
            // placeholders.
            Text = TrayIcon.Text = Application.ProductName;
            MainSplitter.Panel2.BackColor = TwitchColors.LightBackground;
            StreamTabs.BackColor = MainLayout.BackColor = TwitchColors.DarkText;

            LoadGames(new UnfilteredGameProvider());

            // Subscribed before tracking starts so that the first finished pass reaches the
            // handler, which then unsubscribes itself.
            FollowedStreamTracker.TrackingFinished += new EventHandler(FollowedStreamTracker_TrackingFinished);
            if (!String.IsNullOrEmpty(ValidatedSettings.TwitchUserName.Value))
            {
                try
                {
                    // The user name is resolved to an id through the API, so a bad name or a lost
                    // connection surfaces as the WebException caught below. The interval setting
                    // is multiplied by 60, e.g. 5 gives 300.
                    FollowedStreamTracker.UpdateChannels(User.GetForName(ValidatedSettings.TwitchUserName.Value).Id);
                    FollowedStreamTracker.StartTracking(ValidatedSettings.FollowedStreamTrackInterval.Value * 60);
                }
                catch (System.Net.WebException)
                {
                    MessageBox.Show("Your followed channels could not be loaded from the Twitch API. This may be caused by an invalid username setting or a connection problem. You can try to reload your followed channels in the settings window.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // For Settings, the main window is shown or focused first, then the modal settings
            // dialog opens.
            ContextMenu trayMenu = new ContextMenu();
            trayMenu.MenuItems.Add("Show main window", (object sender, EventArgs e) => Utils.Utils.ShowOrFocusForm(this));
            trayMenu.MenuItems.Add("Settings...", (object sender, EventArgs e) =>
            {
                Utils.Utils.ShowOrFocusForm(this);
                new SettingsForm().ShowDialog();
            });
            trayMenu.MenuItems.Add("Exit", (object sender, EventArgs e) => ExitApplication());
            TrayIcon.ContextMenu = trayMenu;
            // The tray reuses the form's icon, which InitializeComponent loads from resources.
            TrayIcon.Icon = Icon;
        }

        /// <summary>
        /// Semi-Singleton access to the instance of this Form.
        /// </summary>
        /// <returns></returns>
        public static MainForm GetInstance()
        {
            // The form is created on the first call. Its handle is forced even if the form was
            // never shown, so the form has a window handle before any Invoke through it.
            if (Instance == null)
                Instance = new MainForm();
            if (!Instance.IsHandleCreated)
                Instance.CreateHandle();
            return Instance;
        }

        /// <summary>
        /// Ends Clitch at once, without running the normal form-closing path.
        /// </summary>
        public void ExitApplication()
        {
            // Hides and disposes the tray icon before the process ends so it does not linger
            // in the tray. Environment.Exit is used because closing the form by the user is
            // cancelled in MainForm_FormClosing.
            TrayIcon.Visible = false;
            TrayIcon.Dispose();
            Environment.Exit(0);
        }

        /// <summary>
        /// Loads most relevant games into game list.
        /// </summary>
        /// <param name="append">If true, append the relevant games instead of replacing.</param>
        public void LoadGames(bool append = false)
        {
            GameProviderPanel.LoadGames(append);
        }

        /// <summary>
        /// Change the game provider to <paramref name="provider"/>.
        /// </summary>
        /// <param name="provider">Game provider to switch to.</param>
        public void LoadGames(Provider<GameEntry> provider)
        {
            // Null only on the first call from the constructor. An existing panel's provider stops
            // updating before the panel is removed from the layout and disposed.
            if (GameProviderPanel != null)
            {
                GameProviderPanel.Provider.StopUpdating();
                MainLayout.Controls.Remove(GameProviderPanel);
                GameProviderPanel.Dispose();
            }

            GameProviderPanel = new GameProviderPanel(provider);
            // Each new panel gets its own handler; a clicked game opens a stream tab.
            GameProviderPanel.GameClicked += new GameProviderPanel.GameClickedEventHandler(GameProviderPanel_GameClicked);
            // Column 0, row 0 of MainLayout is the fixed 240-pixel column.
            MainLayout.Controls.Add(GameProviderPanel, 0, 0);
            // Replaces the list rather than appending, since the provider is new.
            LoadGames(false);
        }

        /// <summary>
        /// Creates a new Stream Tab containing a stream list with the provided provider.
        /// </summary>
        /// <param name="provider">The provider to generate the list of streams.</param>
        public void LoadStreams(Provider<Stream> provider)
        {
            StreamTabs.AddProvider(provider);
        }

        /// <summary>
        /// Creates a new Stream Tab with a stream frame for the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void LoadStreamDetails(Stream stream)
        {
            StreamTabs.AddStream(stream);
        }

        /// <summary>
        /// Shows a baloon tip in the tray for a few seconds.
        /// </summary>
        /// <param name="text">The message to display.</param>
        private void ShowBalloonTip(string text)
        {
            TrayIcon.ShowBalloonTip(BALLOON_TIP_DURATION, Application.ProductName, text, ToolTipIcon.Info);
        }
        
        private void BaseTask_TaskChanged(object sender, EventArgs e)
        {
            // The bar shows while at least one task is active. The update goes through
            // InvokeIfRequired so the control is changed on the form's thread when needed.
            Action updateLoadingIcon = () => LoadingBar.Visible = (BaseTask.ActiveTaskCount > 0);
            Utils.Utils.InvokeIfRequired(this, updateLoadingIcon);
        }

        private void ReloadInterval_ValueChanged(object sender, EventArgs e)
        {
            // The setting is in minutes, e.g. 2 gives 120 seconds. A value of 0 stops game
            // updating without restarting it, and 0 is still passed on to the stream tabs.
            uint sec = ValidatedSettings.ReloadInterval.Value * 60;
            // Until the panel reports setup completed, its provider is left alone.
            if (GameProviderPanel.SetupCompleted)
            {
                GameProviderPanel.Provider.StopUpdating();
                if (sec > 0)
                    GameProviderPanel.Provider.StartUpdating(sec);
            }
            StreamTabs.UpdateReloadInterval(sec);
        }

        private void GameProviderPanel_GameClicked(object sender, GameClickedEventArgs e)
        {
            StreamTabs.AddProvider(e.StreamProvider);
        }

        private void FollowedStreamsIcon_Click(object sender, EventArgs e)
        {
            StreamTabs.AddProvider(new FollowedStreamProvider());
        }

        private void SearchIcon_Click(object sender, EventArgs e)
        {
            // Interaction.InputBox returns an empty string on Cancel, so cancelling and an empty
            // query both return without opening a tab.
            string searchFor = Interaction.InputBox("Enter a search query to find a stream. The search query may be a (part of a) stream name, stream title or game name.", "Search streams");
            if (String.IsNullOrEmpty(searchFor))
                return;
            StreamTabs.AddProvider(new SearchStreamProvider(searchFor));
        }

        private void SettingsIcon_Click(object sender, EventArgs e)
        {
            new SettingsForm().ShowDialog();
        }

        private void LivestreamerLogIcon_Click(object sender, EventArgs e)
        {
            // The log window comes from its own GetInstance, so repeated clicks show or focus that
            // window.
            Utils.Utils.ShowOrFocusForm(StreamlinkLogForm.GetInstance());
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the user only hides the form to the tray; the tray menu's Exit item is
            // the only way for the user to quit. Windows ending the session closes it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void TrayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks show the window; right clicks open the tray context menu.
            if (e.Button == MouseButtons.Left)
                Utils.Utils.ShowOrFocusForm(this);
        }

        private void FollowedStreamTracker_TrackingFinished(object sender, EventArgs e)
        {
            // The status-change handlers are attached only after the first tracking pass, and this
            // handler detaches itself, so the summary balloon appears once. Removing with a new
            // delegate works because delegate equality compares target and method.
            FollowedStreamTracker.StreamStarted += new FollowedStreamTracker.ChannelStatusChangedEventHandler(FollowedStreamTracker_StreamStarted);
            FollowedStreamTracker.GameChanged += new FollowedStreamTracker.ChannelStatusChangedEventHandler(FollowedStreamTracker_GameChanged);
            FollowedStreamTracker.StreamEnded += new FollowedStreamTracker.ChannelStatusChangedEventHandler(FollowedStreamTracker_StreamEnded);
            FollowedStreamTracker.TrackingFinished -= new EventHandler(FollowedStreamTracker_TrackingFinished);

            int count = FollowedStreamTracker.GetStreams(UInt32.MaxValue).Count;
            if (count > 0 && ValidatedSettings.FollowedStreamOnlineNotifications.Value)
                ShowBalloonTip($"{count} of your followed channels are online right now. Go check them out!");
        }

        private void FollowedStreamTracker_StreamStarted(object sender, ChannelStatusChangedEventArgs e)
        {
            // Each handler reads its setting when the event fires, so a changed setting takes
            // effect without resubscribing.
            if (ValidatedSettings.FollowedStreamOnlineNotifications.Value)
                ShowBalloonTip($"{e.ChannelInfo.DisplayName}'s stream is now online (playing {e.StreamInfo.Game}).");
        }

        private void FollowedStreamTracker_GameChanged(object sender, ChannelStatusChangedEventArgs e)
        {
            if (ValidatedSettings.FollowedStreamGameChangeNotifications.Value)
                ShowBalloonTip($"{e.ChannelInfo.DisplayName} switched to playing {e.StreamInfo.Game}.");
        }

        private void FollowedStreamTracker_StreamEnded(object sender, ChannelStatusChangedEventArgs e)
        {
            if (ValidatedSettings.FollowedStreamOfflineNotifications.Value)
                ShowBalloonTip($"{e.ChannelInfo.DisplayName}'s stream is now offline.");
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tray icon, so disposing the form also disposes it.
            // ExitApplication disposes the tray icon directly instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout is a horizontal MainSplitter. Its top holds MainLayout, with the
        /// 240-pixel game column and the stream tabs filling the rest. Its fixed 16-pixel bottom
        /// holds the status icons and the marquee loading bar, which stays hidden until tasks run.
        /// Layout is suspended while controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.LoadingBar = new System.Windows.Forms.ProgressBar();
            this.MainSplitter = new System.Windows.Forms.SplitContainer();
            this.MainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.StatusBarSplitter = new System.Windows.Forms.SplitContainer();
            this.StatusBarPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.FollowedStreamsIcon = new System.Windows.Forms.PictureBox();
            this.SearchIcon = new System.Windows.Forms.PictureBox();
            this.SettingsIcon = new System.Windows.Forms.PictureBox();
            this.LivestreamerLogIcon = new System.Windows.Forms.PictureBox();
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.StreamTabs = new Clitch.Controls.StreamTabControl();
            this.MainSplitter.Panel1.SuspendLayout();
            this.MainSplitter.Panel2.SuspendLayout();
            this.MainSplitter.SuspendLayout();
            this.MainLayout.SuspendLayout();
            this.StatusBarSplitter.Panel1.SuspendLayout();
            this.StatusBarSplitter.Panel2.SuspendLayout();
            this.StatusBarSplitter.SuspendLayout();
            this.StatusBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FollowedStreamsIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LivestreamerLogIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // LoadingBar
            // 
            this.LoadingBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoadingBar.Location = new System.Drawing.Point(0, 0);
            this.LoadingBar.Name = "LoadingBar";
            this.LoadingBar.Size = new System.Drawing.Size(150, 16);
            this.LoadingBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.LoadingBar.TabIndex = 1;
            this.LoadingBar.Visible = false;
            // 
            // MainSplitter
            // 
            this.MainSplitter.BackColor = System.Drawing.SystemColors.Control;
            this.MainSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.MainSplitter.IsSplitterFixed = true;
            this.MainSplitter.Location = new System.Drawing.Point(0, 0);
            this.MainSplitter.Name = "MainSplitter";
            this.MainSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // MainSplitter.Panel1
            // 
            this.MainSplitter.Panel1.Controls.Add(this.MainLayout);
            // 
            // MainSplitter.Panel2
            // 
            this.MainSplitter.Panel2.Controls.Add(this.StatusBarSplitter);
            this.MainSplitter.Panel2MinSize = 16;
            this.MainSplitter.Size = new System.Drawing.Size(1014, 572);
            this.MainSplitter.SplitterDistance = 555;
            this.MainSplitter.SplitterWidth = 1;
            this.MainSplitter.TabIndex = 1;
            // 
            // MainLayout
            // 
            this.MainLayout.BackColor = System.Drawing.Color.DimGray;
            this.MainLayout.ColumnCount = 2;
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MainLayout.Controls.Add(this.StreamTabs, 1, 0);
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.RowCount = 1;
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainLayout.Size = new System.Drawing.Size(1014, 555);
            this.MainLayout.TabIndex = 0;
            // 
            // StatusBarSplitter
            // 
            this.StatusBarSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusBarSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.StatusBarSplitter.Location = new System.Drawing.Point(0, 0);
            this.StatusBarSplitter.Name = "StatusBarSplitter";
            // 
            // StatusBarSplitter.Panel1
            // 
            this.StatusBarSplitter.Panel1.Controls.Add(this.StatusBarPanel);
            // 
            // StatusBarSplitter.Panel2
            // 
            this.StatusBarSplitter.Panel2.Controls.Add(this.LoadingBar);
            this.StatusBarSplitter.Size = new System.Drawing.Size(1014, 16);
            this.StatusBarSplitter.SplitterDistance = 863;
            this.StatusBarSplitter.SplitterWidth = 1;
            this.StatusBarSplitter.TabIndex = 0;
            // 
            // StatusBarPanel
            // 
            this.StatusBarPanel.Controls.Add(this.FollowedStreamsIcon);
            this.StatusBarPanel.Controls.Add(this.SearchIcon);
            this.StatusBarPanel.Controls.Add(this.SettingsIcon);
            this.StatusBarPanel.Controls.Add(this.LivestreamerLogIcon);
            this.StatusBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusBarPanel.Location = new System.Drawing.Point(0, 0);
            this.StatusBarPanel.Name = "StatusBarPanel";
            this.StatusBarPanel.Size = new System.Drawing.Size(863, 16);
            this.StatusBarPanel.TabIndex = 0;
            // 
            // FollowedStreamsIcon
            // 
            this.FollowedStreamsIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FollowedStreamsIcon.Image = global::Clitch.Properties.Resources.FollowedStreams;
            this.FollowedStreamsIcon.Location = new System.Drawing.Point(1, 1);
            this.FollowedStreamsIcon.Margin = new System.Windows.Forms.Padding(1);
            this.FollowedStreamsIcon.Name = "FollowedStreamsIcon";
            this.FollowedStreamsIcon.Size = new System.Drawing.Size(14, 14);
            this.FollowedStreamsIcon.TabIndex = 3;
            this.FollowedStreamsIcon.TabStop = false;
            this.FollowedStreamsIcon.Click += new System.EventHandler(this.FollowedStreamsIcon_Click);
            // 
            // SearchIcon
            // 
            this.SearchIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SearchIcon.Image = global::Clitch.Properties.Resources.Search;
            this.SearchIcon.Location = new System.Drawing.Point(17, 1);
            this.SearchIcon.Margin = new System.Windows.Forms.Padding(1);
            this.SearchIcon.Name = "SearchIcon";
            this.SearchIcon.Size = new System.Drawing.Size(14, 14);
            this.SearchIcon.TabIndex = 1;
            this.SearchIcon.TabStop = false;
            this.SearchIcon.Click += new System.EventHandler(this.SearchIcon_Click);
            // 
            // SettingsIcon
            // 
            this.SettingsIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SettingsIcon.Image = global::Clitch.Properties.Resources.Settings;
            this.SettingsIcon.Location = new System.Drawing.Point(33, 1);
            this.SettingsIcon.Margin = new System.Windows.Forms.Padding(1);
            this.SettingsIcon.Name = "SettingsIcon";
            this.SettingsIcon.Size = new System.Drawing.Size(14, 14);
            this.SettingsIcon.TabIndex = 0;
            this.SettingsIcon.TabStop = false;
            this.SettingsIcon.Click += new System.EventHandler(this.SettingsIcon_Click);
            // 
            // LivestreamerLogIcon
            // 
            this.LivestreamerLogIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LivestreamerLogIcon.Image = global::Clitch.Properties.Resources.Log;
            this.LivestreamerLogIcon.Location = new System.Drawing.Point(49, 1);
            this.LivestreamerLogIcon.Margin = new System.Windows.Forms.Padding(1);
            this.LivestreamerLogIcon.Name = "LivestreamerLogIcon";
            this.LivestreamerLogIcon.Size = new System.Drawing.Size(14, 14);
            this.LivestreamerLogIcon.TabIndex = 2;
            this.LivestreamerLogIcon.TabStop = false;
            this.LivestreamerLogIcon.Click += new System.EventHandler(this.LivestreamerLogIcon_Click);
            // 
            // TrayIcon
            // 
            this.TrayIcon.Text = "TrayIcon";
            this.TrayIcon.Visible = true;
            this.TrayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TrayIcon_MouseClick);
            // 
            // StreamTabs
            // 
            this.StreamTabs.BackColor = System.Drawing.Color.DimGray;
            this.StreamTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StreamTabs.Location = new System.Drawing.Point(240, 0);
            this.StreamTabs.Margin = new System.Windows.Forms.Padding(0);
            this.StreamTabs.Name = "StreamTabs";
            this.StreamTabs.Size = new System.Drawing.Size(774, 555);
            this.StreamTabs.TabIndex = 0;
            this.StreamTabs.TabWidth = 150;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 572);
            this.Controls.Add(this.MainSplitter);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1030, 463);
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MainSplitter.Panel1.ResumeLayout(false);
            this.MainSplitter.Panel2.ResumeLayout(false);
            this.MainSplitter.ResumeLayout(false);
            this.MainLayout.ResumeLayout(false);
            this.StatusBarSplitter.Panel1.ResumeLayout(false);
            this.StatusBarSplitter.Panel2.ResumeLayout(false);
            this.StatusBarSplitter.ResumeLayout(false);
            this.StatusBarPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FollowedStreamsIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LivestreamerLogIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
