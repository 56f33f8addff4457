// Stand-in for Vlc.DotNet, which no registry here serves: the members of VlcControl that the
// player calls, handing on to LibVLCSharp and the system's libVLC. As libVLC's Direct3D output
// does on Windows, the video goes into a child window titled "VLC (Direct3D output)". Where no
// sound device exists, the audio goes to ALSA's null device, whose volume libVLC still reports.
// Playing is raised from a thread of the control's own that watches the player's state: a handler
// of libVLC's event would run managed code on libVLC's thread, which Mono then attaches and waits
// for when the program ends.
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LibVLCSharp.Shared;
using Vlc.DotNet.Core;

namespace Vlc.DotNet.Core
{
    public class VlcMediaPlayerPlayingEventArgs : EventArgs
    {
    }
}

namespace Vlc.DotNet.Forms
{
    public class VlcControl : Control, ISupportInitialize
    {
        private const string VIDEO_WINDOW_TITLE = "VLC (Direct3D output)";

        private LibVLC Library;
        private MediaPlayer MediaPlayer;
        private readonly object PlayerLock = new object();
        private readonly Control VideoWindow = new Control(VIDEO_WINDOW_TITLE) { Dock = DockStyle.Fill };

        public event EventHandler<VlcMediaPlayerPlayingEventArgs> Playing;

        public VlcControl()
        {
            Controls.Add(VideoWindow);
        }

        public DirectoryInfo VlcLibDirectory { get; set; }

        public AudioControl Audio { get; private set; }

        public VideoControl Video { get; private set; }

        public bool IsPlaying
        {
            get { return MediaPlayer.IsPlaying; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            if (windows)
                LibVLCSharp.Shared.Core.Initialize(VlcLibDirectory.FullName);
            Library = windows ? new LibVLC() : new LibVLC("--aout=alsa", "--alsa-audio-device=null");
            MediaPlayer = new MediaPlayer(Library) { EnableMouseInput = false, EnableKeyInput = false };
            Audio = new AudioControl(MediaPlayer);
            Video = new VideoControl(MediaPlayer);
            new Thread(WatchState) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Raises Playing each time the player starts playing, until the control is disposed.
        /// </summary>
        private void WatchState()
        {
            bool wasPlaying = false;
            for (;;)
            {
                bool playing;
                lock (PlayerLock)
                {
                    if (MediaPlayer == null)
                        return;
                    playing = MediaPlayer.State == VLCState.Playing;
                }
                if (playing && !wasPlaying)
                    Playing?.Invoke(this, new VlcMediaPlayerPlayingEventArgs());
                wasPlaying = playing;
                Thread.Sleep(50);
            }
        }

        public void Play(Uri uri)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                MediaPlayer.Hwnd = VideoWindow.Handle;
            else
                MediaPlayer.XWindow = (uint)VideoWindow.Handle.ToInt64();
            using (var media = new Media(Library, uri))
                MediaPlayer.Play(media);
        }

        public void Pause()
        {
            MediaPlayer.Pause();
        }

        public void Stop()
        {
            MediaPlayer.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            lock (PlayerLock)
            {
                if (disposing && MediaPlayer != null)
                {
                    MediaPlayer.Dispose();
                    Library.Dispose();
                    MediaPlayer = null;
                }
            }
            base.Dispose(disposing);
        }

        public class AudioControl
        {
            private readonly MediaPlayer Player;

            internal AudioControl(MediaPlayer player)
            {
                Player = player;
            }

            /// <summary>
            /// In percent; -1 until libVLC has an audio output.
            /// </summary>
            public int Volume
            {
                get { return Player.Volume; }
                set { Player.Volume = value; }
            }

            public bool IsMute
            {
                get { return Player.Mute; }
            }

            public void ToggleMute()
            {
                Player.ToggleMute();
            }
        }

        public class VideoControl
        {
            internal VideoControl(MediaPlayer player)
            {
                Tracks = new TrackList(player);
            }

            public TrackList Tracks { get; private set; }
        }

        public class TrackList
        {
            private readonly MediaPlayer Player;

            internal TrackList(MediaPlayer player)
            {
                Player = player;
            }

            /// <summary>
            /// The video tracks of the playing media.
            /// </summary>
            public int Count
            {
                get { return Math.Max(Player.VideoTrackCount, 0); }
            }
        }
    }
}
