/*
 * Runs startup in a fixed order: carry old settings over, optionally run the updater, then show
 * the main form. The updater is written to a temporary file and started, and the process exits at
 * once if the updater raises UpdateStarting.
 */
using System;
using System.Windows.Forms;
using Clitch.Forms;
using Clitch.Settings;
using Clitch.Updater;

namespace Clitch
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A new version starts with empty settings: the last version's are taken over once.
            if (ValidatedSettings.SettingsUpgradeRequired.Value)
            {
                Properties.Settings.Default.Upgrade();
                ValidatedSettings.SettingsUpgradeRequired.Value = false;
            }

            if (ValidatedSettings.StartupUpdateCheck.Value)
            {
                // Removes an updater file that an earlier run recorded in the settings but could
                // not delete.
                Updater.Updater.DeleteTempExecutable();
                UpdaterExecutable updater = Updater.Updater.GetTempExecutable();
                updater.UpdateStarting += (sender, e) => Environment.Exit(0);
                updater.Start(true, true, true);
                // If the file is still in use, it stays recorded and the next start deletes it.
                Updater.Updater.DeleteTempExecutable();
            }

            Application.Run(MainForm.GetInstance());
        }
    }
}
