using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Clitch.Twitch
{
    /// <summary>
    /// Reads Twitch's v5 REST API and the pictures that it names.
    /// </summary>
    internal static class TwitchApi
    {
        private const string CLIENT_ID = "YOUR_TWITCH_CLIENT_ID";
        private const string API_VERSION_HEADER = "application/vnd.twitchtv.v5+json";

        /// <summary>
        /// Reads the JSON document at the path below the API's address, e.g. "games/top".
        /// </summary>
        public static T Get<T>(string path)
        {
            return Get<T>(new Uri(new Uri(Properties.Settings.Default.TwitchApiUrl), path));
        }

        public static T Get<T>(Uri address)
        {
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers.Add("Client-ID", CLIENT_ID);
                client.Headers.Add(HttpRequestHeader.Accept, API_VERSION_HEADER);
                return JsonConvert.DeserializeObject<T>(client.DownloadString(address));
            }
        }

        /// <summary>
        /// Reads the picture at the address; one that can't be read or is no picture throws a
        /// WebException.
        /// </summary>
        public static Image GetImage(Uri address)
        {
            if (address == null)
                throw new WebException("The picture has no address.");

            using (var client = new WebClient())
            {
                byte[] data = client.DownloadData(address);
                try
                {
                    // The stream stays open for as long as the bitmap lives, as GDI+ requires.
                    return new Bitmap(new MemoryStream(data));
                }
                catch (ArgumentException ex)
                {
                    throw new WebException($"{address} is no picture.", ex);
                }
            }
        }
    }
}
