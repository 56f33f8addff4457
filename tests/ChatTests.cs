using System.Collections.Generic;
using System.Security.Authentication;
using System.Threading;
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
}
