/*
 * Builds chat login credentials. A non-empty user name and token give a named login with a
 * lowercased name, and anything else gives a guest with a random name and no token.
 */
using System;

namespace Clitch.Twitch
{
    public class ChatCredentials
    {
        public string UserName { get; private set; }
        public string Token { get; private set; }

        public bool IsGuest { get; private set; }

        private ChatCredentials(string userName, string token, bool isGuest)
        {
            UserName = userName;
            Token = token;
            IsGuest = isGuest;
        }

        public static ChatCredentials Validate(string userName, string token)
        {
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(token)) {
                return new ChatCredentials(userName.ToLower(), token, false);
            }

            Random random = new Random();
            // Each Next call returns a 7-digit number from 1000000 to 9999999, so the guest name
            // is the prefix plus 14 digits, for example justinfan12345679876543.
            userName = string.Format("justinfan{0}{1}", random.Next(1000000, 10000000), random.Next(1000000, 10000000));
            return new ChatCredentials(userName, null, true);
        }
    }
}
