/*
 * Shows Streamlink's output in a single shared window, with one tab per HTTP host. AddHttpHost
 * builds a tab holding a read-only text box and subscribes a handler to that host's
 * OutputReceived. Both the tab and the handler are stored under the host, so RemoveHttpHost can
 * unsubscribe that exact delegate and dispose the tab. GetInstance creates the form on first use
 * and also creates its handle, so output can be appended before the window has ever been shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Clitch.Streamlink;
using Clitch.Twitch;
using Clitch.Utils;

namespace Clitch.Forms
{
    /// <summary>
    /// The one window with Streamlink's output: a tab for each HTTP host with what it printed.
    /// Closing the window only hides it, so the output stays.
    /// </summary>
    public class StreamlinkLogForm : Form
    {
        /// <summary>
        /// Created by GetInstance. Because a user close only hides the window, this one instance
        /// serves the whole run.
        /// </summary>
        private static StreamlinkLogForm Instance;

        private TabControl HostTabs;
        private readonly Dictionary<StreamlinkHttpHost, TabPage> HostPages = new Dictionary<StreamlinkHttpHost, TabPage>();
        /// <summary>
        /// The handler is kept because a newly written lambda would not equal the subscribed one,
        /// and -= would then remove nothing.
        /// </summary>
        private readonly Dictionary<StreamlinkHttpHost, DataReceivedEventHandler> OutputHandlers = new Dictionary<StreamlinkHttpHost, DataReceivedEventHandler>();

        private StreamlinkLogForm()
        {
            Text = $"Streamlink Log - {Application.ProductName}";
            Size = new Size(700, 400);
            HostTabs = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(HostTabs);
            FormClosing += StreamlinkLogForm_FormClosing;
        }

        public static StreamlinkLogForm GetInstance()
        {
            if (Instance == null)
                Instance = new StreamlinkLogForm();
            // The handle lets output that arrives on other threads be added on this form's thread.
            if (!Instance.IsHandleCreated)
                Instance.CreateHandle();
            return Instance;
        }

        public void AddHttpHost(StreamlinkHttpHost host, string displayName)
        {
            var log = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                BackColor = TwitchColors.LightText,
                ForeColor = TwitchColors.DarkText,
                Font = new Font(FontFamily.GenericMonospace, 9F),
            };
            var page = new TabPage(displayName);
            page.Controls.Add(log);
            HostTabs.TabPages.Add(page);
            // A host added twice gets a second tab, and both maps then keep only the newer tab and
            // handler.
            HostPages[host] = page;

            // e.Data is never null here, because StreamlinkHttpHost drops null lines before it
            // raises OutputReceived.
            DataReceivedEventHandler handler = (sender, e) => log.InvokeIfRequired(() => log.AppendText(e.Data + Environment.NewLine));
            OutputHandlers[host] = handler;
            host.OutputReceived += handler;
        }

        public void RemoveHttpHost(StreamlinkHttpHost host)
        {
            TabPage page;
            if (!HostPages.TryGetValue(host, out page))
                return;

            // This needs the stored delegate, so it runs before the entry is removed from
            // OutputHandlers.
            host.OutputReceived -= OutputHandlers[host];
            OutputHandlers.Remove(host);
            HostPages.Remove(host);
            HostTabs.TabPages.Remove(page);
            // Disposing the page also disposes the text box it contains.
            page.Dispose();
        }

        private void StreamlinkLogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is turned into a hide. Closes for other reasons, such as
            // the application exiting, go through, so the form never blocks shutdown.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
