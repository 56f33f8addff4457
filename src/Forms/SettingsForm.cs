/*
 * Binds the settings dialog's controls to ValidatedSettings entries and writes each change back as
 * the user makes it, so there is no separate save step. Load fills every control through the
 * Populate helpers, which set the starting value and then attach a handler that copies the
 * control's value into its setting. Text boxes write back only on Leave, so FormClosing pulls
 * focus off the active control to flush a pending edit. The auto-reload checkbox and interval
 * selector share ReloadInterval, where zero means disabled, and two buttons reload followed
 * channels and run the updater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Clitch.Settings;
using Clitch.Streamlink;
using Clitch.Twitch;
using Clitch.Updater;
using Clitch.Utils;

namespace Clitch.Forms
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Passed to Process.Start when the link area of OAuthGeneratorLink is clicked.
        /// </summary>
        private const string OAUTH_TOKEN_GENERATOR_URL = "https://twitchapps.com/tmi/";

        public SettingsForm()
        {
            InitializeComponent();
            ForeColor = TwitchColors.DarkText;
            // The chained assignment gives the normal, active and visited link states one color.
            OAuthGeneratorLink.VisitedLinkColor = OAuthGeneratorLink.ActiveLinkColor = OAuthGeneratorLink.LinkColor = TwitchColors.ButtonColor;
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            VersionsLabel.Text = $"Clitch: {Application.ProductVersion}, Streamlink: {Streamlink.Streamlink.GetVersion()}, libVLC: {Utils.Vlc.GetVersion()}";
            PopulateCheckBoxFromSetting(StartupUpdateCheckBox, ValidatedSettings.StartupUpdateCheck);
            PopulateComboBoxFromSetting(GameBatchSizeSelector, ValidatedSettings.GameBatchSize);
            PopulateComboBoxFromSetting(StreamBatchSizeSelector, ValidatedSettings.StreamBatchSize);
            PopulateComboBoxFromSetting(DefaultQualitySelector, ValidatedSettings.DefaultStreamQuality);
            // Checked is set before the handler is attached, because the handler casts the
            // interval selector's SelectedItem to uint and that selector is not populated until
            // further down.
            AutoReloadCheckBox.Checked = ValidatedSettings.ReloadInterval.Value != 0;
            AutoReloadCheckBox.CheckedChanged += AutoReloadCheckBox_CheckedChanged;
            if (!AutoReloadCheckBox.Checked)
            {
                AutoReloadIntervalSelector.Enabled = false;
            }
            // Zero is left out because the checkbox stands for "off"; when the stored interval is
            // 0 the selector shows DefaultValue, and checking the box later stores that default.
            PopulateComboBoxFromSetting(AutoReloadIntervalSelector, ValidatedSettings.ReloadInterval, new uint[] { 0 });
            // Only the username reports a rejected entry; an invalid token is reverted without a
            // message.
            PopulateTextBoxFromSetting(TwitchUserNameBox, ValidatedSettings.TwitchUserName, true);
            PopulateTextBoxFromSetting(TwitchOAuthTokenBox, ValidatedSettings.TwitchOAuthToken);
            PopulateComboBoxFromSetting(FollowedChannelTrackIntervalSelector, ValidatedSettings.FollowedStreamTrackInterval);
            PopulateCheckBoxFromSetting(StreamOnlineNotificationCheckBox, ValidatedSettings.FollowedStreamOnlineNotifications);
            PopulateCheckBoxFromSetting(StreamGameChangeNotificationCheckBox, ValidatedSettings.FollowedStreamGameChangeNotifications);
            PopulateCheckBoxFromSetting(StreamOfflineNotificationCheckBox, ValidatedSettings.FollowedStreamOfflineNotifications);
            FillFollowedChannelBox();
        }

        /// <summary>
        /// Lists the setting's choices minus the excluded ones and selects the current value,
        /// falling back to DefaultValue when that value is excluded. SelectionChangeCommitted fires
        /// on user picks, not on the programmatic SelectedItem assignment, so filling the box
        /// writes nothing back.
        /// </summary>
        private void PopulateComboBoxFromSetting<T>(ComboBox comboBox, ChoiceSetting<T> setting, ICollection<T> excludedChoices = null)
        {
            if (excludedChoices == null)
            {
                excludedChoices = new T[] { };
            }
            foreach (T choice in setting.Choices)
            {
                if (!excludedChoices.Contains(choice))
                {
                    comboBox.Items.Add(choice);
                }
            }
            if (!excludedChoices.Contains(setting.Value))
            {
                comboBox.SelectedItem = setting.Value;
            }
            else
            {
                comboBox.SelectedItem = setting.DefaultValue;
            }
            comboBox.SelectionChangeCommitted += delegate(object sender, EventArgs e)
            {
                setting.Value = (T)comboBox.SelectedItem;
            };
        }

        /// <summary>
        /// The initial Checked is assigned before subscribing, so loading does not write the value
        /// back.
        /// </summary>
        private void PopulateCheckBoxFromSetting(CheckBox checkBox, Setting<bool> setting)
        {
            checkBox.Checked = setting.Value;
            checkBox.CheckedChanged += delegate(object sender, EventArgs e)
            {
                setting.Value = checkBox.Checked;
            };
        }

        private void PopulateTextBoxFromSetting(TextBox textBox, Setting<string> setting, bool showErrorMessages = false)
        {
            textBox.Text = setting.Value;
            textBox.Leave += delegate(object sender, EventArgs e)
            {
                // The setter validates; reading Value back shows whether the text was taken, and
                // any difference resets the box to the stored value.
                setting.Value = textBox.Text;
                if (setting.Value != textBox.Text)
                {
                    if (showErrorMessages)
                    {
                        MessageBox.Show($"The entered {setting.VerboseName} is invalid and will not be saved.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    textBox.Text = setting.Value;
                }
            };
        }

        /// <summary>
        /// Clears first so repeated calls after an update do not duplicate entries; Sort uses
        /// Channel's own comparison while the list shows DisplayName.
        /// </summary>
        private void FillFollowedChannelBox()
        {
            FollowedChannelsListBox.Items.Clear();
            List<Channel> channels = FollowedStreamTracker.GetChannels();
            channels.Sort();
            foreach (Channel channel in channels)
            {
                FollowedChannelsListBox.Items.Add(channel.DisplayName);
            }
        }

        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disabling the focused control moves focus away and raises its Leave, so a text box
            // edit is stored before the form closes.
            if (ActiveControl != null)
            {
                ActiveControl.Enabled = false;
                ActiveControl.Enabled = true;
            }
        }

        private void OAuthGeneratorLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(OAUTH_TOKEN_GENERATOR_URL);
        }

        private void AutoReloadCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            AutoReloadIntervalSelector.Enabled = AutoReloadCheckBox.Checked;
            // Unchecking stores 0; checking stores the selector's current item, e.g. 5 when 5 is
            // shown.
            ValidatedSettings.ReloadInterval.Value = AutoReloadCheckBox.Checked ? (uint)AutoReloadIntervalSelector.SelectedItem : 0;
        }

        private void FollowedChannelsUpdateButton_Click(object sender, EventArgs e)
        {
            // Uses the stored username, which the username box updates on Leave, rather than the
            // box text.
            string userName = ValidatedSettings.TwitchUserName.Value;
            if (string.IsNullOrEmpty(userName))
            {
                MessageBox.Show("Can not update the followed channel list as there is no Twitch username to work with.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Only a WebException is handled; on failure tracking is not restarted and the
                // list stays unchanged.
                try
                {
                    FollowedStreamTracker.UpdateChannels(User.GetForName(userName).Id);
                }
                catch (System.Net.WebException)
                {
                    MessageBox.Show("Could not load your followed channels from the Twitch API.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The setting is multiplied by 60 before being passed, so 5 becomes 300.
                FollowedStreamTracker.StartTracking(ValidatedSettings.FollowedStreamTrackInterval.Value * 60, true);
                FillFollowedChannelBox();
            }
        }

        private void ApplicationUpdateButton_Click(object sender, EventArgs e)
        {
            // Deletes any existing temporary executable before obtaining a new one; the Exited
            // handler deletes it again.
            Updater.Updater.DeleteTempExecutable();
            UpdaterExecutable updater = Updater.Updater.GetTempExecutable();
            updater.Exited += ApplicationUpdater_Exited;
            updater.UpdateStarting += ApplicationUpdater_UpdateStarting;
            updater.Start(true, true, false);
        }

        private void ApplicationUpdater_Exited(object sender, UpdaterExitedEventArgs e)
        {
            // Only these two exit codes produce a message; any other code closes silently before
            // the cleanup below.
            switch (e.ExitCode)
            {
                case UpdaterExitCode.VersionUpToDate:
                    MessageBox.Show("The installed version is up to date.", "Clitch Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case UpdaterExitCode.UpdateServerUnavailable:
                    MessageBox.Show("Could not connect to the update server. Please try again later.", "Clitch Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    break;
            }
            Updater.Updater.DeleteTempExecutable();
        }

        private void ApplicationUpdater_UpdateStarting(object sender, UpdateStartingEventArgs e)
        {
            // Ends Clitch as the tray menu's Exit item does.
            MainForm.GetInstance().ExitApplication();
        }
    }
}
