/*
 * Keeps one IRC connection to a Twitch chat channel and raises MessageReceived for incoming lines
 * whose command is selected in ReadMessageTypes. Connect logs in, joins, builds a channel-specific
 * line pattern and starts a thread running ReadLoop. That thread answers pings, parses matching
 * lines into type, user, text and tags, and on a reconnect notice disconnects and calls Connect
 * again. SendMessage uses the writer that Connect creates.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using System.Security.Authentication;
using Clitch.Twitch.Chat;

namespace Clitch.Twitch
{
    public class ChatClient
    {
        private const string TMI_SERVER = "tmi.twitch.tv";
        /// <summary>
        /// Connect compares whole reply lines against this exact text.
        /// </summary>
        private static readonly string AUTHENTICATION_ERROR_MESSAGE = string.Format(":{0} NOTICE * :Error logging in", TMI_SERVER);
        private const string MESSAGE_REGEX_BASE = "^(?:@(?<tags>.+) )?:(?:(?<user>\\w+)!\\k<user>@\\k<user>\\.)?{0} (?<command>[A-Z]+) #{1}(?: :(?<message>.+))?$";
        /// <summary>
        /// Flag set of commands to raise events for. Zero skips all parsing, though pings and
        /// reconnects are still handled.
        /// </summary>
        public ChatMessageType ReadMessageTypes;
        #region Properties

        public string Host { get; private set; }
        public int Port { get; private set; }
        public string Channel { get; private set; }
        public ChatCredentials Credentials { get; private set; }
        #endregion

        #region Event Handling

        public delegate void MessageReceivedEventHandler(object sender, ChatMessageReceivedEventArgs e);
        public event MessageReceivedEventHandler MessageReceived;
        #endregion

        private TcpClient Client;
        private StreamReader Reader;
        private StreamWriter Writer;
        private Regex MessageRegex;
        private Thread ReadThread;

        public ChatClient(string host = "irc.chat.twitch.tv", int port = 6667)
        {
            Host = host;
            Port = port;
        }

        public void Connect(ChatCredentials credentials, string channel)
        {
            Client = new TcpClient(Host, Port);
            // Both wrap the same socket stream, and UTF8Encoding(false) keeps the writer from
            // emitting a byte order mark before the first command.
            Reader = new StreamReader(Client.GetStream(), new UTF8Encoding(false));
            Writer = new StreamWriter(Client.GetStream(), new UTF8Encoding(false));
            Credentials = credentials;
            Channel = channel.ToLower();

            SendRawMessage("CAP REQ :twitch.tv/commands"); // capability that lets us know when someone is hosting
            Reader.ReadLine(); // ignore acknowledgment

            SendRawMessage("CAP REQ :twitch.tv/tags"); // capability that adds tags to incoming messages
            Reader.ReadLine(); // ignore acknowledgment

            // Guests send only NICK. Named users send PASS with their token before NICK, as IRC
            // login order requires.
            if (!credentials.IsGuest) {
                SendRawMessage(string.Format("PASS {0}", credentials.Token));
            }
            SendRawMessage(string.Format("NICK {0}", credentials.UserName));

            // Blank lines are skipped until the first real reply; only the exact login-error
            // notice or the end of the stream aborts, any other line counts as success.
            string line;
            do {
                line = Reader.ReadLine();
                // Null means the server closed the connection before any reply.
                if (line == null) {
                    Disconnect();
                    throw new IOException("The chat server closed the connection during login.");
                }
                if (line == AUTHENTICATION_ERROR_MESSAGE) {
                    Disconnect();
                    throw new AuthenticationException(string.Format("IRC authentication failed for user \"{0}\".", credentials.UserName));
                }
            } while (string.IsNullOrEmpty(line));

            // The JOIN reply is not awaited here; ReadLoop reads it later like any other line.
            SendRawMessage(string.Format("JOIN #{0}", Channel));

            // Dots are escaped so they match literally. The pattern is rebuilt on each Connect
            // because it embeds the channel.
            MessageRegex = new Regex(string.Format(MESSAGE_REGEX_BASE, TMI_SERVER.Replace(".", "\\."), Channel), RegexOptions.Compiled);

            // Started last because ReadLoop needs MessageRegex and the reader, both ready only
            // now.
            ReadThread = new Thread(ReadLoop);
            ReadThread.Start();
        }

        public void Disconnect()
        {
            // Stops the reader first so it cannot read from streams being closed below, unless
            // the reader itself disconnects on a reconnect request.
            if (ReadThread != null && ReadThread != Thread.CurrentThread) {
                ReadThread.Abort();
            }

            // Streams are closed even after the server has dropped the connection.
            if (Client != null) {
                Writer.Close();
                Reader.Close();
                Client.Close();
            }
        }

        // https://msdn.microsoft.com/en-us/library/system.net.sockets.tcpclient.connected(v=vs.110).aspx
        public bool Connected
        {
            get { return Client != null && Client.Connected; }
        }

        private void SendRawMessage(string message)
        {
            Writer.WriteLine(message);
            // Flushed per line so the command leaves at once, which the login replies read in
            // Connect depend on.
            Writer.Flush();
        }

        public void SendMessage(string message)
        {
            SendRawMessage(string.Format(":{0}!{0}@{0}.{1} PRIVMSG #{2} :{3}", Credentials.UserName, TMI_SERVER, Channel, message));
        }

        private void ReadLoop()
        {
            while (true) {
                string line = Reader.ReadLine();
                // Null at end of stream means the server closed the connection, which ends the
                // loop; an empty line is skipped.
                if (line == null) {
                    return;
                }
                if (string.IsNullOrEmpty(line)) {
                    continue;
                }

                // Pings are answered whatever ReadMessageTypes holds.
                if (line == "PING :" + TMI_SERVER) {
                    SendRawMessage("PONG :" + TMI_SERVER);
                } else if (line.StartsWith(string.Format(":{0} RECONNECT", TMI_SERVER))) {
                    // On a reconnect request the same credentials and channel are reused for a
                    // fresh connection, whose own thread reads from then on.
                    Disconnect();
                    Connect(Credentials, Channel);
                    // This thread ends here, because the new Connect has already started its own
                    // read thread.
                    return;
                } else if (ReadMessageTypes != 0) {
                    Match match = MessageRegex.Match(line);
                    if (match.Success) {
                        ChatMessageType messageType;
                        try {
                            // The name is matched case-insensitively against ChatMessageType. A
                            // command with no such member throws, and the line is skipped.
                            messageType = (ChatMessageType)Enum.Parse(typeof(ChatMessageType), match.Groups["command"].Value, true);
                        } catch (ArgumentException) {
                            continue;
                        }
                        // Passes only when every bit of the parsed type is set in
                        // ReadMessageTypes.
                        if ((ReadMessageTypes & messageType) == messageType) {
                            // An empty capture becomes null, so a line without a user prefix or
                            // text gives subscribers null.
                            string userName = null;
                            if (!string.IsNullOrEmpty(match.Groups["user"].Value)) {
                                userName = match.Groups["user"].Value;
                            }

                            string message = null;
                            if (!string.IsNullOrEmpty(match.Groups["message"].Value)) {
                                message = match.Groups["message"].Value;
                            }

                            Dictionary<string, string> tags = new Dictionary<string, string>();
                            if (!string.IsNullOrEmpty(match.Groups["tags"].Value)) {
                                // Tag values escape space as \s and semicolon as \:. Spaces are
                                // restored before the ';' split and semicolons after it, so a
                                // restored ';' never splits a tag. For example, 'msg=a\sb' gives
                                // 'a b'.
                                foreach (string tagString in match.Groups["tags"].Value.Replace("\\s", " ").Split(';')) {
                                    string[] tagArray = tagString.Replace("\\:", ";").Split(new char[] { '=' }, 2);
                                    // The split is at the first '=' only, so values may contain
                                    // '='. A tag with no '=' maps to an empty string, and a
                                    // repeated key keeps its last value.
                                    tags[tagArray[0]] = tagArray.Length > 1 ? tagArray[1] : string.Empty;
                                }
                            }

                            // Handlers run on the read thread, so a slow handler delays ping
                            // replies and later lines.
                            if (MessageReceived != null) {
                                MessageReceived(this, new ChatMessageReceivedEventArgs(messageType, userName, message, tags));
                            }
                        }
                    }
                }
            }
        }
    }
}
