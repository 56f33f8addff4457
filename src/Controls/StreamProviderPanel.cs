/*
 * Lists the streams of one provider as StreamPanel tiles in a scrolling flow container, with
 * Reload and Load More buttons above it. LoadStreams fetches a batch on a BackgroundTask and
 * either replaces the tiles or appends after those already shown. Once a load finishes and at
 * least one tile is shown, the provider is set up to refresh that many items on the configured
 * interval. Each provider update rebuilds every tile from the new items and keeps the scroll
 * position. A click on a tile comes out as StreamClicked, carrying that tile's stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Clitch.Providers;
using Clitch.Settings;
using Clitch.Twitch;
using Clitch.Utils;

namespace Clitch.Controls
{
    public partial class StreamProviderPanel : UserControl
    {
        public Provider<Stream> Provider { get; private set; }

        /// <summary>
        /// Holds the newest background job, whether it is a batch load or an update rebuild;
        /// LoadStreams cancels it before replacing it.
        /// </summary>
        private BackgroundTask<List<StreamPanel>> StreamPanelLoader;

        /// <summary>
        /// Turns true after the first load that leaves at least one tile on screen, which is also
        /// when provider updates are first set up; StreamTabControl checks it before restarting
        /// updates.
        /// </summary>
        public bool SetupCompleted { get; private set; }

        public delegate void StreamClickedEventHandler(object sender, StreamClickedEventArgs e);
        public event StreamClickedEventHandler StreamClicked;

        public StreamProviderPanel(Provider<Stream> provider)
        {
            Provider = provider;
            Provider.UpdateFinished += Provider_UpdateFinished;
            
            InitializeComponent();

            this.Dock = DockStyle.Fill;
            this.BackColor = TwitchColors.LightText;

            StreamContainer.HorizontalScroll.Maximum = 0;
            StreamContainer.AutoScroll = true;

            TitleLabel.ForeColor = TwitchColors.DarkText;
            ReloadButton.ForeColor = MoreButton.ForeColor = TwitchColors.LightText;
            ReloadButton.BackColor = MoreButton.BackColor = TwitchColors.ButtonColor;

            TitleLabel.Text = provider.GetTitle();
        }

        public void LoadStreams(bool append = false)
        {
            if (StreamPanelLoader != null)
            {
                StreamPanelLoader.Cancel();
            }

            // Updates stay stopped while the batch loads, and StreamAndPanelLoader_Finished sets
            // them up again for the new tile count.
            Provider.StopUpdating();

            // The buttons stay hidden until the load finishes, so no second load can be started
            // from them in the meantime.
            ButtonPanel.Visible = false;
            
            if (append)
            {
                // The offset is the number of tiles shown when the task runs, so with 20 tiles on
                // screen the next batch starts at the 21st stream.
                StreamPanelLoader = new BackgroundTask<List<StreamPanel>>(() => LoadStreamsAndPanels((uint) StreamContainer.Controls.Count));
                StreamPanelLoader.Finished += StreamAndPanelLoader_Finished;
            }
            else
            {
                StreamPanelLoader = new BackgroundTask<List<StreamPanel>>(() => LoadStreamsAndPanels(0));
                // On a reload the old tiles are disposed only once the new batch is ready, so the
                // old list stays visible while loading.
                StreamPanelLoader.Finished += delegate(object sender, BackgroundTaskFinishedEventArgs<List<StreamPanel>> e)
                {
                    StreamContainer.Controls.ClearAndDispose();
                    StreamAndPanelLoader_Finished(sender, e);
                };
            }

            StreamPanelLoader.Start();
        }

        private List<StreamPanel> LoadStreamsAndPanels(uint offset)
        {
            var streamBatchSize = ValidatedSettings.StreamBatchSize.Value;
            var panels = new List<StreamPanel>();

            try
            {
                foreach (var stream in Provider.GetItems(streamBatchSize, offset))
                {
                    panels.Add(new StreamPanel(stream));
                }
            }
            catch (System.Net.WebException)
            {
                // On a failed request the message is shown and the panels built so far, possibly
                // none, are returned, so the finish handler still runs.
                MessageBox.Show(String.Format("The streams ({0}) could not be retrieved from the Twitch API. Please try to load them (or something else) again after a short while.", Provider.GetTitle()), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return panels;
        }

        private void ShowStreamPanels(IEnumerable<StreamPanel> panels)
        {
            foreach (var panel in panels)
            {
                // A stream whose channel name is already shown is skipped, so a stream that shifts
                // between batches does not appear twice.
                if (!StreamContainer.Controls.ContainsKey(panel.Name))
                {
                    panel.Click += StreamPanel_Click;
                    panel.MouseEnter += Panel_MouseEnter;
                    StreamContainer.Controls.Add(panel);
                }
            }
        }

        private void StreamAndPanelLoader_Finished(object sender, BackgroundTaskFinishedEventArgs<List<StreamPanel>> e)
        {
            ShowStreamPanels(e.Result);
            ButtonPanel.Visible = true;

            // With no tiles shown, updates stay stopped and SetupCompleted keeps its old value.
            if (StreamContainer.Controls.Count > 0)
            {
                uint streamBatchSize = ValidatedSettings.StreamBatchSize.Value;
                // Updates cover everything on screen but never less than one batch: 45 tiles with
                // a batch size of 25 request 45 items, while 10 tiles request 25.
                var itemsToRequest = Math.Max((uint) StreamContainer.Controls.Count, streamBatchSize);
                Provider.SetUpUpdates(itemsToRequest);

                uint reloadInterval = ValidatedSettings.ReloadInterval.Value;

                if (reloadInterval > 0)
                {
                    // The setting is multiplied by 60, so a value of 5 passes 300 to
                    // StartUpdating; a value of 0 leaves updating off.
                    Provider.StartUpdating(reloadInterval * 60);
                }

                SetupCompleted = true;
            }
        }

        private void StreamPanelLoader_Finished(object sender, BackgroundTaskFinishedEventArgs<List<StreamPanel>> e)
        {
            // With no result the current tiles stay as they are.
            if (e.Result == null)
            {
                return;
            }

            // The loader may finish off the UI thread, so the swap is run through
            // InvokeIfRequired.
            Action changes = () =>
            {
                var oldScroll = StreamContainer.VerticalScroll.Value;
                StreamContainer.Controls.ClearAndDispose();
                ShowStreamPanels(e.Result);

                // Refilling the container can shrink its scroll range, so the old position is
                // clamped: 900 with a new maximum of 600 becomes 600.
                if (oldScroll > StreamContainer.VerticalScroll.Maximum)
                {
                    StreamContainer.VerticalScroll.Value = StreamContainer.VerticalScroll.Maximum;
                }
                else
                {
                    StreamContainer.VerticalScroll.Value = oldScroll;
                }

                StreamContainer.PerformLayout();
            };

            this.InvokeIfRequired(changes);
        }

        private void Provider_UpdateFinished(object sender, ProviderUpdateFinishedEventArgs<Stream> e)
        {
            // The update's items are turned into panels on a background task and swapped in by
            // StreamPanelLoader_Finished; storing the task in the field lets a later LoadStreams
            // cancel it.
            StreamPanelLoader = new BackgroundTask<List<StreamPanel>>(() =>
            {
                var panels = new List<StreamPanel>();

                foreach (var stream in e.Items)
                {
                    panels.Add(new StreamPanel(stream));
                }

                return panels;
            });

            StreamPanelLoader.Finished += StreamPanelLoader_Finished;
            StreamPanelLoader.Start();
        }

        private void StreamPanel_Click(object sender, EventArgs e)
        {
            if (StreamClicked != null)
            {
                // The sender is the clicked StreamPanel, since ShowStreamPanels subscribes this
                // handler on each panel.
                StreamClicked(this, new StreamClickedEventArgs((sender as StreamPanel).DisplayedStream));
            }
        }

        private void Panel_MouseEnter(object sender, EventArgs e)
        {
            // The container is focused only while the parent form or one of its controls has
            // focus, which lets it take mouse-wheel scrolling.
            if (ParentForm.ContainsFocus)
            {
                StreamContainer.Focus();
            }
        }

        private void MoreButton_Click(object sender, EventArgs e)
        {
            // Appends the next batch after the tiles already shown.
            LoadStreams(true);
        }

        private void ReloadButton_Click(object sender, EventArgs e)
        {
            // Loads the first batch again and replaces all tiles once it arrives.
            LoadStreams(false);
        }
    }

    public class StreamClickedEventArgs : EventArgs
    {
        public Stream Stream { get; private set; }

        public StreamClickedEventArgs(Stream stream) : base()
        {
            Stream = stream;
        }
    }
}
