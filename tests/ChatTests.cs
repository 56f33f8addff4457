using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Clitch.Twitch;
using Clitch.Twitch.Chat;
using Xunit;

namespace Clitch.Tests
{
    public class TwitchBitsProcessorTests
    {
        private readonly TwitchBitsProcessor Processor = new TwitchBitsProcessor();

        [Fact]
        public void WithoutBits_TheMessageStays()
        {
            Assert.Equal("cheer100 Kappa", Processor.ProcessMessage("cheer100 Kappa", new Dictionary<string, string> { ["bits"] = "0" }));
        }

        [Fact]
        public void Cheers_BecomeTheGemAndAmountOfTheirTier()
        {
            string html = Processor.ProcessMessage("cheer100 great cheer1", new Dictionary<string, string> { ["bits"] = "101" });

            Assert.Contains("bits/dark/animated/purple/1\" alt=\"cheer\" /><span style=\"color: #9C3EE8; font-weight: bold;\">100</span> great ", html);
            Assert.EndsWith("bits/dark/animated/gray/1\" alt=\"cheer\" /><span style=\"color: #979797; font-weight: bold;\">1</span>", html);
        }

        [Fact]
        public void OnlyWholeCheerWordsCount()
        {
            Assert.Equal("cheerful xcheer5 cheer5x", Processor.ProcessMessage("cheerful xcheer5 cheer5x", new Dictionary<string, string> { ["bits"] = "5" }));
        }
    }

    public class TwitchEmoteProcessorTests
    {
        [Fact]
        public void EmoteRanges_CountAnEmojiAsOneCharacter()
        {
            string html = new TwitchEmoteProcessor().ProcessMessage("\U0001F600 Kappa!", new Dictionary<string, string> { ["emotes"] = "25:2-6" });

            Assert.EndsWith("emoticons/v1/25/1.0\" alt=\"Kappa\" />!", html);
        }
    }

    [Collection("Twitch stand-in")]
    public class ChatClientTests
    {
        private readonly StandIn Server;

        public ChatClientTests(StandIn server)
        {
            Server = server;
        }

        [Fact]
        public void Guest_Joins()
        {
            var client = new ChatClient("127.0.0.1", Server.ChatPort);
            ChatCredentials guest = ChatCredentials.Validate("", "");
            client.Connect(guest, "KingPawn");

            Assert.True(guest.IsGuest);
            Assert.True(client.Connected);
            Assert.Equal("kingpawn", client.Channel);
            client.Disconnect();
        }

        [Fact]
        public void User_JoinsWithToken_AndGetsEmoteSets()
        {
            var client = new ChatClient("127.0.0.1", Server.ChatPort) { ReadMessageTypes = ChatMessageType.UserState };
            var userState = new ManualResetEventSlim();
            string emoteSets = null;
            client.MessageReceived += (sender, e) => { emoteSets = e.Tags["emote-sets"]; userState.Set(); };

            client.Connect(ChatCredentials.Validate("ViewerOne", "oauth:viewerone0token"), "kingpawn");

            Assert.True(userState.Wait(5000));
            Assert.Equal("0,33", emoteSets);
            client.Disconnect();
        }

        [Fact]
        public void WrongToken_IsRefused()
        {
            var client = new ChatClient("127.0.0.1", Server.ChatPort);

            Assert.Throws<AuthenticationException>(() => client.Connect(ChatCredentials.Validate("viewerone", "oauth:wrong"), "kingpawn"));
            Assert.False(client.Connected);
        }

        [Fact]
        public void SentMessage_ReachesTheChannelWithItsTags()
        {
            var reader = new ChatClient("127.0.0.1", Server.ChatPort) { ReadMessageTypes = ChatMessageType.PrivMsg };
            var writer = new ChatClient("127.0.0.1", Server.ChatPort);
            var received = new ManualResetEventSlim();
            ChatMessageReceivedEventArgs message = null;
            reader.MessageReceived += (sender, e) => { message = e; received.Set(); };
            reader.Connect(ChatCredentials.Validate(null, null), "kingpawn");
            writer.Connect(ChatCredentials.Validate("kingpawn", "oauth:kingpawntoken"), "kingpawn");

            writer.SendMessage("Kappa good move");

            Assert.True(received.Wait(5000));
            Assert.Equal(ChatMessageType.PrivMsg, message.MessageType);
            Assert.Equal("kingpawn", message.UserName);
            Assert.Equal("Kappa good move", message.Message);
            Assert.Equal("KingPawn", message.Tags["display-name"]);
            Assert.Equal("broadcaster/1", message.Tags["badges"]);
            Assert.Equal("25:0-4", message.Tags["emotes"]);
            reader.Disconnect();
            writer.Disconnect();
        }
    }

    /// <summary>
    /// Cases the chat stand-in doesn't offer: a server that asks to reconnect or closes the
    /// connection, played by a listener here.
    /// </summary>
    public class ChatClientConnectionTests : IDisposable
    {
        private readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly ChatClient Client;

        public ChatClientConnectionTests()
        {
            Listener.Start();
            Client = new ChatClient("127.0.0.1", ((IPEndPoint)Listener.LocalEndpoint).Port) { ReadMessageTypes = ChatMessageType.PrivMsg };
        }

        private TcpClient AcceptLogin()
        {
            TcpClient connection = Listener.AcceptTcpClient();
            var reader = new StreamReader(connection.GetStream());
            reader.ReadLine();
            Send(connection, ":tmi.twitch.tv CAP * ACK :twitch.tv/commands");
            reader.ReadLine();
            Send(connection, ":tmi.twitch.tv CAP * ACK :twitch.tv/tags");
            reader.ReadLine();
            Send(connection, ":tmi.twitch.tv 001 justinfan1 :Welcome");
            return connection;
        }

        private static void Send(TcpClient connection, string line)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(line + "\r\n");
            connection.GetStream().Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void ReconnectRequest_JoinsAgainOnANewConnection()
        {
            var received = new ManualResetEventSlim();
            string message = null;
            Client.MessageReceived += (sender, e) => { message = e.Message; received.Set(); };
            Task.Run(() =>
            {
                Send(AcceptLogin(), ":tmi.twitch.tv RECONNECT");
                Send(AcceptLogin(), ":viewer!viewer@viewer.tmi.twitch.tv PRIVMSG #kingpawn :still here");
            });

            Client.Connect(ChatCredentials.Validate(null, null), "kingpawn");

            Assert.True(received.Wait(5000));
            Assert.Equal("still here", message);
        }

        [Fact]
        public void ServerClosingDuringLogin_FailsTheConnect()
        {
            Task.Run(() =>
            {
                TcpClient connection = Listener.AcceptTcpClient();
                connection.Client.Shutdown(SocketShutdown.Send);
                new StreamReader(connection.GetStream()).ReadToEnd();
            });

            Task connect = Task.Run(() => Client.Connect(ChatCredentials.Validate(null, null), "kingpawn"));

            var error = Assert.Throws<AggregateException>(() => connect.Wait(5000));
            Assert.IsType<IOException>(error.InnerException);
        }

        [Fact]
        public void ServerClosingAfterTheJoin_EndsTheReadLoop()
        {
            Task.Run(() => AcceptLogin().Client.Shutdown(SocketShutdown.Send));
            Client.Connect(ChatCredentials.Validate(null, null), "kingpawn");

            var readThread = (Thread)typeof(ChatClient).GetField("ReadThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Client);

            Assert.True(readThread.Join(5000));
        }

        public void Dispose()
        {
            Client.Disconnect();
            Listener.Stop();
        }
    }
}
