/*
 * Restricts a setting to a set of allowed values; any value outside Choices falls back to the
 * default.
 */
using System.Collections.Generic;
using System.Configuration;

namespace Clitch.Settings
{
    public class ChoiceSetting<T> : Setting<T>
    {
        public ICollection<T> Choices;

        public ChoiceSetting(string name) : base(name)
        {
            // Until callers replace Choices, only the default is accepted.
            this.Choices = new T[] { this.DefaultValue };
        }

        protected override T ValidateValue(T value)
        {
            return (this.Choices.Contains(value) ? value : this.DefaultValue);
        }
    }
}
