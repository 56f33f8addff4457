/*
 * Shows one stream as a clickable tile, with a preview picture above a title line and a detail
 * line, all filled from the Stream passed to the constructor. Clicks on any child control are
 * raised again as the panel's own Click, so a container only has to subscribe to the panel. The
 * preview setter rescales any image whose size differs from the picture box, so every tile keeps
 * the same width.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Clitch.Twitch;

namespace Clitch.Controls
{
    public class StreamPanel : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox PreviewBox;
        private Label TitleLabel;
        private Label DetailLabel;

        public Stream DisplayedStream { get; private set; }

        public StreamPanel(Stream stream)
        {
            DisplayedStream = stream;

            InitializeComponent();

            // The channel name becomes the control name, and StreamProviderPanel uses it as the
            // key that keeps the same stream from being added twice.
            this.Name = stream.ChannelInfo.Name;

            this.BackColor = Color.Transparent;

            TitleLabel.ForeColor = TwitchColors.DarkText;
            DetailLabel.ForeColor = TwitchColors.MediumText;

            try
            {
                // Fetching the medium preview can throw WebException; in that case the bundled
                // placeholder picture is shown and the panel is still built.
                PreviewImage = stream.PreviewImage.Medium;
            }
            catch (WebException)
            {
                // we can not reasonably do anything about this and should not
                // annoy the user with a message box, so the show must go on ..
                PreviewImage = Properties.Resources.StreamPreviewMissing;
            }

            TitleLabel.Text = stream.ChannelInfo.Status;
            // "{0:n0}" groups the digits, so with an English culture 12345 viewers reads "12,345
            // viewers on " followed by the display name.
            DetailLabel.Text = String.Format("{0:n0} viewers on {1}", stream.ViewerCount, stream.ChannelInfo.DisplayName);
        }

        public string Title
        {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        public string Detail
        {
            get { return DetailLabel.Text; }
            set { DetailLabel.Text = value; }
        }

        public Image PreviewImage
        {
            get { return PreviewBox.Image; }
            set
            {
                // in the StreamContainer we share one width setting for our StreamPanels, so recreate the preview images accordingly
                if (PreviewBox.Size != value.Size)
                {
                    // A 320×180 source in the 240×135 box becomes a new 240×135 bitmap, while an
                    // image that already has the box's size is assigned as it is.
                    PreviewBox.Image = new Bitmap(value, PreviewBox.Size);
                }
                else
                {
                    PreviewBox.Image = value;
                }
            }
        }

        private void Control_Click(object sender, EventArgs e)
        {
            // Raising OnClick here lets handlers on the panel hear clicks on the picture and both
            // labels, which are wired to this method in InitializeComponent.
            OnClick(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PreviewBox = new PictureBox();
            TitleLabel = new Label();
            DetailLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)PreviewBox).BeginInit();
            this.SuspendLayout();
            // 
            // PreviewBox
            // 
            PreviewBox.Location = new Point(0, 0);
            PreviewBox.Name = "PreviewBox";
            PreviewBox.Size = new Size(240, 135);
            PreviewBox.TabIndex = 0;
            PreviewBox.TabStop = false;
            PreviewBox.Click += Control_Click;
            // 
            // TitleLabel
            // 
            TitleLabel.AutoEllipsis = true;
            TitleLabel.ForeColor = Color.Black;
            TitleLabel.Location = new Point(0, 136);
            TitleLabel.Name = "TitleLabel";
            TitleLabel.Size = new Size(240, 14);
            TitleLabel.TabIndex = 1;
            TitleLabel.Text = "Title";
            TitleLabel.Click += Control_Click;
            // 
            // DetailLabel
            // 
            DetailLabel.AutoEllipsis = true;
            DetailLabel.ForeColor = Color.DarkGray;
            DetailLabel.Location = new Point(0, 151);
            DetailLabel.Name = "DetailLabel";
            DetailLabel.Size = new Size(240, 13);
            DetailLabel.TabIndex = 2;
            DetailLabel.Text = "Detail";
            DetailLabel.Click += Control_Click;
            // 
            // StreamPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(DetailLabel);
            this.Controls.Add(TitleLabel);
            this.Controls.Add(PreviewBox);
            this.Cursor = Cursors.Hand;
            this.Margin = new Padding(5, 0, 5, 10);
            this.Name = "SPanel";
            this.Size = new Size(240, 165);
            ((System.ComponentModel.ISupportInitialize)PreviewBox).EndInit();
            this.ResumeLayout(false);
        }
    }
}
