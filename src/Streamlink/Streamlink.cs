/*
 * Locates the bundled Python interpreter under the application's Streamlink folder and builds
 * executables for it. GetVersion runs the process once and keeps the result for later calls.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Clitch.Twitch;

namespace Clitch.Streamlink
{
    public static class Streamlink
    {
        public static readonly string APPLICATION_FOLDER = Path.Combine(System.Windows.Forms.Application.StartupPath, "Streamlink");
        public static readonly string EXECUTABLE_PATH    = Path.Combine(Path.Combine(APPLICATION_FOLDER, "Python"), "python.exe");

        /// <summary>
        /// Null until the first GetVersion call fills it.
        /// </summary>
        private static Version CurrentVersion = null;

        public static StreamlinkExecutable GetExecutable()
        {
            return new StreamlinkExecutable(Streamlink.EXECUTABLE_PATH);
        }

        public static Version GetVersion()
        {
            if(Streamlink.CurrentVersion == null)
            {
                Streamlink.CurrentVersion = Streamlink.GetExecutable().GetVersion();
            }
            return Streamlink.CurrentVersion;
        }
    }
}
