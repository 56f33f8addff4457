/*
 * Wraps one named entry of the application's Settings store and caches its validated value. The
 * first read of Value loads and validates; a write validates, stores, saves and raises
 * ValueChanged only when the validated value differs from the current one. Subclasses narrow what
 * is accepted by overriding ValidateValue.
 */
using System;
using System.Configuration;

namespace Clitch.Settings
{
    public class Setting<T>
    {
        private T    CachedValue;
        private bool CacheValid;

        public string Name { get; protected set; }
        public string VerboseName;

        public event EventHandler ValueChanged;

        public Setting(string name)
        {
            this.Name        = name;
            this.VerboseName = name;
        }

        public T Value
        {
            get
            {
                if(!this.CacheValid)
                {
                    // The stored object is unboxed, so T must match the property's declared type
                    // exactly, for example ushort for GameBatchSize.
                    this.CachedValue = this.ValidateValue((T)Clitch.Properties.Settings.Default[this.Name]);
                    this.CacheValid  = true;
                }
                return this.CachedValue;
            }
            set
            {
                T validatedValue = this.ValidateValue(value);
                // Reading Value here fills the cache first, so the comparison works even before
                // any earlier read.
                if(!this.Value.Equals(validatedValue))
                {

                    Clitch.Properties.Settings.Default[this.Name] = validatedValue;
                    Clitch.Properties.Settings.Default.Save();
                    
                    this.CachedValue = validatedValue;

                    if(this.ValueChanged != null)
                    {
                        this.ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public T DefaultValue
        {
            get
            {
                // The default is kept as text in the property metadata, such as "20", and
                // converted to T on every read.
                return (T)Convert.ChangeType(Clitch.Properties.Settings.Default.Properties[this.Name].DefaultValue, typeof(T));
            }
        }

        protected virtual T ValidateValue(T value)
        {
            return value;
        }
    }
}
