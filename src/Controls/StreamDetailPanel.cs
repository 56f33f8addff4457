/*
 * Shows the channel and current-stream details for a single channel, and lets the user open that
 * stream in a player. A NamedStreamProvider keyed by the channel id delivers refreshed Stream
 * objects. Each refresh goes back through SetStream, which fills both group boxes and asks
 * Streamlink for quality options. When the channel is offline, SetStream hides the stream section
 * instead. The start button creates a Streamlink HTTP host and registers it with the log form. The
 * host's StreamingStarted event opens a centered PlayerForm, and its Exited event reports an
 * error. Callers switch the refreshes on and off with StartUpdating and StopUpdating.
 */
using Clitch.Forms;
using Clitch.Providers;
using Clitch.Streamlink;
using Clitch.Twitch;
using Clitch.Utils;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Clitch.Controls
{
    public class StreamDetailPanel : UserControl
    {
        /// <summary>
        /// The stream last passed to SetStream; StreamStartButton_Click reads the channel and age
        /// flag from it.
        /// </summary>
        private Stream DisplayedStream;
        private NamedStreamProvider Provider;

        private IContainer components;
        private GroupBox ChannelGroupBox;
        private PictureBox ChannelLogoBox;
        private Label ChannelNameLabel;
        private Label ChannelBioLabel;
        private Label ChannelInfoLabel;
        private LinkLabel ChannelLinkLabel;
        private GroupBox StreamGroupBox;
        private PictureBox StreamPreviewBox;
        private Label StreamStatusLabel;
        private Label StreamGameLabel;
        private Label StreamResolutionLabel;
        private ComboBox StreamQualitySelector;
        private Button StreamStartButton;
        private Panel Spacer;

        public StreamDetailPanel(Stream stream)
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;

            this.ChannelGroupBox.ForeColor = this.StreamGroupBox.ForeColor = TwitchColors.ButtonColor;
            this.ChannelNameLabel.ForeColor = this.ChannelBioLabel.ForeColor = this.ChannelInfoLabel.ForeColor = TwitchColors.DarkText;
            this.ChannelLinkLabel.LinkColor = this.ChannelLinkLabel.VisitedLinkColor = this.ChannelLinkLabel.ActiveLinkColor = TwitchColors.ButtonColor;
            this.StreamStatusLabel.ForeColor = this.StreamGameLabel.ForeColor = this.StreamResolutionLabel.ForeColor = TwitchColors.DarkText;
            this.StreamQualitySelector.ForeColor = this.StreamStartButton.ForeColor = TwitchColors.LightText;
            this.StreamQualitySelector.BackColor = this.StreamStartButton.BackColor = TwitchColors.ButtonColor;

            // The provider is built for exactly one channel id, which is why
            // Provider_UpdateFinished expects a single item.
            this.Provider = new NamedStreamProvider(new string[] { stream.ChannelInfo.Id });
            this.Provider.UpdateFinished += Provider_UpdateFinished;
            this.Provider.SetUpUpdates(1, 0);

            // Fills the panel synchronously with the given stream before any provider update
            // arrives.
            this.SetStream(stream);

        }

        private void SetStream(Stream stream)
        {
            this.DisplayedStream = stream;
            User chanInfo = null;

            // If the user lookup fails, chanInfo stays null, and the labels fall back to "No Bio"
            // and "unknown".
            try
            {
                chanInfo = User.GetForId(stream.ChannelInfo.Id);
            }
            catch (WebException)
            { }

            // Each call creates a new Bitmap, so the previous one is disposed first; on the first
            // call the image is null and nothing is disposed.
            this.ChannelLogoBox.Image?.Dispose();
            this.ChannelLogoBox.Image = new Bitmap(stream.ChannelInfo.Logo, this.ChannelLogoBox.Size);
            this.ChannelNameLabel.Text = stream.ChannelInfo.DisplayName;
            this.ChannelBioLabel.Text = chanInfo != null && !String.IsNullOrEmpty(chanInfo.Bio) ? chanInfo.Bio : "No Bio";
            // IsAgeRestricted is nullable, and both null and false are shown as "No".
            this.ChannelInfoLabel.Text = $"On Twitch since: {(chanInfo != null ? chanInfo.CreatedAt.ToLocalTime().ToString() : "unknown")}\n"
                                       + $"Total views: {stream.ChannelInfo.ViewCount:n0}\n"
                                       + $"Followers: {stream.ChannelInfo.FollowerCount:n0}\n"
                                       + $"For mature audience only: {(stream.ChannelInfo.IsAgeRestricted.HasValue && stream.ChannelInfo.IsAgeRestricted.Value ? "Yes" : "No")}\n"
                                       + $"Twitch partner: {(stream.ChannelInfo.IsPartner ? "Yes" : "No")}\n"
                                       + $"Language: {stream.ChannelInfo.Language}\n"
                                       + $"Broadcaster language: {stream.ChannelInfo.BroadcasterLanguage}\n";
            // Clearing first keeps one link covering the whole text, e.g. 0 to 15 for "Visit on
            // Twitch". Its LinkData is the channel Uri that ChannelLinkLabel_LinkClicked reads.
            this.ChannelLinkLabel.Links.Clear();
            this.ChannelLinkLabel.Links.Add(0, this.ChannelLinkLabel.Text.Length, stream.ChannelInfo.ChannelUri);

            var qualityOptions = new System.Collections.Generic.List<string>();

            try
            {
                // On StreamOfflineException the stream section is hidden and the method returns.
                // The channel section is already updated, but the preview, labels and quality list
                // keep their earlier values.
                qualityOptions = Clitch.Streamlink.Streamlink.GetExecutable().GetQualityOptions(stream.ChannelInfo.Name);
                this.StreamGroupBox.Visible = true;
            }
            catch (StreamOfflineException)
            {
                this.StreamGroupBox.Visible = false;
                return;
            }

            try
            {
                this.StreamPreviewBox.Image = stream.PreviewImage.Large;
            }
            catch (WebException)
            {
                this.StreamPreviewBox.Image = Properties.Resources.StreamPreviewMissing;
            }

            this.StreamStatusLabel.Text = $"Status: {stream.ChannelInfo.Status}";
            this.StreamGameLabel.Text = $"Currently playing: {stream.Game}, online since: {stream.CreatedAt.ToLocalTime()} ({stream.ViewerCount:n0} viewers)";
            this.StreamResolutionLabel.Text = $"Source resolution (guess): {stream.VideoWidth}x{stream.VideoHeight}, Average FPS: {stream.AverageFps:n2}";

            string setDefaultTo = Clitch.Settings.ValidatedSettings.DefaultStreamQuality.Value;
            this.StreamQualitySelector.Items.Clear();
            foreach (string option in qualityOptions)
            {
                // Capitalizes only the first letter for display, e.g. "best" becomes "Best". The
                // comparison against the setting ignores case, so "Best" is selected when the
                // default is "best".
                string text = Char.ToUpper(option[0]) + option.Substring(1);
                this.StreamQualitySelector.Items.Add(text);

                if (option.ToLower() == setDefaultTo.ToLower())
                    this.StreamQualitySelector.SelectedItem = text;
            }

            // When no option matches the default quality, the first entry is selected.
            if (this.StreamQualitySelector.SelectedIndex < 0)
                this.StreamQualitySelector.SelectedIndex = 0;
        }

        public void StartUpdating(uint updateInterval)
        {
            this.Provider.StartUpdating(updateInterval);
        }

        public void StopUpdating()
        {
            this.Provider.StopUpdating();
        }

        /// <summary>
        /// A result with any count other than one hides the stream section rather than refreshing
        /// it.
        /// </summary>
        private void Provider_UpdateFinished(object sender, ProviderUpdateFinishedEventArgs<Stream> e)
        {
            if (e.Items.Count == 1)
            {
                // The update may arrive off the UI thread, so the refresh, like hiding the stream
                // section below, is marshalled before touching controls.
                this.InvokeIfRequired(() => this.SetStream(e.Items[0]));
                return;
            }

            this.InvokeIfRequired(() => this.StreamGroupBox.Visible = false);
        }

        private void ChannelLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData was stored as a Uri in SetStream, and its absolute form is passed to
            // Process.Start.
            Process.Start((e.Link.LinkData as Uri).AbsoluteUri);
        }

        private void StreamStartButton_Click(object sender, EventArgs e)
        {
            // Only an explicit true asks for confirmation; null or false start directly, and
            // answering No returns before the button is disabled.
            if (this.DisplayedStream.ChannelInfo.IsAgeRestricted.HasValue)
            {
                if (this.DisplayedStream.ChannelInfo.IsAgeRestricted.Value)
                {
                    if (MessageBox.Show("The broadcaster indicated that the channel is intended for mature audiences. Do you want to start watching?",
                        "Maturity Filter", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
            }

            // The button stays disabled until StreamingStarted or an exit before it, so a second
            // host cannot be started for the same click.
            this.StreamStartButton.Enabled = false;

            // The displayed text is lowercased back, so "Best" is passed as "best".
            StreamlinkHttpHost httpHost = Clitch.Streamlink.Streamlink.GetExecutable().CreateHttpHost(this.DisplayedStream, this.StreamQualitySelector.SelectedItem.ToString().ToLower());
            StreamlinkLogForm.GetInstance().AddHttpHost(httpHost, this.DisplayedStream.ChannelInfo.DisplayName);

            // Both handlers are attached before Start, so events raised while the host starts are
            // handled.
            httpHost.StreamingStarted += this.HttpHost_StreamingStarted;
            httpHost.Exited += this.HttpHost_Exited;

            httpHost.Start();
        }

        private void HttpHost_StreamingStarted(object sender, EventArgs e)
        {
            StreamlinkHttpHost httpHost = sender as StreamlinkHttpHost;
            // Once playback has started, a later exit of the host no longer shows the offline
            // error or hides the section.
            httpHost.Exited -= this.HttpHost_Exited;

            this.Invoke(new Action(() =>
            {
                var mainForm = this.FindForm();

                PlayerForm playerForm = new PlayerForm(httpHost);

                // Centers the player over the main form, e.g. X = 100 + (800 - 640) / 2 = 180 for
                // an 800-wide form at X 100. When the main form is minimized, the player keeps its
                // default start position.
                if (mainForm.WindowState != FormWindowState.Minimized)
                {
                    playerForm.StartPosition = FormStartPosition.Manual;
                    playerForm.Location = new Point(mainForm.Location.X + (mainForm.Width - playerForm.Width) / 2,
                                                    mainForm.Location.Y + (mainForm.Height - playerForm.Height) / 2);
                }

                playerForm.Show();
                this.StreamStartButton.Enabled = true;
            }));
        }

        private void HttpHost_Exited(object sender, EventArgs e)
        {
            // The error path hides the stream section, re-enables the button and removes the host
            // from the log form.
            this.Invoke(new Action(() =>
            {
                MessageBox.Show("The stream can not be opened because the it is either not online anymore or there is a connection problem.", "Stream Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.StreamGroupBox.Visible = false;
                this.StreamStartButton.Enabled = true;
                StreamlinkLogForm.GetInstance().RemoveHttpHost(sender as StreamlinkHttpHost);
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The dock-top children are added in reverse order, so the channel box ends up on top,
        /// followed by the stream box and then the 10-pixel spacer at the bottom of the scroll
        /// area.
        /// </summary>
        private void InitializeComponent()
        {
            this.ChannelGroupBox = new GroupBox();
            this.ChannelLinkLabel = new LinkLabel();
            this.ChannelInfoLabel = new Label();
            this.ChannelBioLabel = new Label();
            this.ChannelNameLabel = new Label();
            this.ChannelLogoBox = new PictureBox();
            this.StreamGroupBox = new GroupBox();
            this.StreamStartButton = new Button();
            this.StreamQualitySelector = new ComboBox();
            this.StreamResolutionLabel = new Label();
            this.StreamGameLabel = new Label();
            this.StreamStatusLabel = new Label();
            this.StreamPreviewBox = new PictureBox();
            this.Spacer = new Panel();
            this.ChannelGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.ChannelLogoBox)).BeginInit();
            this.StreamGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.StreamPreviewBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ChannelGroupBox
            // 
            this.ChannelGroupBox.Controls.Add(this.ChannelLinkLabel);
            this.ChannelGroupBox.Controls.Add(this.ChannelInfoLabel);
            this.ChannelGroupBox.Controls.Add(this.ChannelBioLabel);
            this.ChannelGroupBox.Controls.Add(this.ChannelNameLabel);
            this.ChannelGroupBox.Controls.Add(this.ChannelLogoBox);
            this.ChannelGroupBox.Dock = DockStyle.Top;
            this.ChannelGroupBox.Location = new Point(10, 10);
            this.ChannelGroupBox.Name = "ChannelGroupBox";
            this.ChannelGroupBox.Size = new Size(660, 185);
            this.ChannelGroupBox.TabIndex = 0;
            this.ChannelGroupBox.TabStop = false;
            this.ChannelGroupBox.Text = "Channel Info";
            // 
            // ChannelLinkLabel
            // 
            this.ChannelLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ChannelLinkLabel.AutoEllipsis = true;
            this.ChannelLinkLabel.Location = new Point(10, 162);
            this.ChannelLinkLabel.Name = "ChannelLinkLabel";
            this.ChannelLinkLabel.Size = new Size(640, 14);
            this.ChannelLinkLabel.TabIndex = 4;
            this.ChannelLinkLabel.TabStop = true;
            this.ChannelLinkLabel.Text = "Visit on Twitch";
            this.ChannelLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ChannelLinkLabel_LinkClicked);
            // 
            // ChannelInfoLabel
            // 
            this.ChannelInfoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ChannelInfoLabel.AutoEllipsis = true;
            this.ChannelInfoLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ChannelInfoLabel.Location = new Point(10, 70);
            this.ChannelInfoLabel.Name = "ChannelInfoLabel";
            this.ChannelInfoLabel.Size = new Size(640, 92);
            this.ChannelInfoLabel.TabIndex = 3;
            this.ChannelInfoLabel.Text = "ChannelInfo\r\nChannelInfo\r\nChannelInfo\r\nChannelInfo\r\nChannelInfo\r\nChannelInfo\r\nChannelInfo";
            // 
            // ChannelBioLabel
            // 
            this.ChannelBioLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ChannelBioLabel.AutoEllipsis = true;
            this.ChannelBioLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.ChannelBioLabel.Location = new Point(65, 46);
            this.ChannelBioLabel.Name = "ChannelBioLabel";
            this.ChannelBioLabel.Size = new Size(585, 14);
            this.ChannelBioLabel.TabIndex = 2;
            this.ChannelBioLabel.Text = "Channel Bio";
            // 
            // ChannelNameLabel
            // 
            this.ChannelNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ChannelNameLabel.AutoEllipsis = true;
            this.ChannelNameLabel.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ChannelNameLabel.Location = new Point(65, 20);
            this.ChannelNameLabel.Name = "ChannelNameLabel";
            this.ChannelNameLabel.Size = new Size(585, 25);
            this.ChannelNameLabel.TabIndex = 1;
            this.ChannelNameLabel.Text = "Channel Name";
            // 
            // ChannelLogoBox
            // 
            this.ChannelLogoBox.Location = new Point(10, 15);
            this.ChannelLogoBox.Name = "ChannelLogoBox";
            this.ChannelLogoBox.Size = new Size(50, 50);
            this.ChannelLogoBox.TabIndex = 0;
            this.ChannelLogoBox.TabStop = false;
            // 
            // StreamGroupBox
            // 
            this.StreamGroupBox.Controls.Add(this.StreamStartButton);
            this.StreamGroupBox.Controls.Add(this.StreamQualitySelector);
            this.StreamGroupBox.Controls.Add(this.StreamResolutionLabel);
            this.StreamGroupBox.Controls.Add(this.StreamGameLabel);
            this.StreamGroupBox.Controls.Add(this.StreamStatusLabel);
            this.StreamGroupBox.Controls.Add(this.StreamPreviewBox);
            this.StreamGroupBox.Dock = DockStyle.Top;
            this.StreamGroupBox.Location = new Point(10, 195);
            this.StreamGroupBox.Name = "StreamGroupBox";
            this.StreamGroupBox.Size = new Size(660, 455);
            this.StreamGroupBox.TabIndex = 1;
            this.StreamGroupBox.TabStop = false;
            this.StreamGroupBox.Text = "Current Stream";
            // 
            // StreamStartButton
            // 
            this.StreamStartButton.BackColor = Color.Indigo;
            this.StreamStartButton.FlatStyle = FlatStyle.Flat;
            this.StreamStartButton.ForeColor = Color.White;
            this.StreamStartButton.Location = new Point(170, 425);
            this.StreamStartButton.Name = "StreamStartButton";
            this.StreamStartButton.Size = new Size(100, 21);
            this.StreamStartButton.TabIndex = 5;
            this.StreamStartButton.Text = "Open Stream";
            this.StreamStartButton.UseVisualStyleBackColor = false;
            this.StreamStartButton.Click += new EventHandler(this.StreamStartButton_Click);
            // 
            // StreamQualitySelector
            // 
            this.StreamQualitySelector.BackColor = Color.Indigo;
            this.StreamQualitySelector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StreamQualitySelector.FlatStyle = FlatStyle.Flat;
            this.StreamQualitySelector.ForeColor = Color.White;
            this.StreamQualitySelector.FormattingEnabled = true;
            this.StreamQualitySelector.Location = new Point(10, 425);
            this.StreamQualitySelector.Name = "StreamQualitySelector";
            this.StreamQualitySelector.Size = new Size(150, 21);
            this.StreamQualitySelector.TabIndex = 4;
            // 
            // StreamResolutionLabel
            // 
            this.StreamResolutionLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.StreamResolutionLabel.AutoEllipsis = true;
            this.StreamResolutionLabel.Location = new Point(10, 410);
            this.StreamResolutionLabel.Name = "StreamResolutionLabel";
            this.StreamResolutionLabel.Size = new Size(640, 14);
            this.StreamResolutionLabel.TabIndex = 3;
            this.StreamResolutionLabel.Text = "Resolution";
            // 
            // StreamGameLabel
            // 
            this.StreamGameLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.StreamGameLabel.AutoEllipsis = true;
            this.StreamGameLabel.Location = new Point(10, 395);
            this.StreamGameLabel.Name = "StreamGameLabel";
            this.StreamGameLabel.Size = new Size(640, 14);
            this.StreamGameLabel.TabIndex = 2;
            this.StreamGameLabel.Text = "Game";
            // 
            // StreamStatusLabel
            // 
            this.StreamStatusLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.StreamStatusLabel.AutoEllipsis = true;
            this.StreamStatusLabel.Location = new Point(10, 380);
            this.StreamStatusLabel.Name = "StreamStatusLabel";
            this.StreamStatusLabel.Size = new Size(640, 14);
            this.StreamStatusLabel.TabIndex = 1;
            this.StreamStatusLabel.Text = "Status";
            // 
            // StreamPreviewBox
            // 
            this.StreamPreviewBox.Location = new Point(10, 15);
            this.StreamPreviewBox.Name = "StreamPreviewBox";
            this.StreamPreviewBox.Size = new Size(640, 360);
            this.StreamPreviewBox.TabIndex = 0;
            this.StreamPreviewBox.TabStop = false;
            // 
            // Spacer
            // 
            this.Spacer.Dock = DockStyle.Top;
            this.Spacer.Location = new Point(10, 650);
            this.Spacer.Name = "Spacer";
            this.Spacer.Size = new Size(660, 10);
            this.Spacer.TabIndex = 2;
            // 
            // StreamDetailPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.Controls.Add(this.Spacer);
            this.Controls.Add(this.StreamGroupBox);
            this.Controls.Add(this.ChannelGroupBox);
            this.Name = "StreamDetailPanel";
            this.Padding = new Padding(10, 10, 10, 0);
            this.Size = new Size(680, 665);
            this.ChannelGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.ChannelLogoBox)).EndInit();
            this.StreamGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.StreamPreviewBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
