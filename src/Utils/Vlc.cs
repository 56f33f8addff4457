using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Clitch.Utils
{
    public static class Vlc
    {
        /// <summary>
        /// The folder of the libVLC that the player loads, beside the startup folder.
        /// </summary>
        public static readonly string LIB_DIRECTORY = Path.Combine(Application.StartupPath, "VLC");

        [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr libvlc_get_version();

        /// <summary>
        /// The version of libVLC, read from the library itself, e.g. "3.0.21 Vetinari" gives
        /// 3.0.21.
        /// </summary>
        public static Version GetVersion()
        {
            string version = Marshal.PtrToStringAnsi(libvlc_get_version());
            return new Version(version.Split(' ', '-')[0]);
        }
    }
}
