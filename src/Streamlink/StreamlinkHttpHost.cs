using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Clitch.Twitch;

namespace Clitch.Streamlink
{
    /// <summary>
    /// Runs Streamlink as an HTTP server for one stream. Once Streamlink says where it serves the
    /// stream, MediaUri holds the first address it gives and StreamingStarted is raised.
    /// </summary>
    public class StreamlinkHttpHost
    {
        private const string SERVER_STARTING_MESSAGE = "Starting server, access with one of:";
        private static readonly Regex ADDRESS_REGEX = new Regex("https?://\\S+", RegexOptions.Compiled);

        private readonly Process Process;
        private bool ServerStarting;

        public Stream StreamInfo { get; private set; }
        public Uri MediaUri { get; private set; }

        public event EventHandler StreamingStarted;
        public event EventHandler Exited;
        /// <summary>
        /// Each line that Streamlink prints, on its output or its error output.
        /// </summary>
        public event DataReceivedEventHandler OutputReceived;

        public StreamlinkHttpHost(Process process, Stream stream)
        {
            Process = process;
            StreamInfo = stream;

            Process.EnableRaisingEvents = true;
            Process.OutputDataReceived += Process_DataReceived;
            Process.ErrorDataReceived += Process_DataReceived;
            Process.Exited += (sender, e) => Exited?.Invoke(this, EventArgs.Empty);
        }

        public void Start()
        {
            Process.Start();
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();
        }

        public void Stop()
        {
            try
            {
                if (!Process.HasExited)
                    Process.Kill();
            }
            catch (InvalidOperationException)
            {
                // The process was never started or has just ended.
            }
        }

        private void Process_DataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
                return;

            OutputReceived?.Invoke(this, e);

            if (MediaUri != null)
                return;
            if (e.Data.Contains(SERVER_STARTING_MESSAGE))
            {
                ServerStarting = true;
                return;
            }
            Match address = ADDRESS_REGEX.Match(e.Data);
            if (ServerStarting && address.Success)
            {
                MediaUri = new Uri(address.Value);
                StreamingStarted?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
