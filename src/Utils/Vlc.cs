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

        private const uint LOAD_WITH_ALTERED_SEARCH_PATH = 0x8;

        [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr libvlc_get_version();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        /// <summary>
        /// The version of libVLC, read from the library itself, e.g. "3.0.21 Vetinari" gives
        /// 3.0.21.
        /// </summary>
        public static Version GetVersion()
        {
            // On Windows, libvlc.dll lies in LIB_DIRECTORY with the libraries it needs. Once it is
            // loaded from there, the import above finds it by its name.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                LoadLibraryEx(Path.Combine(LIB_DIRECTORY, "libvlc.dll"), IntPtr.Zero, LOAD_WITH_ALTERED_SEARCH_PATH);
            string version = Marshal.PtrToStringAnsi(libvlc_get_version());
            return new Version(version.Split(' ', '-')[0]);
        }
    }
}
