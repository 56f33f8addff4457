/*
 * Builds one clickable tile for a game list, showing a preview image, a title and two detail
 * lines, and carrying the stream provider that matches the tile. GetForAllGames makes the tile for
 * every stream and fills it with the total stream and game counts. GetForGame makes the tile for
 * one GameEntry. Both factories go through the private constructor, which resets the labels and
 * the image before they set their own values. Clicks on any child control are passed on as the
 * panel's own Click, so a consumer can handle a single event and read StreamProvider.
 */
using Clitch.Providers;
using Clitch.Twitch;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Clitch.Controls
{
    public class GamePanel : UserControl
    {
        private IContainer components;
        private PictureBox PreviewBox;
        private Label TitleLabel;
        private Label DetailLabel1;
        private Label DetailLabel2;

        /// <summary>
        /// Only TotalStreamCount and TotalGameCount of the two results are used, and they are
        /// formatted with group separators, e.g. 12345 becomes "12,345 channels" in an English
        /// culture.
        /// </summary>
        public static GamePanel GetForAllGames()
        {
            StreamApi streamApi = StreamApi.GetAll(1, 0);
            GameApi gameApi = GameApi.GetAll(1, 0);

            return new GamePanel(null, new UnfilteredStreamProvider())
            {
                PreviewImage = Properties.Resources.AllGamesImage,
                Title = "ALL THE GAMES",
                Detail1 = $"{streamApi.TotalStreamCount:n0} channels",
                Detail2 = $"{gameApi.TotalGameCount:n0} games"
            };
        }

        public static GamePanel GetForGame(GameEntry entry)
        {
            // The game name is passed in, so the constructor uses it as both the control Name and
            // the title.
            GamePanel control = new GamePanel(entry.GameInfo.Name, new GameStreamProvider(entry));

            // When the image download throws WebException, the placeholder logo set in the
            // constructor stays in place.
            try
            {
                control.PreviewImage = entry.GameInfo.PreviewImage.Small;
            }
            catch (WebException)
            {}

            control.Detail1 = $"{entry.ChannelCount:n0} channels";
            control.Detail2 = $"{entry.ViewerCount:n0} viewers";

            return control;
        }

        /// <summary>
        /// Set once in the constructor and read by whoever handles the tile's Click.
        /// </summary>
        public Provider<Twitch.Stream> StreamProvider { get; private set; }

        public string Title
        {
            get { return this.TitleLabel.Text; }
            set { this.TitleLabel.Text = value; }
        }

        public string Detail1
        {
            get { return this.DetailLabel1.Text; }
            set { this.DetailLabel1.Text = value; }
        }

        public string Detail2
        {
            get { return this.DetailLabel2.Text; }
            set { this.DetailLabel2.Text = value; }
        }

        public Image PreviewImage
        {
            get { return this.PreviewBox.Image; }
            set
            {
                // An image whose size differs from the 52x72 box is scaled into a new Bitmap of
                // exactly that size. An image that already matches is stored as it is.
                if (this.PreviewBox.Size != value.Size)
                    this.PreviewBox.Image = new Bitmap(value, this.PreviewBox.Size);
                else
                    this.PreviewBox.Image = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run before the PreviewImage and label assignments, because the
        /// child controls are created there.
        /// </summary>
        private GamePanel(string gameName, Provider<Twitch.Stream> provider)
        {
            this.StreamProvider = provider;
            this.InitializeComponent();

            this.BackColor = Color.Transparent;

            this.PreviewImage = Properties.Resources.GameLogoMissing;
            this.DetailLabel1.ForeColor = this.DetailLabel2.ForeColor = TwitchColors.MediumText;
            this.DetailLabel1.Text = this.DetailLabel2.Text = String.Empty;
            this.TitleLabel.ForeColor = TwitchColors.LightText;

            if (gameName != null)
            {
                this.Name = gameName;
                this.TitleLabel.Text = gameName;
            }
            else
            {
                this.TitleLabel.Text = String.Empty;
            }
        }

        /// <summary>
        /// Draws 1-pixel lines along the top and bottom edges. Width - 1 is the last pixel column,
        /// e.g. 239 for the 240-wide panel.
        /// </summary>
        private void GamePanel_Paint(object sender, PaintEventArgs e)
        {
            using Pen pen = new Pen(TwitchColors.MediumText, 1F);
            e.Graphics.DrawLine(pen, 0, 0, this.Width - 1, 0);
            e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width - 1, this.Height - 1);
        }

        /// <summary>
        /// Forwards clicks from the picture box and the labels; without this, a click on a child
        /// would not raise the panel's Click.
        /// </summary>
        private void Control_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The 72-pixel PreviewBox sits at y = 1 inside the 74-pixel panel. This leaves row 0 and
        /// row 73 free for the lines drawn in GamePanel_Paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.PreviewBox = new PictureBox();
            this.TitleLabel = new Label();
            this.DetailLabel1 = new Label();
            this.DetailLabel2 = new Label();
            ((ISupportInitialize)(this.PreviewBox)).BeginInit();
            this.SuspendLayout();
            // 
            // PreviewBox
            // 
            this.PreviewBox.Location = new Point(0, 1);
            this.PreviewBox.Name = "PreviewBox";
            this.PreviewBox.Size = new Size(52, 72);
            this.PreviewBox.TabIndex = 0;
            this.PreviewBox.TabStop = false;
            this.PreviewBox.Click += new EventHandler(this.Control_Click);
            // 
            // TitleLabel
            // 
            this.TitleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TitleLabel.AutoEllipsis = true;
            this.TitleLabel.ForeColor = Color.White;
            this.TitleLabel.Location = new Point(60, 15);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new Size(160, 14);
            this.TitleLabel.TabIndex = 1;
            this.TitleLabel.Text = "Title";
            this.TitleLabel.Click += new EventHandler(this.Control_Click);
            // 
            // DetailLabel1
            // 
            this.DetailLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.DetailLabel1.AutoEllipsis = true;
            this.DetailLabel1.ForeColor = Color.DarkGray;
            this.DetailLabel1.Location = new Point(60, 30);
            this.DetailLabel1.Name = "DetailLabel1";
            this.DetailLabel1.Size = new Size(160, 13);
            this.DetailLabel1.TabIndex = 2;
            this.DetailLabel1.Text = "Details 1";
            this.DetailLabel1.Click += new EventHandler(this.Control_Click);
            // 
            // DetailLabel2
            // 
            this.DetailLabel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.DetailLabel2.AutoEllipsis = true;
            this.DetailLabel2.ForeColor = Color.DarkGray;
            this.DetailLabel2.Location = new Point(60, 44);
            this.DetailLabel2.Name = "DetailLabel2";
            this.DetailLabel2.Size = new Size(160, 13);
            this.DetailLabel2.TabIndex = 3;
            this.DetailLabel2.Text = "Details 2";
            this.DetailLabel2.Click += new EventHandler(this.Control_Click);
            // 
            // GamePanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DimGray;
            this.Controls.Add(this.DetailLabel2);
            this.Controls.Add(this.DetailLabel1);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.PreviewBox);
            this.Cursor = Cursors.Hand;
            this.Margin = new Padding(0);
            this.Name = "GamePanel";
            this.Size = new Size(240, 74);
            this.Paint += new PaintEventHandler(this.GamePanel_Paint);
            ((ISupportInitialize)(this.PreviewBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
