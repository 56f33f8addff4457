namespace Clitch.Settings
{
    public class TwitchOAuthTokenSetting : StringSetting
    {
        private const string OAUTH_TOKEN_PREFIX = "oauth:";

        public TwitchOAuthTokenSetting(string name) : base(name) { }

        /// <summary>
        /// Ensures the "oauth:" prefix, so "abc" is stored as "oauth:abc".
        /// </summary>
        protected override string ValidateValue(string value)
        {
            //don't add the prefix to an empty token
            if(string.IsNullOrEmpty(value))
            {
                // Checked first so an empty token stays empty instead of becoming a bare prefix.
                return (this.AllowEmpty ? value : this.DefaultValue);
            }

            //auto add the "oauth:" prefix if its missing
            if(!value.StartsWith(TwitchOAuthTokenSetting.OAUTH_TOKEN_PREFIX))
            {
                value = TwitchOAuthTokenSetting.OAUTH_TOKEN_PREFIX + value;
            }
            return value;
        }
    }
}
