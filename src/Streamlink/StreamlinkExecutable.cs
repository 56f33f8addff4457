/*
 * Runs the Streamlink Python script through a given interpreter with redirected, windowless I/O.
 * Each public call first rewrites the arguments of the one shared ProcessStartInfo, so calls on
 * one instance must not overlap. GetVersion and GetQualityOptions start the process, read all
 * standard output, wait for exit and parse the text; CreateHttpHost only builds a Process and
 * hands it, with the stream, to StreamlinkHttpHost without starting it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;
using Clitch.Twitch;

namespace Clitch.Streamlink
{
    public class StreamlinkExecutable
    {
        private const string CLIENT_ID = "YOUR_TWITCH_CLIENT_ID";

        private string ScriptPath;
        private ProcessStartInfo ProcessInfo = new ProcessStartInfo();

        public StreamlinkExecutable(string file)
        {
            this.ProcessInfo.UseShellExecute        = false;
            this.ProcessInfo.RedirectStandardInput  = true;
            this.ProcessInfo.RedirectStandardOutput = true;
            this.ProcessInfo.RedirectStandardError  = true;
            this.ProcessInfo.CreateNoWindow         = true;
            this.ProcessInfo.FileName               = file;

            string interpreterFolder = Path.GetDirectoryName(file);
            string applicationFolder = Path.GetDirectoryName(interpreterFolder);
            // The script path follows from the interpreter path: for X\Python\python.exe it is
            // X\Streamlink\Streamlink.py.
            this.ScriptPath = Path.Combine(Path.Combine(applicationFolder, "Streamlink"), "Streamlink.py");
        }

        private static string QuoteArgument(string value)
        {
            // Every double quote and any trailing backslash are dropped before wrapping, since a
            // backslash before the closing quote would escape it in Windows argument parsing;
            // C:\dir\ becomes "C:\dir".
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty).TrimEnd('\\') + "\"";
        }

        private void SetArguments(string arguments)
        {
            // The script path always comes first, so Python runs it and the remaining arguments
            // reach Streamlink.
            string args = StreamlinkExecutable.QuoteArgument(this.ScriptPath);
            if(!string.IsNullOrEmpty(arguments))
            {
                args += " " + arguments;
            }

            this.ProcessInfo.Arguments = args;
        }

        public string GetFileName()
        {
            return this.ProcessInfo.FileName;
        }

        public Version GetVersion()
        {
            this.SetArguments("--version");
            using Process process = Process.Start(this.ProcessInfo);

            StreamReader reader = process.StandardOutput;
            // All output is read before WaitForExit, so a child that fills the output pipe is not
            // left waiting on it.
            string version      = reader.ReadToEnd();
            reader.Close();
            process.WaitForExit();

            // Any occurrence of Streamlink.exe is removed before parsing; Version throws when the
            // remaining text is not a version string.
            return new Version(version.Replace("Streamlink.exe", ""));
        }

        public List<string> GetQualityOptions(string streamName)
        {
            // -j asks for JSON and -l none turns off logging, so standard output holds only the
            // JSON; the channel is passed as a quoted twitch.tv/name URL.
            this.SetArguments(string.Format("{0} -l none -j --http-header Client-ID={1}", StreamlinkExecutable.QuoteArgument("twitch.tv/" + streamName), StreamlinkExecutable.CLIENT_ID));
            using Process process   = Process.Start(this.ProcessInfo);

            StreamReader reader = process.StandardOutput;
            string json = reader.ReadToEnd();
            reader.Close();
            process.WaitForExit();

            JObject data = JObject.Parse(json);

            // Any error key is reported as StreamOfflineException carrying the error text.
            if(data["error"] != null)
            {
                throw new StreamOfflineException(data["error"].ToString());
            }

            List<string> options = new List<string>();
            // The keys of the streams object are the quality names, kept in their JSON order.
            foreach(var option in (JObject)data["streams"])
            {
                options.Add(option.Key);
            }

            return options;
        }

        public StreamlinkHttpHost CreateHttpHost(Clitch.Twitch.Stream stream, string quality)
        {
            // --player-external-http makes Streamlink serve the stream over HTTP instead of
            // launching a player.
            this.SetArguments(string.Format("{0} {1} -l info --player-external-http --http-header Client-ID={2}", StreamlinkExecutable.QuoteArgument("twitch.tv/" + stream.ChannelInfo.Name), StreamlinkExecutable.QuoteArgument(quality), StreamlinkExecutable.CLIENT_ID));
            // The Process shares this instance's ProcessStartInfo object, so a later call here
            // changes its arguments if it has not started yet.
            return new StreamlinkHttpHost(new Process() { StartInfo = this.ProcessInfo }, stream);
        }
    }
}
