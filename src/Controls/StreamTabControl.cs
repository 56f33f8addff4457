/*
 * Hosts provider tabs and stream detail tabs in one tab control whose tabs can be closed. Two
 * dictionaries allow one tab per provider and one per stream, and adding one that is already open
 * only selects its tab. A click on a stream in a provider tab opens that stream's detail tab. When
 * a tab closes or the reload interval changes, the dictionaries and the updating of providers and
 * detail panels are kept in step, and the Paint handler fills the strip around the tab pages.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Clitch.Providers;
using Clitch.Settings;
using Clitch.Twitch;
using Clitch.Utils;

namespace Clitch.Controls
{
    public partial class StreamTabControl : UserControl
    {
        public StreamTabControl()
        {
            InitializeComponent();

            TabContainer.DisplayStyleProvider.TextColor = TwitchColors.DarkText;
            TabContainer.DisplayStyleProvider.FocusColor = TwitchColors.ButtonColor;
            TabContainer.DisplayStyleProvider.BorderColor = TabContainer.DisplayStyleProvider.BorderColorHot = TabContainer.DisplayStyleProvider.BorderColorSelected = TwitchColors.MediumText;
            TabContainer.DisplayStyleProvider.CloserColor = TwitchColors.LightPurple;
            TabContainer.DisplayStyleProvider.CloserColorActive = TwitchColors.DarkPurple;
            TabContainer.DrawPageBorder = false;
        }

        public int TabWidth
        {
            get { return TabContainer.ItemSize.Width; }
            // Only the width changes; the tab height is kept from the current ItemSize.
            set { TabContainer.ItemSize = new Size(value, TabContainer.ItemSize.Height); }
        }

        public void AddProvider(Provider<Stream> provider)
        {
            if (ProviderPages.ContainsKey(provider))
            {
                TabContainer.SelectedTab = ProviderPages[provider];
                return;
            }

            ProviderTabPage tab = new ProviderTabPage(provider);
            tab.ProviderPanel.StreamClicked += ProviderPanel_StreamClicked;

            ProviderPages.Add(provider, tab);
            TabContainer.TabPages.Add(tab);
            TabContainer.SelectedTab = tab;

            // The first batch is requested at once as a full load, not an append.
            tab.ProviderPanel.LoadStreams(false);
        }

        public void AddStream(Stream stream)
        {
            if (DetailPages.ContainsKey(stream))
            {
                TabContainer.SelectedTab = DetailPages[stream];
                return;
            }

            // The DetailTabPage builds its panel in the background, so the tab appears at once and
            // is filled later.
            DetailTabPage tab = new DetailTabPage(stream);

            DetailPages.Add(stream, tab);
            TabContainer.TabPages.Add(tab);
            TabContainer.SelectedTab = tab;
        }

        /// <summary>
        /// Only provider panels whose first load has shown tiles have updates set up, so the rest
        /// are skipped; the value is passed to StartUpdating unchanged, and 0 leaves updating
        /// stopped.
        /// </summary>
        public void UpdateReloadInterval(uint interval)
        {
            foreach (var tab in new List<ProviderTabPage>(ProviderPages.Values))
            {
                if (tab.ProviderPanel.SetupCompleted)
                {
                    tab.Provider.StopUpdating();

                    if (interval > 0)
                    {
                        tab.Provider.StartUpdating(interval);
                    }
                }
            }

            foreach (var tab in new List<DetailTabPage>(DetailPages.Values))
            {
                // DetailPanel stays null until the background creation in DetailTabPage has
                // finished.
                if (tab.DetailPanel != null)
                {
                    tab.DetailPanel.StopUpdating();

                    if (interval > 0)
                    {
                        tab.DetailPanel.StartUpdating(interval);
                    }
                }
            }
        }

        /// <summary>
        /// Each open provider and stream maps to its tab; TabContainer_TabClosing removes the
        /// entry, so the same item can be opened again later.
        /// </summary>
        private Dictionary<Provider<Stream>, ProviderTabPage> ProviderPages = new Dictionary<Provider<Stream>, ProviderTabPage>();
        private Dictionary<Stream, DetailTabPage> DetailPages = new Dictionary<Stream, DetailTabPage>();

        private void TabContainer_TabClosing(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage is ProviderTabPage)
            {
                var tab = (ProviderTabPage) e.TabPage;
                // Stopping updates first means a closed provider does not go on refreshing in the
                // background.
                tab.Provider.StopUpdating();
                ProviderPages.Remove(tab.Provider);
            }
            else if (e.TabPage is DetailTabPage)
            {
                var tab = (DetailTabPage) e.TabPage;

                if (tab.DetailPanel != null)
                {
                    tab.DetailPanel.StopUpdating();
                }

                DetailPages.Remove(tab.Stream);
            }

            // After a close, the selection moves to the tab left of the closed one: closing the
            // tab at index 3 selects index 2.
            if (TabContainer.TabCount >= e.TabPageIndex)
            {
                TabContainer.SelectedIndex = e.TabPageIndex - 1;
            }
        }

        private void StreamTabControl_Paint(object sender, PaintEventArgs e)
        {
            Rectangle background;

            if (TabContainer.TabPages.Count > 0)
            {
                // With tabs open, only a strip left of the tab container is filled, 3 pixels plus
                // its Left offset wide, starting 4 pixels below the tab row; with no tabs the
                // strip spans the full width.
                background = new Rectangle(0, TabContainer.Top + TabContainer.ItemSize.Height + 4, TabContainer.Left + 3, Height - TabContainer.Top - TabContainer.ItemSize.Height - 4);
            }
            else
            {
                background = new Rectangle(0, TabContainer.Top + TabContainer.ItemSize.Height + 4, Width, Height - TabContainer.Top - TabContainer.ItemSize.Height - 4);
            }

            using Brush pageBrush = TabContainer.DisplayStyleProvider.GetPageBackgroundBrush(TabContainer.SelectedIndex);
            e.Graphics.FillRectangle(pageBrush, background);

            using Pen borderPen = new Pen(TabContainer.DisplayStyleProvider.BorderColor, 1f);
            // A one-pixel line in the border color runs along the top edge of the filled area.
            e.Graphics.DrawLine(borderPen, background.Left, background.Top, background.Right, background.Top);
        }

        private void ProviderPanel_StreamClicked(object sender, StreamClickedEventArgs e)
        {
            AddStream(e.Stream);
        }

        class ProviderTabPage : TabPage
        {
            public Provider<Stream> Provider { get; private set; }
            public StreamProviderPanel ProviderPanel { get; private set; }

            public ProviderTabPage(Provider<Stream> provider)
                : base()
            {
                Provider = provider;
                // The provider title serves as both tab text and tooltip, since fixed-size tabs
                // can cut the text short.
                Text = ToolTipText = provider.GetTitle();

                ProviderPanel = new StreamProviderPanel(provider);
                Controls.Add(ProviderPanel);
            }
        }

        class DetailTabPage : TabPage
        {
            public Stream Stream { get; private set; }
            public StreamDetailPanel DetailPanel { get; private set; }

            public DetailTabPage(Stream stream)
                : base()
            {
                Stream = stream;

                Text = ToolTipText = stream.ChannelInfo.DisplayName;
                BackColor = TwitchColors.LightText;

                // The detail panel is built on a background task, so opening the tab does not wait
                // for it.
                var detailPanelCreator = new BackgroundTask<StreamDetailPanel>(() => new StreamDetailPanel(stream));
                detailPanelCreator.Finished += DetailLoader_Finished;
                detailPanelCreator.Start();
            }

            private void DetailLoader_Finished(object sender, BackgroundTaskFinishedEventArgs<StreamDetailPanel> e)
            {
                // The tab may be closed before the panel is ready, in which case the result is
                // dropped.
                if (Disposing || IsDisposed)
                {
                    return;
                }

                // The panel is added on the UI thread first, and only then exposed through
                // DetailPanel for UpdateReloadInterval and tab closing.
                this.InvokeIfRequired(delegate { Controls.Add(e.Result); });
                DetailPanel = e.Result;

                uint reloadInterval = ValidatedSettings.ReloadInterval.Value;

                if (reloadInterval > 0)
                {
                    // The setting is multiplied by 60, as in StreamProviderPanel, so 5 starts
                    // updates with 300.
                    e.Result.StartUpdating(reloadInterval * 60);
                }
            }
        }
    }

    public enum TabStyle
    {
        None,
        Default,
        VisualStudio,
        Rounded,
        Angled,
        Chrome,
        IE8,
        VS2010,
    }

    public enum ChatStyle
    {
        Dark,
        Light,
    }
}
