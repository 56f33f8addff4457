using System.Drawing;
using System.Windows.Forms;
using Clitch.Providers;
using Clitch.Settings;
using Clitch.Twitch;
using Clitch.Utils;

namespace Clitch.Controls
{
    public partial class StreamProviderPanel
    {
        #region Fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SplitContainer MainLayout;
        private SplitContainer TopSplitter;
        private FlowLayoutPanel StreamContainer;
        private Label TitleLabel;
        private FlowLayoutPanel ButtonPanel;
        private Button ReloadButton;
        private Button MoreButton;
        #endregion Fields

        #region Protected Methods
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
        #endregion Protected Methods

        #region Private Methods
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MainLayout = new SplitContainer();
            TopSplitter = new SplitContainer();
            TitleLabel = new Label();
            ButtonPanel = new FlowLayoutPanel();
            ReloadButton = new Button();
            MoreButton = new Button();
            StreamContainer = new FlowLayoutPanel();
            MainLayout.Panel1.SuspendLayout();
            MainLayout.Panel2.SuspendLayout();
            MainLayout.SuspendLayout();
            TopSplitter.Panel1.SuspendLayout();
            TopSplitter.Panel2.SuspendLayout();
            TopSplitter.SuspendLayout();
            ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLayout
            // 
            MainLayout.Dock = DockStyle.Fill;
            MainLayout.FixedPanel = FixedPanel.Panel1;
            MainLayout.IsSplitterFixed = true;
            MainLayout.Location = new Point(0, 0);
            MainLayout.Name = "MainLayout";
            MainLayout.Orientation = Orientation.Horizontal;
            // 
            // MainLayout.Panel1
            // 
            MainLayout.Panel1.Controls.Add(TopSplitter);
            // 
            // MainLayout.Panel2
            // 
            MainLayout.Panel2.Controls.Add(StreamContainer);
            MainLayout.Size = new Size(750, 500);
            MainLayout.SplitterDistance = 36;
            MainLayout.SplitterWidth = 1;
            MainLayout.TabIndex = 1;
            // 
            // TopSplitter
            // 
            TopSplitter.Dock = DockStyle.Fill;
            TopSplitter.FixedPanel = FixedPanel.Panel2;
            TopSplitter.IsSplitterFixed = true;
            TopSplitter.Location = new Point(0, 0);
            TopSplitter.Name = "TopSplitter";
            // 
            // TopSplitter.Panel1
            // 
            TopSplitter.Panel1.Controls.Add(TitleLabel);
            // 
            // TopSplitter.Panel2
            // 
            TopSplitter.Panel2.Controls.Add(ButtonPanel);
            TopSplitter.Size = new Size(750, 36);
            TopSplitter.SplitterDistance = 614;
            TopSplitter.SplitterWidth = 1;
            TopSplitter.TabIndex = 0;
            // 
            // TitleLabel
            // 
            TitleLabel.AutoEllipsis = true;
            TitleLabel.Dock = DockStyle.Fill;
            TitleLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
            TitleLabel.ForeColor = Color.DimGray;
            TitleLabel.Location = new Point(0, 0);
            TitleLabel.Name = "TitleLabel";
            TitleLabel.Padding = new Padding(6, 6, 0, 0);
            TitleLabel.Size = new Size(614, 36);
            TitleLabel.TabIndex = 1;
            TitleLabel.Text = "Title";
            // 
            // ButtonPanel
            // 
            ButtonPanel.Controls.Add(ReloadButton);
            ButtonPanel.Controls.Add(MoreButton);
            ButtonPanel.Dock = DockStyle.Fill;
            ButtonPanel.FlowDirection = FlowDirection.RightToLeft;
            ButtonPanel.Location = new Point(0, 0);
            ButtonPanel.Name = "ButtonPanel";
            ButtonPanel.Size = new Size(135, 36);
            ButtonPanel.TabIndex = 0;
            // 
            // ReloadButton
            // 
            ReloadButton.BackColor = Color.Indigo;
            ReloadButton.FlatAppearance.BorderSize = 0;
            ReloadButton.FlatStyle = FlatStyle.Flat;
            ReloadButton.ForeColor = Color.White;
            ReloadButton.Location = new Point(80, 6);
            ReloadButton.Margin = new Padding(0, 6, 6, 0);
            ReloadButton.Name = "ReloadButton";
            ReloadButton.Size = new Size(49, 24);
            ReloadButton.TabIndex = 4;
            ReloadButton.Text = "Reload";
            ReloadButton.UseVisualStyleBackColor = false;
            ReloadButton.Click += ReloadButton_Click;
            // 
            // MoreButton
            // 
            MoreButton.BackColor = Color.Indigo;
            MoreButton.FlatAppearance.BorderSize = 0;
            MoreButton.FlatStyle = FlatStyle.Flat;
            MoreButton.ForeColor = SystemColors.Control;
            MoreButton.Location = new Point(7, 6);
            MoreButton.Margin = new Padding(0, 6, 6, 0);
            MoreButton.Name = "MoreButton";
            MoreButton.Size = new Size(67, 24);
            MoreButton.TabIndex = 5;
            MoreButton.Text = "Load More";
            MoreButton.UseVisualStyleBackColor = false;
            MoreButton.Click += MoreButton_Click;
            // 
            // StreamContainer
            // 
            StreamContainer.Dock = DockStyle.Fill;
            StreamContainer.Location = new Point(0, 0);
            StreamContainer.Name = "StreamContainer";
            StreamContainer.Size = new Size(750, 463);
            StreamContainer.TabIndex = 0;
            StreamContainer.MouseEnter += Panel_MouseEnter;
            // 
            // StreamProviderPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(MainLayout);
            this.Name = "StreamProviderPanel";
            this.Size = new Size(750, 500);
            MainLayout.Panel1.ResumeLayout(false);
            MainLayout.Panel2.ResumeLayout(false);
            MainLayout.ResumeLayout(false);
            TopSplitter.Panel1.ResumeLayout(false);
            TopSplitter.Panel2.ResumeLayout(false);
            TopSplitter.ResumeLayout(false);
            ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Private Methods
    }
}
