namespace Clitch.Forms
{
    partial class PlayerForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayerForm));
            this.FormSplitter = new System.Windows.Forms.SplitContainer();
            this.TitleOverlaySplitter = new System.Windows.Forms.SplitContainer();
            this.StreamTitleLabel = new System.Windows.Forms.Label();
            this.StatsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.FollowerCountLabel = new System.Windows.Forms.Label();
            this.FollowersIcon = new System.Windows.Forms.PictureBox();
            this.ViewCountLabel = new System.Windows.Forms.Label();
            this.ViewsIcon = new System.Windows.Forms.PictureBox();
            this.ViewerCountLabel = new System.Windows.Forms.Label();
            this.ViewersIcon = new System.Windows.Forms.PictureBox();
            this.ControlSplitter = new System.Windows.Forms.SplitContainer();
            this.LeftControlPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.PauseIcon = new System.Windows.Forms.PictureBox();
            this.MuteIcon = new System.Windows.Forms.PictureBox();
            this.VolumeSlider = new System.Windows.Forms.TrackBar();
            this.RightControlPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.FullscreenIcon = new System.Windows.Forms.PictureBox();
            this.ChatIcon = new System.Windows.Forms.PictureBox();
            this.FormSplitter.Panel1.SuspendLayout();
            this.FormSplitter.SuspendLayout();
            this.TitleOverlaySplitter.Panel1.SuspendLayout();
            this.TitleOverlaySplitter.Panel2.SuspendLayout();
            this.TitleOverlaySplitter.SuspendLayout();
            this.StatsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FollowersIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewsIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewersIcon)).BeginInit();
            this.ControlSplitter.Panel1.SuspendLayout();
            this.ControlSplitter.Panel2.SuspendLayout();
            this.ControlSplitter.SuspendLayout();
            this.LeftControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PauseIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MuteIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeSlider)).BeginInit();
            this.RightControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FullscreenIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChatIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // FormSplitter
            // 
            this.FormSplitter.BackColor = System.Drawing.Color.Black;
            this.FormSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.FormSplitter.IsSplitterFixed = true;
            this.FormSplitter.Location = new System.Drawing.Point(0, 0);
            this.FormSplitter.Name = "FormSplitter";
            this.FormSplitter.Panel1.Controls.Add(this.TitleOverlaySplitter);
            this.FormSplitter.Panel1.Controls.Add(this.ControlSplitter);
            this.FormSplitter.Size = new System.Drawing.Size(984, 561);
            this.FormSplitter.SplitterDistance = 640;
            this.FormSplitter.SplitterWidth = 1;
            this.FormSplitter.TabIndex = 0;
            // 
            // TitleOverlaySplitter
            // 
            this.TitleOverlaySplitter.BackColor = System.Drawing.Color.Black;
            this.TitleOverlaySplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitleOverlaySplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.TitleOverlaySplitter.IsSplitterFixed = true;
            this.TitleOverlaySplitter.Location = new System.Drawing.Point(0, 0);
            this.TitleOverlaySplitter.Name = "TitleOverlaySplitter";
            this.TitleOverlaySplitter.Panel1.Controls.Add(this.StreamTitleLabel);
            this.TitleOverlaySplitter.Panel2.Controls.Add(this.StatsPanel);
            this.TitleOverlaySplitter.Size = new System.Drawing.Size(643, 40);
            this.TitleOverlaySplitter.SplitterDistance = 350;
            this.TitleOverlaySplitter.SplitterWidth = 1;
            this.TitleOverlaySplitter.TabIndex = 2;
            this.TitleOverlaySplitter.Visible = false;
            // 
            // StreamTitleLabel
            // 
            this.StreamTitleLabel.AutoEllipsis = true;
            this.StreamTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StreamTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StreamTitleLabel.ForeColor = System.Drawing.Color.White;
            this.StreamTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.StreamTitleLabel.Name = "StreamTitleLabel";
            this.StreamTitleLabel.Padding = new System.Windows.Forms.Padding(3, 12, 3, 12);
            this.StreamTitleLabel.Size = new System.Drawing.Size(350, 40);
            this.StreamTitleLabel.TabIndex = 0;
            this.StreamTitleLabel.Text = "Status";
            // 
            // StatsPanel
            // 
            this.StatsPanel.Controls.Add(this.FollowerCountLabel);
            this.StatsPanel.Controls.Add(this.FollowersIcon);
            this.StatsPanel.Controls.Add(this.ViewCountLabel);
            this.StatsPanel.Controls.Add(this.ViewsIcon);
            this.StatsPanel.Controls.Add(this.ViewerCountLabel);
            this.StatsPanel.Controls.Add(this.ViewersIcon);
            this.StatsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatsPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.StatsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatsPanel.ForeColor = System.Drawing.Color.White;
            this.StatsPanel.Location = new System.Drawing.Point(0, 0);
            this.StatsPanel.Name = "StatsPanel";
            this.StatsPanel.Size = new System.Drawing.Size(292, 40);
            this.StatsPanel.TabIndex = 0;
            // 
            // FollowerCountLabel
            // 
            this.FollowerCountLabel.AutoSize = true;
            this.FollowerCountLabel.Location = new System.Drawing.Point(274, 12);
            this.FollowerCountLabel.Margin = new System.Windows.Forms.Padding(0, 12, 3, 12);
            this.FollowerCountLabel.Name = "FollowerCountLabel";
            this.FollowerCountLabel.Size = new System.Drawing.Size(15, 16);
            this.FollowerCountLabel.TabIndex = 0;
            this.FollowerCountLabel.Text = "0";
            // 
            // FollowersIcon
            // 
            this.FollowersIcon.Image = global::Clitch.Properties.Resources.Followers;
            this.FollowersIcon.Location = new System.Drawing.Point(258, 12);
            this.FollowersIcon.Margin = new System.Windows.Forms.Padding(3, 12, 0, 12);
            this.FollowersIcon.Name = "FollowersIcon";
            this.FollowersIcon.Size = new System.Drawing.Size(16, 16);
            this.FollowersIcon.TabIndex = 1;
            this.FollowersIcon.TabStop = false;
            // 
            // ViewCountLabel
            // 
            this.ViewCountLabel.AutoSize = true;
            this.ViewCountLabel.Location = new System.Drawing.Point(237, 12);
            this.ViewCountLabel.Margin = new System.Windows.Forms.Padding(0, 12, 3, 12);
            this.ViewCountLabel.Name = "ViewCountLabel";
            this.ViewCountLabel.Size = new System.Drawing.Size(15, 16);
            this.ViewCountLabel.TabIndex = 2;
            this.ViewCountLabel.Text = "0";
            // 
            // ViewsIcon
            // 
            this.ViewsIcon.Image = global::Clitch.Properties.Resources.TotalViews;
            this.ViewsIcon.Location = new System.Drawing.Point(221, 12);
            this.ViewsIcon.Margin = new System.Windows.Forms.Padding(3, 12, 0, 12);
            this.ViewsIcon.Name = "ViewsIcon";
            this.ViewsIcon.Size = new System.Drawing.Size(16, 16);
            this.ViewsIcon.TabIndex = 3;
            this.ViewsIcon.TabStop = false;
            // 
            // ViewerCountLabel
            // 
            this.ViewerCountLabel.AutoSize = true;
            this.ViewerCountLabel.Location = new System.Drawing.Point(200, 12);
            this.ViewerCountLabel.Margin = new System.Windows.Forms.Padding(0, 12, 3, 12);
            this.ViewerCountLabel.Name = "ViewerCountLabel";
            this.ViewerCountLabel.Size = new System.Drawing.Size(15, 16);
            this.ViewerCountLabel.TabIndex = 4;
            this.ViewerCountLabel.Text = "0";
            // 
            // ViewersIcon
            // 
            this.ViewersIcon.Image = global::Clitch.Properties.Resources.Viewers;
            this.ViewersIcon.Location = new System.Drawing.Point(184, 12);
            this.ViewersIcon.Margin = new System.Windows.Forms.Padding(3, 12, 0, 12);
            this.ViewersIcon.Name = "ViewersIcon";
            this.ViewersIcon.Size = new System.Drawing.Size(16, 16);
            this.ViewersIcon.TabIndex = 5;
            this.ViewersIcon.TabStop = false;
            // 
            // ControlSplitter
            // 
            this.ControlSplitter.BackColor = System.Drawing.Color.Black;
            this.ControlSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ControlSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ControlSplitter.IsSplitterFixed = true;
            this.ControlSplitter.Location = new System.Drawing.Point(0, 521);
            this.ControlSplitter.Name = "ControlSplitter";
            this.ControlSplitter.Panel1.Controls.Add(this.LeftControlPanel);
            this.ControlSplitter.Panel2.Controls.Add(this.RightControlPanel);
            this.ControlSplitter.Size = new System.Drawing.Size(643, 40);
            this.ControlSplitter.SplitterDistance = 509;
            this.ControlSplitter.SplitterWidth = 1;
            this.ControlSplitter.TabIndex = 1;
            this.ControlSplitter.Visible = false;
            // 
            // LeftControlPanel
            // 
            this.LeftControlPanel.BackColor = System.Drawing.Color.Black;
            this.LeftControlPanel.Controls.Add(this.PauseIcon);
            this.LeftControlPanel.Controls.Add(this.MuteIcon);
            this.LeftControlPanel.Controls.Add(this.VolumeSlider);
            this.LeftControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftControlPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftControlPanel.Name = "LeftControlPanel";
            this.LeftControlPanel.Size = new System.Drawing.Size(509, 40);
            this.LeftControlPanel.TabIndex = 0;
            // 
            // PauseIcon
            // 
            this.PauseIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PauseIcon.Image = global::Clitch.Properties.Resources.Pause;
            this.PauseIcon.Location = new System.Drawing.Point(6, 6);
            this.PauseIcon.Margin = new System.Windows.Forms.Padding(6);
            this.PauseIcon.Name = "PauseIcon";
            this.PauseIcon.Size = new System.Drawing.Size(28, 28);
            this.PauseIcon.TabIndex = 0;
            this.PauseIcon.TabStop = false;
            this.PauseIcon.Click += new System.EventHandler(this.PauseIcon_Click);
            // 
            // MuteIcon
            // 
            this.MuteIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MuteIcon.Image = global::Clitch.Properties.Resources.Mute;
            this.MuteIcon.Location = new System.Drawing.Point(40, 6);
            this.MuteIcon.Margin = new System.Windows.Forms.Padding(0, 6, 6, 6);
            this.MuteIcon.Name = "MuteIcon";
            this.MuteIcon.Size = new System.Drawing.Size(28, 28);
            this.MuteIcon.TabIndex = 1;
            this.MuteIcon.TabStop = false;
            this.MuteIcon.Click += new System.EventHandler(this.MuteIcon_Click);
            // 
            // VolumeSlider
            // 
            this.VolumeSlider.AutoSize = false;
            this.VolumeSlider.Cursor = System.Windows.Forms.Cursors.Hand;
            this.VolumeSlider.Location = new System.Drawing.Point(74, 9);
            this.VolumeSlider.Margin = new System.Windows.Forms.Padding(0, 9, 6, 3);
            this.VolumeSlider.Maximum = 100;
            this.VolumeSlider.Name = "VolumeSlider";
            this.VolumeSlider.Size = new System.Drawing.Size(100, 28);
            this.VolumeSlider.TabIndex = 2;
            this.VolumeSlider.TickFrequency = 5;
            this.VolumeSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.VolumeSlider.Value = 100;
            this.VolumeSlider.ValueChanged += new System.EventHandler(this.VolumeSlider_ValueChanged);
            // 
            // RightControlPanel
            // 
            this.RightControlPanel.Controls.Add(this.FullscreenIcon);
            this.RightControlPanel.Controls.Add(this.ChatIcon);
            this.RightControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RightControlPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.RightControlPanel.Location = new System.Drawing.Point(0, 0);
            this.RightControlPanel.Name = "RightControlPanel";
            this.RightControlPanel.Size = new System.Drawing.Size(133, 40);
            this.RightControlPanel.TabIndex = 0;
            // 
            // FullscreenIcon
            // 
            this.FullscreenIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FullscreenIcon.Image = global::Clitch.Properties.Resources.EnableFullscreen;
            this.FullscreenIcon.Location = new System.Drawing.Point(99, 6);
            this.FullscreenIcon.Margin = new System.Windows.Forms.Padding(6);
            this.FullscreenIcon.Name = "FullscreenIcon";
            this.FullscreenIcon.Size = new System.Drawing.Size(28, 28);
            this.FullscreenIcon.TabIndex = 0;
            this.FullscreenIcon.TabStop = false;
            this.FullscreenIcon.Click += new System.EventHandler(this.FullscreenIcon_Click);
            // 
            // ChatIcon
            // 
            this.ChatIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ChatIcon.Image = global::Clitch.Properties.Resources.EnableChat;
            this.ChatIcon.Location = new System.Drawing.Point(65, 6);
            this.ChatIcon.Margin = new System.Windows.Forms.Padding(6, 6, 0, 6);
            this.ChatIcon.Name = "ChatIcon";
            this.ChatIcon.Size = new System.Drawing.Size(28, 28);
            this.ChatIcon.TabIndex = 1;
            this.ChatIcon.TabStop = false;
            this.ChatIcon.Click += new System.EventHandler(this.ChatIcon_Click);
            // 
            // PlayerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.FormSplitter);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "PlayerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Clitch Player";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PlayerForm_KeyDown);
            this.FormSplitter.Panel1.ResumeLayout(false);
            this.FormSplitter.ResumeLayout(false);
            this.TitleOverlaySplitter.Panel1.ResumeLayout(false);
            this.TitleOverlaySplitter.Panel2.ResumeLayout(false);
            this.TitleOverlaySplitter.ResumeLayout(false);
            this.StatsPanel.ResumeLayout(false);
            this.StatsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FollowersIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewsIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewersIcon)).EndInit();
            this.ControlSplitter.Panel1.ResumeLayout(false);
            this.ControlSplitter.Panel2.ResumeLayout(false);
            this.ControlSplitter.ResumeLayout(false);
            this.LeftControlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PauseIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MuteIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeSlider)).EndInit();
            this.RightControlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FullscreenIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChatIcon)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer FormSplitter;
        private System.Windows.Forms.FlowLayoutPanel LeftControlPanel;
        private System.Windows.Forms.PictureBox PauseIcon;
        private System.Windows.Forms.PictureBox MuteIcon;
        private System.Windows.Forms.TrackBar VolumeSlider;
        private System.Windows.Forms.SplitContainer ControlSplitter;
        private System.Windows.Forms.PictureBox FullscreenIcon;
        private System.Windows.Forms.SplitContainer TitleOverlaySplitter;
        private System.Windows.Forms.FlowLayoutPanel StatsPanel;
        private System.Windows.Forms.Label FollowerCountLabel;
        private System.Windows.Forms.PictureBox FollowersIcon;
        private System.Windows.Forms.FlowLayoutPanel RightControlPanel;
        private System.Windows.Forms.Label ViewCountLabel;
        private System.Windows.Forms.PictureBox ViewsIcon;
        private System.Windows.Forms.Label ViewerCountLabel;
        private System.Windows.Forms.PictureBox ViewersIcon;
        private System.Windows.Forms.Label StreamTitleLabel;
        private System.Windows.Forms.PictureBox ChatIcon;
    }
}
