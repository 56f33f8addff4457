/*
 * Fixed colours shared as static readonly fields, because Color cannot be a const. Every control
 * that uses them gets identical values; for example, the Streamlink log draws DarkText on
 * LightText.
 */
using System.Drawing;

namespace Clitch.Twitch
{
    /// <summary>
    /// The colours of Twitch's own pages, which Clitch's controls take on.
    /// </summary>
    public static class TwitchColors
    {
        public static readonly Color DarkText = Color.FromArgb(25, 23, 28);
        public static readonly Color MediumText = Color.FromArgb(137, 131, 149);
        public static readonly Color LightText = Color.FromArgb(250, 249, 250);
        public static readonly Color ButtonColor = Color.FromArgb(100, 65, 164);
        public static readonly Color LightPurple = Color.FromArgb(185, 163, 227);
        public static readonly Color DarkPurple = Color.FromArgb(75, 54, 124);
        public static readonly Color LightBackground = Color.FromArgb(239, 238, 241);
        public static readonly Color DarkBackground = Color.FromArgb(14, 12, 19);
    }
}
