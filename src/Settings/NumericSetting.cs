/*
 * Keeps a numeric setting inside MinValue to MaxValue, replacing any out-of-range value with the
 * default.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace Clitch.Settings
{
    public class NumericSetting<T> : Setting<T> where T : IConvertible, IComparable
    {
        public T MinValue;
        public T MaxValue;

        /// <summary>
        /// Only built-in numeric types are listed, and each has public static MinValue and MaxValue
        /// fields that the constructor reads by reflection.
        /// </summary>
        private static readonly List<Type> ALLOWED_TYPES = new List<Type>()
        {
            typeof(byte), typeof(sbyte),
            typeof(float), typeof(double), typeof(decimal),
            typeof(short),  typeof(int), typeof(long),
            typeof(ushort), typeof(uint), typeof(ulong)
        };

        public NumericSetting(string name) : base(name)
        {
            if(!NumericSetting<T>.ALLOWED_TYPES.Contains(typeof(T)))
            {
                throw new ArgumentException(
                    string.Format("Type {0} is not a valid type for a NumericSetting.", typeof(T))
                );
            }

            // The bounds start as the type's full range, for ushort 0 to 65535, so every value
            // passes until callers narrow them.
            this.MinValue = (T)typeof(T).GetField("MinValue").GetValue(null);
            this.MaxValue = (T)typeof(T).GetField("MaxValue").GetValue(null);
        }

        protected override T ValidateValue(T value)
        {
            // Both bounds are inclusive: with 1 to 10, 10 is kept and 11 becomes the default.
            return (value.CompareTo(this.MinValue) >= 0 && value.CompareTo(this.MaxValue) <= 0 ? value : this.DefaultValue);
        }
    }
}
