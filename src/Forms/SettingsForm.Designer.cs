using System.Windows.Forms;

namespace Clitch.Forms
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ApplicationUpdateButton = new System.Windows.Forms.Button();
            this.VersionsLabel = new System.Windows.Forms.Label();
            this.GameBatchSizeSelector = new System.Windows.Forms.ComboBox();
            this.StreamBatchSizeSelector = new System.Windows.Forms.ComboBox();
            this.DefaultQualitySelector = new System.Windows.Forms.ComboBox();
            this.StartupUpdateCheckBox = new System.Windows.Forms.CheckBox();
            this.TwitchUserNameBox = new System.Windows.Forms.TextBox();
            this.TwitchOAuthTokenBox = new System.Windows.Forms.TextBox();
            this.OAuthGeneratorLink = new System.Windows.Forms.LinkLabel();
            this.AutoReloadIntervalSelector = new System.Windows.Forms.ComboBox();
            this.AutoReloadCheckBox = new System.Windows.Forms.CheckBox();
            this.TabContainer = new System.Windows.Forms.TabControl();
            this.GeneralTab = new System.Windows.Forms.TabPage();
            this.TwitchTab = new System.Windows.Forms.TabPage();
            this.StreamOfflineNotificationCheckBox = new System.Windows.Forms.CheckBox();
            this.StreamGameChangeNotificationCheckBox = new System.Windows.Forms.CheckBox();
            this.StreamOnlineNotificationCheckBox = new System.Windows.Forms.CheckBox();
            this.FollowedChannelTrackIntervalSelector = new System.Windows.Forms.ComboBox();
            this.FollowedChannelsUpdateButton = new System.Windows.Forms.Button();
            this.FollowedChannelsListBox = new System.Windows.Forms.ListBox();
            System.Windows.Forms.Label generalLabel1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label twitchLabel1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label twitchLabel2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label twitchLabel3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label generalLabel11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label twitchLabel4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label twitchLabel5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label twitchLabel6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label twitchLabel7 = new System.Windows.Forms.Label();
            this.TabContainer.SuspendLayout();
            this.GeneralTab.SuspendLayout();
            this.TwitchTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // generalLabel1
            // 
            generalLabel1.AutoSize = true;
            generalLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel1.Location = new System.Drawing.Point(8, 10);
            generalLabel1.Name = "generalLabel1";
            generalLabel1.Size = new System.Drawing.Size(59, 13);
            generalLabel1.TabIndex = 4;
            generalLabel1.Text = "Versions:";
            // 
            // generalLabel5
            // 
            generalLabel5.AutoSize = true;
            generalLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel5.Location = new System.Drawing.Point(8, 112);
            generalLabel5.Name = "generalLabel5";
            generalLabel5.Size = new System.Drawing.Size(105, 13);
            generalLabel5.TabIndex = 8;
            generalLabel5.Text = "Game batch size:";
            // 
            // generalLabel7
            // 
            generalLabel7.AutoSize = true;
            generalLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel7.Location = new System.Drawing.Point(8, 160);
            generalLabel7.Name = "generalLabel7";
            generalLabel7.Size = new System.Drawing.Size(112, 13);
            generalLabel7.TabIndex = 10;
            generalLabel7.Text = "Stream batch size:";
            // 
            // generalLabel6
            // 
            generalLabel6.AutoSize = true;
            generalLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel6.Location = new System.Drawing.Point(146, 133);
            generalLabel6.Name = "generalLabel6";
            generalLabel6.Size = new System.Drawing.Size(246, 13);
            generalLabel6.TabIndex = 11;
            generalLabel6.Text = "(Determines how many games are loaded at once.)";
            // 
            // generalLabel8
            // 
            generalLabel8.AutoSize = true;
            generalLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel8.Location = new System.Drawing.Point(146, 181);
            generalLabel8.Name = "generalLabel8";
            generalLabel8.Size = new System.Drawing.Size(251, 13);
            generalLabel8.TabIndex = 12;
            generalLabel8.Text = "(Determines how many streams are loaded at once.)";
            // 
            // generalLabel3
            // 
            generalLabel3.AutoSize = true;
            generalLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel3.Location = new System.Drawing.Point(8, 64);
            generalLabel3.Name = "generalLabel3";
            generalLabel3.Size = new System.Drawing.Size(93, 13);
            generalLabel3.TabIndex = 14;
            generalLabel3.Text = "Default quality:";
            // 
            // generalLabel4
            // 
            generalLabel4.AutoSize = true;
            generalLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel4.Location = new System.Drawing.Point(146, 85);
            generalLabel4.Name = "generalLabel4";
            generalLabel4.Size = new System.Drawing.Size(266, 13);
            generalLabel4.TabIndex = 15;
            generalLabel4.Text = "(Will be preselected in a stream detail view if available.)";
            // 
            // generalLabel2
            // 
            generalLabel2.AutoSize = true;
            generalLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel2.Location = new System.Drawing.Point(8, 37);
            generalLabel2.Name = "generalLabel2";
            generalLabel2.Size = new System.Drawing.Size(58, 13);
            generalLabel2.TabIndex = 16;
            generalLabel2.Text = "Updates:";
            // 
            // twitchLabel1
            // 
            twitchLabel1.AutoSize = true;
            twitchLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            twitchLabel1.Location = new System.Drawing.Point(8, 10);
            twitchLabel1.Name = "twitchLabel1";
            twitchLabel1.Size = new System.Drawing.Size(107, 13);
            twitchLabel1.TabIndex = 18;
            twitchLabel1.Text = "Twitch username:";
            // 
            // twitchLabel2
            // 
            twitchLabel2.AutoSize = true;
            twitchLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            twitchLabel2.Location = new System.Drawing.Point(146, 30);
            twitchLabel2.Name = "twitchLabel2";
            twitchLabel2.Size = new System.Drawing.Size(341, 13);
            twitchLabel2.TabIndex = 20;
            twitchLabel2.Text = "(Used to connect to Twitch chat and to look up your followed streams.)";
            // 
            // twitchLabel3
            // 
            twitchLabel3.AutoSize = true;
            twitchLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            twitchLabel3.Location = new System.Drawing.Point(8, 57);
            twitchLabel3.Name = "twitchLabel3";
            twitchLabel3.Size = new System.Drawing.Size(124, 13);
            twitchLabel3.TabIndex = 21;
            twitchLabel3.Text = "Twitch OAuth token:";
            // 
            // generalLabel9
            // 
            generalLabel9.AutoSize = true;
            generalLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            generalLabel9.Location = new System.Drawing.Point(8, 208);
            generalLabel9.Name = "generalLabel9";
            generalLabel9.Size = new System.Drawing.Size(81, 13);
            generalLabel9.TabIndex = 25;
            generalLabel9.Text = "Auto-Reload:";
            // 
            // generalLabel10
            // 
            generalLabel10.AutoSize = true;
            generalLabel10.Location = new System.Drawing.Point(166, 233);
            generalLabel10.Name = "generalLabel10";
            generalLabel10.Size = new System.Drawing.Size(77, 13);
            generalLabel10.TabIndex = 27;
            generalLabel10.Text = "windows every";
            // 
            // generalLabel11
            // 
            generalLabel11.AutoSize = true;
            generalLabel11.Location = new System.Drawing.Point(305, 233);
            generalLabel11.Name = "generalLabel11";
            generalLabel11.Size = new System.Drawing.Size(43, 13);
            generalLabel11.TabIndex = 30;
            generalLabel11.Text = "minutes";
            // 
            // twitchLabel4
            // 
            twitchLabel4.AutoSize = true;
            twitchLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            twitchLabel4.Location = new System.Drawing.Point(8, 104);
            twitchLabel4.Name = "twitchLabel4";
            twitchLabel4.Size = new System.Drawing.Size(117, 13);
            twitchLabel4.TabIndex = 25;
            twitchLabel4.Text = "Followed Channels:";
            // 
            // twitchLabel5
            // 
            twitchLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            twitchLabel5.Location = new System.Drawing.Point(405, 104);
            twitchLabel5.Name = "twitchLabel5";
            twitchLabel5.Size = new System.Drawing.Size(133, 108);
            twitchLabel5.TabIndex = 28;
            twitchLabel5.Text = "(These are the channels you follow. If this list is incomplete or you changed the Twitch username setting, use the Update button to reload the list of your followed streams from Twitch.)";
            // 
            // twitchLabel6
            // 
            twitchLabel6.AutoSize = true;
            twitchLabel6.Location = new System.Drawing.Point(146, 252);
            twitchLabel6.Name = "twitchLabel6";
            twitchLabel6.Size = new System.Drawing.Size(257, 13);
            twitchLabel6.TabIndex = 29;
            twitchLabel6.Text = "Check for status changes of followed channels every";
            // 
            // twitchLabel7
            // 
            twitchLabel7.AutoSize = true;
            twitchLabel7.Location = new System.Drawing.Point(465, 252);
            twitchLabel7.Name = "twitchLabel7";
            twitchLabel7.Size = new System.Drawing.Size(43, 13);
            twitchLabel7.TabIndex = 31;
            twitchLabel7.Text = "minutes";
            // 
            // ApplicationUpdateButton
            // 
            this.ApplicationUpdateButton.Location = new System.Drawing.Point(436, 32);
            this.ApplicationUpdateButton.Name = "ApplicationUpdateButton";
            this.ApplicationUpdateButton.Size = new System.Drawing.Size(100, 23);
            this.ApplicationUpdateButton.TabIndex = 5;
            this.ApplicationUpdateButton.Text = "Check now";
            this.ApplicationUpdateButton.UseVisualStyleBackColor = true;
            this.ApplicationUpdateButton.Click += new System.EventHandler(this.ApplicationUpdateButton_Click);
            // 
            // VersionsLabel
            // 
            this.VersionsLabel.Location = new System.Drawing.Point(146, 10);
            this.VersionsLabel.Name = "VersionsLabel";
            this.VersionsLabel.Size = new System.Drawing.Size(260, 13);
            this.VersionsLabel.TabIndex = 6;
            this.VersionsLabel.Text = "(Versions)";
            // 
            // GameBatchSizeSelector
            // 
            this.GameBatchSizeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GameBatchSizeSelector.FormattingEnabled = true;
            this.GameBatchSizeSelector.Location = new System.Drawing.Point(149, 109);
            this.GameBatchSizeSelector.Name = "GameBatchSizeSelector";
            this.GameBatchSizeSelector.Size = new System.Drawing.Size(50, 21);
            this.GameBatchSizeSelector.TabIndex = 7;
            // 
            // StreamBatchSizeSelector
            // 
            this.StreamBatchSizeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StreamBatchSizeSelector.FormattingEnabled = true;
            this.StreamBatchSizeSelector.Location = new System.Drawing.Point(149, 157);
            this.StreamBatchSizeSelector.Name = "StreamBatchSizeSelector";
            this.StreamBatchSizeSelector.Size = new System.Drawing.Size(50, 21);
            this.StreamBatchSizeSelector.TabIndex = 9;
            // 
            // DefaultQualitySelector
            // 
            this.DefaultQualitySelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DefaultQualitySelector.FormattingEnabled = true;
            this.DefaultQualitySelector.Location = new System.Drawing.Point(149, 61);
            this.DefaultQualitySelector.Name = "DefaultQualitySelector";
            this.DefaultQualitySelector.Size = new System.Drawing.Size(100, 21);
            this.DefaultQualitySelector.TabIndex = 13;
            // 
            // StartupUpdateCheckBox
            // 
            this.StartupUpdateCheckBox.AutoSize = true;
            this.StartupUpdateCheckBox.Location = new System.Drawing.Point(149, 36);
            this.StartupUpdateCheckBox.Name = "StartupUpdateCheckBox";
            this.StartupUpdateCheckBox.Size = new System.Drawing.Size(281, 17);
            this.StartupUpdateCheckBox.TabIndex = 17;
            this.StartupUpdateCheckBox.Text = "Automatically check for updates on application startup";
            this.StartupUpdateCheckBox.UseVisualStyleBackColor = true;
            // 
            // TwitchUserNameBox
            // 
            this.TwitchUserNameBox.Location = new System.Drawing.Point(149, 7);
            this.TwitchUserNameBox.Name = "TwitchUserNameBox";
            this.TwitchUserNameBox.Size = new System.Drawing.Size(250, 20);
            this.TwitchUserNameBox.TabIndex = 19;
            // 
            // TwitchOAuthTokenBox
            // 
            this.TwitchOAuthTokenBox.Location = new System.Drawing.Point(149, 54);
            this.TwitchOAuthTokenBox.Name = "TwitchOAuthTokenBox";
            this.TwitchOAuthTokenBox.Size = new System.Drawing.Size(250, 20);
            this.TwitchOAuthTokenBox.TabIndex = 22;
            // 
            // OAuthGeneratorLink
            // 
            this.OAuthGeneratorLink.AutoSize = true;
            this.OAuthGeneratorLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OAuthGeneratorLink.LinkArea = new System.Windows.Forms.LinkArea(46, 4);
            this.OAuthGeneratorLink.Location = new System.Drawing.Point(149, 77);
            this.OAuthGeneratorLink.Name = "OAuthGeneratorLink";
            this.OAuthGeneratorLink.Size = new System.Drawing.Size(270, 17);
            this.OAuthGeneratorLink.TabIndex = 24;
            this.OAuthGeneratorLink.TabStop = true;
            this.OAuthGeneratorLink.Text = "(Used to connect to Twitch chat. Generate one here.)";
            this.OAuthGeneratorLink.UseCompatibleTextRendering = true;
            this.OAuthGeneratorLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OAuthGeneratorLink_LinkClicked);
            // 
            // AutoReloadIntervalSelector
            // 
            this.AutoReloadIntervalSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AutoReloadIntervalSelector.FormattingEnabled = true;
            this.AutoReloadIntervalSelector.Location = new System.Drawing.Point(249, 230);
            this.AutoReloadIntervalSelector.Name = "AutoReloadIntervalSelector";
            this.AutoReloadIntervalSelector.Size = new System.Drawing.Size(50, 21);
            this.AutoReloadIntervalSelector.TabIndex = 28;
            // 
            // AutoReloadCheckBox
            // 
            this.AutoReloadCheckBox.AutoSize = true;
            this.AutoReloadCheckBox.Location = new System.Drawing.Point(149, 207);
            this.AutoReloadCheckBox.Name = "AutoReloadCheckBox";
            this.AutoReloadCheckBox.Size = new System.Drawing.Size(392, 17);
            this.AutoReloadCheckBox.TabIndex = 29;
            this.AutoReloadCheckBox.Text = "Automatically reload the game list, stream list, stream details and stats in playe" +
    "r";
            this.AutoReloadCheckBox.UseVisualStyleBackColor = true;
            // 
            // TabContainer
            // 
            this.TabContainer.Controls.Add(this.GeneralTab);
            this.TabContainer.Controls.Add(this.TwitchTab);
            this.TabContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabContainer.Location = new System.Drawing.Point(0, 0);
            this.TabContainer.Name = "TabContainer";
            this.TabContainer.SelectedIndex = 0;
            this.TabContainer.Size = new System.Drawing.Size(554, 391);
            this.TabContainer.TabIndex = 31;
            // 
            // GeneralTab
            // 
            this.GeneralTab.Controls.Add(generalLabel1);
            this.GeneralTab.Controls.Add(generalLabel11);
            this.GeneralTab.Controls.Add(this.ApplicationUpdateButton);
            this.GeneralTab.Controls.Add(this.AutoReloadCheckBox);
            this.GeneralTab.Controls.Add(this.VersionsLabel);
            this.GeneralTab.Controls.Add(this.AutoReloadIntervalSelector);
            this.GeneralTab.Controls.Add(this.GameBatchSizeSelector);
            this.GeneralTab.Controls.Add(generalLabel10);
            this.GeneralTab.Controls.Add(generalLabel5);
            this.GeneralTab.Controls.Add(generalLabel9);
            this.GeneralTab.Controls.Add(this.StreamBatchSizeSelector);
            this.GeneralTab.Controls.Add(generalLabel7);
            this.GeneralTab.Controls.Add(generalLabel6);
            this.GeneralTab.Controls.Add(generalLabel8);
            this.GeneralTab.Controls.Add(this.DefaultQualitySelector);
            this.GeneralTab.Controls.Add(generalLabel3);
            this.GeneralTab.Controls.Add(generalLabel4);
            this.GeneralTab.Controls.Add(this.StartupUpdateCheckBox);
            this.GeneralTab.Controls.Add(generalLabel2);
            this.GeneralTab.Location = new System.Drawing.Point(4, 22);
            this.GeneralTab.Name = "GeneralTab";
            this.GeneralTab.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralTab.Size = new System.Drawing.Size(546, 365);
            this.GeneralTab.TabIndex = 0;
            this.GeneralTab.Text = "General";
            this.GeneralTab.UseVisualStyleBackColor = true;
            // 
            // TwitchTab
            // 
            this.TwitchTab.Controls.Add(this.StreamOfflineNotificationCheckBox);
            this.TwitchTab.Controls.Add(this.StreamGameChangeNotificationCheckBox);
            this.TwitchTab.Controls.Add(this.StreamOnlineNotificationCheckBox);
            this.TwitchTab.Controls.Add(twitchLabel7);
            this.TwitchTab.Controls.Add(this.FollowedChannelTrackIntervalSelector);
            this.TwitchTab.Controls.Add(twitchLabel6);
            this.TwitchTab.Controls.Add(twitchLabel5);
            this.TwitchTab.Controls.Add(this.FollowedChannelsUpdateButton);
            this.TwitchTab.Controls.Add(this.FollowedChannelsListBox);
            this.TwitchTab.Controls.Add(twitchLabel4);
            this.TwitchTab.Controls.Add(twitchLabel1);
            this.TwitchTab.Controls.Add(this.OAuthGeneratorLink);
            this.TwitchTab.Controls.Add(this.TwitchUserNameBox);
            this.TwitchTab.Controls.Add(this.TwitchOAuthTokenBox);
            this.TwitchTab.Controls.Add(twitchLabel2);
            this.TwitchTab.Controls.Add(twitchLabel3);
            this.TwitchTab.Location = new System.Drawing.Point(4, 22);
            this.TwitchTab.Name = "TwitchTab";
            this.TwitchTab.Padding = new System.Windows.Forms.Padding(3);
            this.TwitchTab.Size = new System.Drawing.Size(546, 365);
            this.TwitchTab.TabIndex = 1;
            this.TwitchTab.Text = "Twitch";
            this.TwitchTab.UseVisualStyleBackColor = true;
            // 
            // StreamOfflineNotificationCheckBox
            // 
            this.StreamOfflineNotificationCheckBox.AutoSize = true;
            this.StreamOfflineNotificationCheckBox.Location = new System.Drawing.Point(149, 333);
            this.StreamOfflineNotificationCheckBox.Name = "StreamOfflineNotificationCheckBox";
            this.StreamOfflineNotificationCheckBox.Size = new System.Drawing.Size(292, 17);
            this.StreamOfflineNotificationCheckBox.TabIndex = 34;
            this.StreamOfflineNotificationCheckBox.Text = "Show a notification if a followed channel stops streaming";
            this.StreamOfflineNotificationCheckBox.UseVisualStyleBackColor = true;
            // 
            // StreamGameChangeNotificationCheckBox
            // 
            this.StreamGameChangeNotificationCheckBox.AutoSize = true;
            this.StreamGameChangeNotificationCheckBox.Location = new System.Drawing.Point(149, 306);
            this.StreamGameChangeNotificationCheckBox.Name = "StreamGameChangeNotificationCheckBox";
            this.StreamGameChangeNotificationCheckBox.Size = new System.Drawing.Size(332, 17);
            this.StreamGameChangeNotificationCheckBox.TabIndex = 33;
            this.StreamGameChangeNotificationCheckBox.Text = "Show a notification if an online followed stream changes its game";
            this.StreamGameChangeNotificationCheckBox.UseVisualStyleBackColor = true;
            // 
            // StreamOnlineNotificationCheckBox
            // 
            this.StreamOnlineNotificationCheckBox.AutoSize = true;
            this.StreamOnlineNotificationCheckBox.Location = new System.Drawing.Point(149, 279);
            this.StreamOnlineNotificationCheckBox.Name = "StreamOnlineNotificationCheckBox";
            this.StreamOnlineNotificationCheckBox.Size = new System.Drawing.Size(292, 17);
            this.StreamOnlineNotificationCheckBox.TabIndex = 32;
            this.StreamOnlineNotificationCheckBox.Text = "Show a notification if a followed channel starts streaming";
            this.StreamOnlineNotificationCheckBox.UseVisualStyleBackColor = true;
            // 
            // FollowedChannelTrackIntervalSelector
            // 
            this.FollowedChannelTrackIntervalSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FollowedChannelTrackIntervalSelector.FormattingEnabled = true;
            this.FollowedChannelTrackIntervalSelector.Location = new System.Drawing.Point(409, 249);
            this.FollowedChannelTrackIntervalSelector.Name = "FollowedChannelTrackIntervalSelector";
            this.FollowedChannelTrackIntervalSelector.Size = new System.Drawing.Size(50, 21);
            this.FollowedChannelTrackIntervalSelector.TabIndex = 30;
            // 
            // FollowedChannelsUpdateButton
            // 
            this.FollowedChannelsUpdateButton.Location = new System.Drawing.Point(405, 215);
            this.FollowedChannelsUpdateButton.Name = "FollowedChannelsUpdateButton";
            this.FollowedChannelsUpdateButton.Size = new System.Drawing.Size(133, 23);
            this.FollowedChannelsUpdateButton.TabIndex = 27;
            this.FollowedChannelsUpdateButton.Text = "Update";
            this.FollowedChannelsUpdateButton.UseVisualStyleBackColor = true;
            this.FollowedChannelsUpdateButton.Click += new System.EventHandler(this.FollowedChannelsUpdateButton_Click);
            // 
            // FollowedChannelsListBox
            // 
            this.FollowedChannelsListBox.FormattingEnabled = true;
            this.FollowedChannelsListBox.Location = new System.Drawing.Point(149, 104);
            this.FollowedChannelsListBox.Name = "FollowedChannelsListBox";
            this.FollowedChannelsListBox.Size = new System.Drawing.Size(250, 134);
            this.FollowedChannelsListBox.TabIndex = 26;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(554, 391);
            this.Controls.Add(this.TabContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.TabContainer.ResumeLayout(false);
            this.GeneralTab.ResumeLayout(false);
            this.GeneralTab.PerformLayout();
            this.TwitchTab.ResumeLayout(false);
            this.TwitchTab.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Button ApplicationUpdateButton;
        private Label VersionsLabel;
        private ComboBox GameBatchSizeSelector;
        private ComboBox StreamBatchSizeSelector;
        private ComboBox DefaultQualitySelector;
        private CheckBox StartupUpdateCheckBox;
        private TextBox TwitchUserNameBox;
        private TextBox TwitchOAuthTokenBox;
        private LinkLabel OAuthGeneratorLink;
        private ComboBox AutoReloadIntervalSelector;
        private CheckBox AutoReloadCheckBox;
        private TabControl TabContainer;
        private TabPage GeneralTab;
        private TabPage TwitchTab;
        private Button FollowedChannelsUpdateButton;
        private ListBox FollowedChannelsListBox;
        private ComboBox FollowedChannelTrackIntervalSelector;
        private CheckBox StreamOfflineNotificationCheckBox;
        private CheckBox StreamGameChangeNotificationCheckBox;
        private CheckBox StreamOnlineNotificationCheckBox;
    }
}
