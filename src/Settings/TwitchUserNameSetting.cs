/*
 * Accepts a user name matching the User validation regex, or an empty one while AllowEmpty holds;
 * anything else becomes the default.
 */
namespace Clitch.Settings
{
    public class TwitchUserNameSetting : StringSetting
    {
        public TwitchUserNameSetting(string name) : base(name) { }

        protected override string ValidateValue(string value)
        {
            return ((string.IsNullOrEmpty(value) && this.AllowEmpty) || Clitch.Twitch.User.USERNAME_VALIDATION_REGEX.IsMatch(value)
                    ? value
                    : this.DefaultValue
                   );
        }
    }
}
