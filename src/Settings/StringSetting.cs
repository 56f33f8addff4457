/*
 * Replaces a null or empty string with the default only when AllowEmpty is false; any other string
 * passes unchanged.
 */
namespace Clitch.Settings
{
    public class StringSetting : Setting<string>
    {
        public bool AllowEmpty = true;

        public StringSetting(string name) : base(name) { }

        protected override string ValidateValue(string value)
        {
            return ((string.IsNullOrEmpty(value) && !this.AllowEmpty) ? this.DefaultValue : value);
        }
    }
}
