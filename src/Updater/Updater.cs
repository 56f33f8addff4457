using System;
using System.IO;
using Clitch.Settings;

namespace Clitch.Updater
{
    /// <summary>
    /// The updater program is built into Clitch; to run it, it is written to a temporary file,
    /// whose path the settings keep until it is deleted.
    /// </summary>
    public static class Updater
    {
        public static UpdaterExecutable GetTempExecutable()
        {
            string path = Path.Combine(Path.GetTempPath(), $"Clitch.Updater.{Guid.NewGuid():N}.exe");
            File.WriteAllBytes(path, Properties.Resources.UpdaterExecutable);
            ValidatedSettings.UpdaterExecutablePath.Value = path;
            return new UpdaterExecutable(path);
        }

        /// <summary>
        /// A file that can't be deleted yet stays in the settings, so a later call deletes it.
        /// </summary>
        public static void DeleteTempExecutable()
        {
            string path = ValidatedSettings.UpdaterExecutablePath.Value;
            if (string.IsNullOrEmpty(path))
                return;

            try
            {
                File.Delete(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return;
            }
            ValidatedSettings.UpdaterExecutablePath.Value = string.Empty;
        }
    }
}
