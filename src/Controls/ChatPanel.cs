/*
 * Shows a channel's chat in an embedded WebBrowser, with a text box for sending. AddMessage routes
 * each message type to a handler that builds an HTML fragment. AddMessageElement then wraps that
 * fragment in a timestamped div, appends it, trims the page to MAX_MESSAGES lines and keeps the
 * scroll position. SetUp must be called first: it loads a blank page, and the DocumentCompleted
 * handler then wires mouse and resize handlers, starts badge loading on a thread, applies the
 * style sheet and raises SetupCompleted. Emote lists are fetched on their own thread when a
 * user-state message arrives, and typed text leaves through InputEntered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Clitch.Twitch;
using Clitch.Twitch.Chat;
using Clitch.Utils;

namespace Clitch.Controls
{
    public class ChatPanel : UserControl
    {
        public delegate void InputEnteredEventHandler(object sender, InputEnteredEventArgs e);

        /// <summary>
        /// Format template for the page style sheet, with braces doubled so string.Format keeps
        /// them literal. SetStyle fills the slots in this order: {0} page background, {1} text
        /// colour, {2} system-message colour, {3} background for lines that mention the user and
        /// {4} timestamp colour.
        /// </summary>
        private const string CHAT_CSS = "body {{ background-color: {0}; color: {1}; font-family: 'Helvetica Neue', Helvetica, sans-serif; font-size: 12px; margin: 15px 15px 0; overflow-x: hidden; overflow-y: auto; }}\r\n" +
                                               "              .chat-line {{ padding: 5px; line-height: 20px; }}\r\n" +
                                               "              .system-message {{ font-style: italic; color: {2}; }}\r\n" +
                                               "              .user {{ font-weight: bold; cursor: pointer; }}\r\n" +
                                               "              .badge {{ height: 18px; min-width: 18px; display: inline-block; vertical-align: middle; margin: 1px 3px 1px 0; }}\r\n" +
                                               "              .emote {{ display: inline-block; vertical-align: middle; margin: -5px 0; }}\r\n" +
                                               "              .highlight {{ background-color: {3}; }}\r\n" +
                                               "              .timestamp {{ margin-right: 5px; color: {4}; }}";

        private const string DEFAULT_USER_COLOR = "#D2691E";
        private const string EMPTY_PAGE_URL = "about:blank";
        private const string PROFILE_URL = "https://www.twitch.tv/{0}/profile";
        private const string TWITCH_NOTIFICATION_USER = "twitchnotify";
        /// <summary>
        /// Upper bound on chat-line divs kept in the page. RemoveOldMessages drops the oldest lines
        /// beyond it after each append.
        /// </summary>
        private const int MAX_MESSAGES = 500;

        /// <summary>
        /// Only emotes whose code is a single run of word characters are offered in the picker. For
        /// example, Kappa passes, but a code with punctuation such as :) is dropped.
        /// </summary>
        private static readonly Regex EMOTE_REGEX = new Regex("^\\w+$", RegexOptions.Compiled);

        public Channel Broadcaster { get; private set; }
        public string UserName { get; private set; }
        public ChatStyle Style { get; private set; }

        /// <summary>
        /// Inline style given to each timestamp span. The empty string means shown, which is how
        /// TimestampsVisible reads it back; the default keeps timestamps hidden.
        /// </summary>
        private string TimestampStyle = "display: none;";
        /// <summary>
        /// Browser size as last seen by Browser_Resize, used to tell whether the view just got
        /// shorter.
        /// </summary>
        private Size BrowserSize;
        /// <summary>
        /// Keeps Browser_Resize from being subscribed more than once when DocumentCompleted fires
        /// again.
        /// </summary>
        private bool ResizeHandlerAdded;
        /// <summary>
        /// Badge lookup keyed by the entries of a message's badges tag. The badge-loading thread
        /// replaces the whole dictionary.
        /// </summary>
        private Dictionary<string, ChatBadge> Badges = new Dictionary<string, ChatBadge>();
        /// <summary>
        /// Applied in order to each private message body, with each processor receiving the
        /// previous one's output.
        /// </summary>
        private IChatMessageProcessor[] MessageProcessors;

        public event InputEnteredEventHandler InputEntered;
        public event EventHandler SetupCompleted;

        /// <summary>
        /// Stores the channel, user and starting style only. Nothing touches the browser document
        /// until SetUp loads a page, because SetStyle and the message methods need
        /// Browser.Document.
        /// </summary>
        public ChatPanel(Channel broadcaster, string userName, ChatStyle initialStyle = ChatStyle.Dark)
        {
            this.Broadcaster = broadcaster;
            this.UserName = userName;
            this.Style = initialStyle;
            this.MessageProcessors = new IChatMessageProcessor[] { new TwitchEmoteProcessor(), new TwitchBitsProcessor() };

            this.InitializeComponent();

            this.EmotePanel.EmoteClicked += EmotePanel_EmoteClicked;
        }

        /// <summary>
        /// Navigating to a blank page starts the setup chain. Its DocumentCompleted handler applies
        /// styles, hooks events and raises SetupCompleted, so callers should wait for that event
        /// before adding messages.
        /// </summary>
        public void SetUp()
        {
            this.Browser.Url = new Uri(EMPTY_PAGE_URL);
        }

        /// <summary>
        /// Picks a colour set for the style and writes it into the document's first style sheet,
        /// creating one only if the page has none. Repeated calls therefore rewrite the same sheet
        /// instead of stacking new ones. It then matches the WinForms controls to the background
        /// and text colours and records the style for the toggle menu.
        /// </summary>
        public void SetStyle(ChatStyle style)
        {
            Color background = style == ChatStyle.Dark ? TwitchColors.DarkBackground : TwitchColors.LightBackground;
            Color text = style == ChatStyle.Dark ? TwitchColors.MediumText : TwitchColors.DarkText;
            Color userHighlight = style == ChatStyle.Dark ? TwitchColors.LightPurple : TwitchColors.DarkPurple;
            Color timestamp = style == ChatStyle.Dark ? TwitchColors.DarkPurple : TwitchColors.LightPurple;

            var document = this.Browser.Document.DomDocument as mshtml.IHTMLDocument2;
            mshtml.IHTMLStyleSheet styleSheet;
            if (document.styleSheets.length == 0)
            {
                styleSheet = document.createStyleSheet(string.Empty, 0);
            }
            else
            {
                object index = 0;
                styleSheet = document.styleSheets.item(ref index) as mshtml.IHTMLStyleSheet;
            }

            styleSheet.cssText = string.Format(CHAT_CSS, ColorTranslator.ToHtml(background), ColorTranslator.ToHtml(text), ColorTranslator.ToHtml(userHighlight), ColorTranslator.ToHtml(timestamp), ColorTranslator.ToHtml(TwitchColors.MediumText));

            this.Splitter.BackColor = this.InputBox.BackColor = this.EmotePanel.BackColor = background;
            this.InputBox.ForeColor = this.EmotePanel.ForeColor = text;
            this.Style = style;
        }

        /// <summary>
        /// Read-only hides the input area by collapsing the lower splitter panel. The 15px bottom
        /// padding then keeps chat text off the control's lower edge, matching the page's side
        /// margins.
        /// </summary>
        public bool ReadOnly
        {
            get { return this.Splitter.Panel2Collapsed; }
            set
            {
                if (value == this.ReadOnly)
                {
                    return;
                }

                this.Splitter.Panel2Collapsed = value;

                if (value)
                {
                    this.Splitter.Panel1.Padding = new Padding(0, 0, 0, 15);
                }
                else
                {
                    this.Splitter.Panel1.Padding = new Padding(0);
                }
            }
        }

        /// <summary>
        /// Rewrites the style of the first child of every div, which AddMessageElement makes the
        /// timestamp span. Existing lines switch at once, and new lines pick up TimestampStyle.
        /// Whether the view was at the bottom is measured before the change and restored after,
        /// since showing or hiding timestamps can change line heights.
        /// </summary>
        public bool TimestampsVisible
        {
            get { return this.TimestampStyle == string.Empty; }
            set
            {
                if (value == this.TimestampsVisible)
                {
                    return;
                }

                bool isScrolledDown = this.IsScrolledDown(this.Browser.Height);

                this.TimestampStyle = value ? string.Empty : "display: none;";

                foreach (HtmlElement chatLine in this.Browser.Document.Body.GetElementsByTagName("div"))
                {
                    chatLine.FirstChild.Style = this.TimestampStyle;
                }

                if (isScrolledDown)
                {
                    this.ScrollDown();
                }
            }
        }

        /// <summary>
        /// Returns the text of the current selection in the chat page. It returns null when the
        /// document has no selection object or the range is not a text range; callers treat null
        /// and empty alike.
        /// </summary>
        private string GetSelection()
        {
            var document = this.Browser.Document.DomDocument as mshtml.IHTMLDocument2;
            if (document.selection == null)
            {
                return null;
            }

            var range = document.selection.createRange() as mshtml.IHTMLTxtRange;
            if (range == null)
            {
                return null;
            }

            return range.text;
        }

        /// <summary>
        /// Unknown names give an empty string, so the line simply has no image for that badge. This
        /// includes every name before the badge-loading thread has filled Badges. Both the URL and
        /// the alt text are HTML-encoded, and the alt text falls back to the raw badge name when
        /// the badge has no title.
        /// </summary>
        private string GetBadgeHtml(string badgeName)
        {
            ChatBadge badge = null;
            this.Badges.TryGetValue(badgeName, out badge);

            if (badge == null)
            {
                return string.Empty;
            }

            return "<img class=\"badge\" src=\"" + WebUtility.HtmlEncode(badge.SmallUrl.AbsoluteUri) + "\" alt=\"" + WebUtility.HtmlEncode(string.IsNullOrEmpty(badge.Title) ? badgeName : badge.Title) + "\" />";
        }

        /// <summary>
        /// Normalises a colour tag to an HTML colour string for the inline style. Missing values,
        /// values ColorTranslator cannot parse (it throws) and empty results all map to
        /// DEFAULT_USER_COLOR.
        /// </summary>
        private static string GetUserColor(string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                return DEFAULT_USER_COLOR;
            }

            try
            {
                Color parsed = ColorTranslator.FromHtml(color);
                if (parsed.IsEmpty)
                {
                    return DEFAULT_USER_COLOR;
                }

                return ColorTranslator.ToHtml(parsed);
            }
            catch (Exception)
            {
                return DEFAULT_USER_COLOR;
            }
        }

        /// <summary>
        /// Builds one chat line: a timestamp span followed by the given HTML, which is inserted as
        /// is. Callers must therefore HTML-encode any text that should not be read as markup.
        /// Scroll state is sampled before appending. Afterwards the view either follows to the
        /// bottom or, if the reader had scrolled up, moves up by the height of the lines
        /// RemoveOldMessages cut, so the same content stays in view.
        /// </summary>
        private HtmlElement AddMessageElement(string innerHtml)
        {
            HtmlElement container = null;

            Action action = () =>
            {
                bool isScrolledDown = this.IsScrolledDown(this.Browser.Height);

                container = this.Browser.Document.CreateElement("div");
                container.SetAttribute("className", "chat-line");
                container.InnerHtml = "<span class=\"timestamp\" style=\"" + this.TimestampStyle + "\">" + DateTime.Now.ToShortTimeString() + "</span>" + innerHtml;
                this.Browser.Document.Body.AppendChild(container);

                int removedMessagesHeight = this.RemoveOldMessages();

                if (isScrolledDown)
                {
                    this.ScrollDown();
                }
                else
                {
                    // Example: ScrollTop 300 with 120px removed becomes 180. With 400px removed
                    // the result would be negative, so it clamps to 0.
                    if (this.Browser.Document.Body.ScrollTop - removedMessagesHeight <= 0)
                    {
                        this.Browser.Document.Body.ScrollTop = 0;
                    }
                    else
                    {
                        this.Browser.Document.Body.ScrollTop -= removedMessagesHeight;
                    }
                }
            };

            // Routed through InvokeIfRequired because lines are also added from the badge-loading
            // thread. The container is assigned inside the action and read after it.
            Utils.Utils.InvokeIfRequired(this.Browser, action);

            return container;
        }

        /// <summary>
        /// Dispatches by message type. Notices and private messages from the twitchnotify account
        /// are shown as plain system lines; their text is encoded here because AddSystemMessage
        /// inserts HTML. Types not listed are ignored.
        /// </summary>
        public void AddMessage(ChatMessageType messageType, string userName, string message, Dictionary<string, string> tags)
        {
            if (messageType == ChatMessageType.Notice || (messageType == ChatMessageType.PrivMsg && userName.ToLower() == TWITCH_NOTIFICATION_USER))
            {
                this.AddSystemMessage(WebUtility.HtmlEncode(message));
            }
            else if (messageType == ChatMessageType.ClearChat)
            {
                this.ProcessClearChatMessage(userName, message, tags);
            }
            else if (messageType == ChatMessageType.UserState)
            {
                this.ProcessUserStateMessage(userName, message, tags);
            }
            else if (messageType == ChatMessageType.UserNotice)
            {
                this.ProcessUserNoticeMessage(userName, message, tags);
            }
            else if (messageType == ChatMessageType.PrivMsg)
            {
                this.ProcessPrivateMessage(userName, message, tags);
            }
        }

        /// <summary>
        /// Takes HTML, not plain text: callers encode user-supplied parts themselves, as
        /// ProcessClearChatMessage does.
        /// </summary>
        public void AddSystemMessage(string message)
        {
            this.AddMessageElement("<span class=\"system-message\">" + message + "</span>");
        }

        /// <summary>
        /// An empty message means the whole chat was cleared, so every line is removed before the
        /// notice. Otherwise the message names the affected user: a ban-duration tag gives a
        /// timeout, and its absence gives a ban. A ban-reason tag is appended. For example, bob,
        /// 600 and spam give 'bob was timed out for 600 seconds. (Reason: spam)'.
        /// </summary>
        private void ProcessClearChatMessage(string userName, string message, Dictionary<string, string> tags)
        {
            if (string.IsNullOrEmpty(message))
            {
                this.ClearMessages();
                this.AddSystemMessage("Chat was cleared by a moderator.");
            }
            else
            {
                string changeMessage = null;
                string timeoutDuration = null;
                string banReason = null;

                tags.TryGetValue("ban-duration", out timeoutDuration);
                if (!string.IsNullOrEmpty(timeoutDuration))
                {
                    changeMessage = WebUtility.HtmlEncode(message) + " was timed out for " + WebUtility.HtmlEncode(timeoutDuration) + " seconds.";
                }
                else
                {
                    changeMessage = WebUtility.HtmlEncode(message) + " was banned.";
                }

                tags.TryGetValue("ban-reason", out banReason);
                if (!string.IsNullOrEmpty(banReason))
                {
                    changeMessage += " (Reason: " + WebUtility.HtmlEncode(banReason) + ")";
                }

                this.AddSystemMessage(changeMessage);
            }
        }

        /// <summary>
        /// Fetches the emotes of the user's emote sets on a new thread so the network call does not
        /// block the caller, defaulting to set 0 when the tag is missing. A failed fetch replaces
        /// the picker with an error note. Otherwise emotes whose code fails EMOTE_REGEX or that
        /// have no image are dropped, and the rest are sorted and handed to the panel.
        /// </summary>
        private void ProcessUserStateMessage(string userName, string message, Dictionary<string, string> tags)
        {
            string emoteSetIds = "0";
            if (!tags.TryGetValue("emote-sets", out emoteSetIds))
            {
                emoteSetIds = "0";
            }

            var fetchAndShowEmotesThread = new Thread(() =>
            {
                try
                {
                    List<Emote> emotes;
                    try
                    {
                        emotes = Emote.GetForEmoteSets(emoteSetIds);
                    }
                    catch
                    {
                        Utils.Utils.InvokeIfRequired(this.EmotePanel, () => this.EmotePanel.ShowText("An error occured while loading emotes. You may try to reload them by hiding the chat and showing it again."));
                        return;
                    }

                    emotes.RemoveAll(emote => !EMOTE_REGEX.IsMatch(emote.Code) || emote.Image == null);
                    emotes.Sort();

                    Utils.Utils.InvokeIfRequired(this.EmotePanel, () => this.EmotePanel.ShowEmotes(emotes));
                }
                catch (ArgumentException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            });

            fetchAndShowEmotesThread.Start();
        }

        /// <summary>
        /// Only resub notices are shown, using the server-supplied system-msg text plus the user's
        /// own message in brackets when present. Other notice ids, and resubs without system-msg,
        /// add nothing.
        /// </summary>
        public void ProcessUserNoticeMessage(string userName, string message, Dictionary<string, string> tags)
        {
            string msgId = null;
            tags.TryGetValue("msg-id", out msgId);

            if (msgId == "resub")
            {
                string systemMessage = null;
                tags.TryGetValue("system-msg", out systemMessage);

                if (!string.IsNullOrEmpty(systemMessage))
                {
                    systemMessage = WebUtility.HtmlEncode(systemMessage);

                    if (!string.IsNullOrEmpty(message))
                    {
                        systemMessage += " (Message: " + WebUtility.HtmlEncode(message) + ")";
                    }

                    this.AddSystemMessage(systemMessage);
                }
            }
        }

        /// <summary>
        /// Builds the badge images, the coloured display name and the message body, then appends
        /// the line and adjusts the returned element. The display name falls back to the login
        /// name. Badges come from the comma-separated badges tag, with each entry looked up whole
        /// in Badges.
        /// </summary>
        public void ProcessPrivateMessage(string userName, string message, Dictionary<string, string> tags)
        {
            string displayName = null;
            string color = null;
            string badges = null;

            tags.TryGetValue("display-name", out displayName);
            if (string.IsNullOrEmpty(displayName))
            {
                displayName = userName;
            }

            tags.TryGetValue("color", out color);
            color = GetUserColor(color);

            tags.TryGetValue("badges", out badges);

            string chatLineHtml = string.Empty;

            if (!string.IsNullOrEmpty(badges))
            {
                foreach (string badgeName in badges.Split(','))
                {
                    chatLineHtml += this.GetBadgeHtml(badgeName);
                }
            }

            bool isAction = message.StartsWith("\u0001ACTION");
            if (isAction)
            {
                message = message.Replace("\u0001", string.Empty).Substring(7);
            }

            // The processors' combined output is inserted into the page without further encoding,
            // so it is treated as HTML.
            foreach (IChatMessageProcessor processor in this.MessageProcessors)
            {
                message = processor.ProcessMessage(message, tags);
            }

            // Action lines drop the colon after the name; the whole line is coloured in the user's
            // colour further down.
            chatLineHtml += "<span class=\"user\" style=\"color: " + color + ";\">" + WebUtility.HtmlEncode(displayName) + "</span>" + (isAction ? string.Empty : ":") + " <span class=\"message\">" + message + "</span>";

            HtmlElement chatLineElement = this.AddMessageElement(chatLineHtml);

            // Mentions are matched case-insensitively in the processed body. For example, '@NAME'
            // highlights the line when UserName is 'name'.
            if (!string.IsNullOrEmpty(this.UserName) && message.ToLower().Contains("@" + this.UserName.ToLower()))
            {
                chatLineElement.SetAttribute("className", chatLineElement.GetAttribute("className") + " highlight");
            }

            if (isAction)
            {
                chatLineElement.Style = "color: " + color + ";";
            }

            // Index 1 is the name span: the timestamp span comes first, and badges are img
            // elements rather than spans. The login name is stored on it so the context menu can
            // build the profile URL even when the display name differs.
            HtmlElement userElement = chatLineElement.GetElementsByTagName("span")[1];
            userElement.SetAttribute("userName", userName);

            // Hooked per line so that clicking a name opens its own menu.
            Utils.Utils.InvokeIfRequired(this.Browser, () => userElement.MouseDown += UserElement_MouseDown);
        }

        /// <summary>
        /// True when the content fits within browserHeight or the page is scrolled exactly to its
        /// end. For example, content 1000px high in a 490px view gives an offset of 510, so only
        /// ScrollTop 510 counts. The height is a parameter so Browser_Resize can test against the
        /// size before the resize.
        /// </summary>
        private bool IsScrolledDown(int browserHeight)
        {
            bool result = false;
            Action action = () =>
            {
                int scrollOffset = this.Browser.Document.Body.ScrollRectangle.Height - browserHeight;
                result = scrollOffset <= 0 || (scrollOffset > 0 && this.Browser.Document.Body.ScrollTop == scrollOffset);
            };

            Utils.Utils.InvokeIfRequired(this.Browser, action);

            return result;
        }

        /// <summary>
        /// Scrolls to the last line, and does nothing when the content already fits.
        /// </summary>
        private void ScrollDown()
        {
            Action action = () =>
            {
                int scrollOffset = this.Browser.Document.Body.ScrollRectangle.Height - this.Browser.Height;
                if (scrollOffset > 0)
                {
                    this.Browser.Document.Body.ScrollTop = scrollOffset;
                }
            };

            Utils.Utils.InvokeIfRequired(this.Browser, action);
        }

        /// <summary>
        /// Removes the oldest divs beyond MAX_MESSAGES and returns their combined height for scroll
        /// correction. For example, 503 divs remove the first three, while 500 or fewer remove
        /// nothing and return 0.
        /// </summary>
        private int RemoveOldMessages()
        {
            HtmlElementCollection messages = this.Browser.Document.GetElementsByTagName("div");

            int numberOfMessagesToRemove = messages.Count - MAX_MESSAGES;
            if (numberOfMessagesToRemove <= 0)
            {
                return 0;
            }

            int numberOfMessagesRemoved = 0;
            int totalHeight = 0;

            foreach (HtmlElement chatLine in messages)
            {
                numberOfMessagesRemoved++;

                totalHeight += chatLine.OffsetRectangle.Height;

                var child = chatLine.DomElement as mshtml.IHTMLDOMNode;
                child.parentNode.removeChild(child);

                if (numberOfMessagesRemoved == numberOfMessagesToRemove)
                {
                    break;
                }
            }

            return totalHeight;
        }

        /// <summary>
        /// Removes every div through the DOM, leaving the body and the style sheet in place so
        /// styling survives.
        /// </summary>
        public void ClearMessages()
        {
            Action action = () =>
            {
                var document = this.Browser.Document.DomDocument as mshtml.HTMLDocumentClass;
                foreach (mshtml.IHTMLDOMNode element in document.getElementsByTagName("div"))
                {
                    element.parentNode.removeChild(element);
                }
            };

            Utils.Utils.InvokeIfRequired(this.Browser, action);
        }

        /// <summary>
        /// With spacing, a trailing space is always added, and a leading one too when the caret
        /// follows a non-space character. For example, with the caret after 'hi', 'Kappa' is
        /// inserted as ' Kappa ', giving 'hi Kappa '.
        /// </summary>
        private void InsertChatBoxText(string text, bool useSpacing = true)
        {
            if (useSpacing)
            {
                text += " ";

                if (this.InputBox.SelectionStart > 0 && this.InputBox.Text[this.InputBox.SelectionStart - 1] != ' ')
                {
                    text = " " + text;
                }
            }

            this.InputBox.Text = this.InputBox.Text.Insert(this.InputBox.SelectionStart, text);
        }

        #region Event handlers

        /// <summary>
        /// Runs after SetUp loads the blank page. The body MouseDown handler is attached on every
        /// load because each load brings a new body; the resize handler is attached only once.
        /// Badges load on a background thread, and a WebException becomes a system line instead.
        /// Styling must come after the load since SetStyle needs the document, and SetupCompleted
        /// is raised last.
        /// </summary>
        private void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.Browser.Document.Body.MouseDown += Body_MouseDown;
            if (!this.ResizeHandlerAdded)
            {
                this.BrowserSize = new Size(this.Browser.Width, this.Browser.Height);
                this.Browser.Resize += Browser_Resize;
                this.ResizeHandlerAdded = true;
            }

            var fetchBadgesThread = new Thread(() =>
            {
                try
                {
                    this.Badges = this.Broadcaster.GetBadges();
                }
                catch (WebException)
                {
                    this.AddSystemMessage("Unable to load chat badges for this channel - they will not appear next to user names.");
                }
            });

            fetchBadgesThread.Start();

            this.SetStyle(this.Style);
            this.EmotePanel.ShowText("Emotes are currently being loaded... Please wait.");

            if (this.SetupCompleted != null)
            {
                this.SetupCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Browser shortcuts are turned off in InitializeComponent, so Ctrl+C is handled here by
        /// copying the selection. The key is then passed on to this control's own PreviewKeyDown
        /// subscribers.
        /// </summary>
        private void Browser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                string selection = this.GetSelection();
                if (!string.IsNullOrEmpty(selection))
                {
                    Clipboard.SetText(selection);
                }
            }

            this.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// When the view gets shorter, a reader who was at the bottom under the old height is kept
        /// at the bottom; growing needs no correction. The stored size is updated on every resize.
        /// </summary>
        private void Browser_Resize(object sender, EventArgs e)
        {
            if (this.Browser.Height < this.BrowserSize.Height && this.IsScrolledDown(this.BrowserSize.Height))
            {
                this.ScrollDown();
            }

            this.BrowserSize = new Size(this.Browser.Width, this.Browser.Height);
        }

        /// <summary>
        /// Any click in the page closes the emote picker. Only a right click opens the menu, which
        /// offers Copy when text is selected plus the timestamp and style toggles.
        /// </summary>
        private void Body_MouseDown(object sender, HtmlElementEventArgs e)
        {
            this.EmotePanel.Visible = false;

            if (e.MouseButtonsPressed != MouseButtons.Right)
            {
                return;
            }

            string selection = this.GetSelection();
            var menu = new ContextMenuStrip();

            if (!string.IsNullOrEmpty(selection))
            {
                menu.Items.Add("Copy", null, (object obj, EventArgs args) => Clipboard.SetText(selection));
            }

            menu.Items.Add("Toggle timestamps", null, (object obj, EventArgs args) => this.TimestampsVisible = !this.TimestampsVisible);
            menu.Items.Add("Toggle dark/light style", null, (object obj, EventArgs args) => this.SetStyle(this.Style == ChatStyle.Dark ? ChatStyle.Light : ChatStyle.Dark));

            menu.Show(this.Browser, e.MousePosition);
        }

        /// <summary>
        /// Forwarded so key handling registered on the panel also sees keys typed in the input box.
        /// </summary>
        private void InputBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Measures the wrapped text at the box width and shows a vertical scroll bar only when
        /// that text is taller than the box.
        /// </summary>
        private void InputBox_TextChanged(object sender, EventArgs e)
        {
            int textHeight = TextRenderer.MeasureText(this.InputBox.Text, this.InputBox.Font, new Size(this.InputBox.Width, int.MaxValue), TextFormatFlags.Default | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak).Height;

            if (textHeight > this.InputBox.Height)
            {
                this.InputBox.ScrollBars = ScrollBars.Vertical;
            }
            else
            {
                this.InputBox.ScrollBars = ScrollBars.None;
            }
        }

        /// <summary>
        /// Enter submits, with line breaks turned into spaces. The event fires only when the panel
        /// is editable, the text is non-empty and there is a subscriber, but the box is cleared in
        /// every case. Setting Handled stops the multiline box from inserting a new line.
        /// </summary>
        private void InputBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.EmotePanel.Visible = false;

                if (!this.ReadOnly && !string.IsNullOrEmpty(this.InputBox.Text) && this.InputEntered != null)
                {
                    this.InputEntered(this, new InputEnteredEventArgs(this.InputBox.Text.Replace('\n', ' ').Replace('\r', ' ')));
                }

                this.InputBox.Clear();

                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows a menu headed by the clicked name's text, and the profile link uses the login name
        /// stored in the userName attribute. Mention is offered only when input is enabled.
        /// BubbleEvent is cleared so the body's MouseDown handler does not also run for this click.
        /// </summary>
        private void UserElement_MouseDown(object sender, HtmlElementEventArgs e)
        {
            this.EmotePanel.Visible = false;

            var senderElement = sender as HtmlElement;
            string userName = senderElement.GetAttribute("userName");

            var menu = new ContextMenuStrip();

            var userNameItem = new ToolStripLabel(senderElement.InnerText);
            userNameItem.Font = new Font(userNameItem.Font, FontStyle.Bold);

            menu.Items.Add(userNameItem);
            menu.Items.Add("Visit profile on Twitch", null, (object obj, EventArgs args) => Process.Start(string.Format(PROFILE_URL, userName)));
            if (!this.ReadOnly)
            {
                menu.Items.Add("Mention in chat", null, (object obj, EventArgs args) => this.InsertChatBoxText("@" + userName));
            }

            menu.Show(this.Browser, e.ClientMousePosition);
            e.BubbleEvent = false;
        }

        /// <summary>
        /// Toggles the emote picker that floats over the chat area.
        /// </summary>
        private void EmoteIcon_Click(object sender, EventArgs e)
        {
            this.EmotePanel.Visible = !this.EmotePanel.Visible;
        }

        /// <summary>
        /// Inserts the clicked emote's code with surrounding spaces where needed.
        /// </summary>
        private void EmotePanel_EmoteClicked(object sender, EmoteClickedEventArgs e)
        {
            this.InsertChatBoxText(e.Emote.Code);
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The upper splitter panel holds the browser, with the emote picker anchored over its
        /// lower left and hidden at start; the lower, fixed-size panel holds the input box and
        /// emote icon. Navigation, drag-drop, the browser's context menu and its shortcuts are
        /// disabled, so menus and copying come from the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.Splitter = new System.Windows.Forms.SplitContainer();
            this.EmotePanel = new Clitch.Controls.EmotePanel();
            this.Browser = new System.Windows.Forms.WebBrowser();
            this.InputPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.InputBox = new System.Windows.Forms.TextBox();
            this.EmoteIcon = new System.Windows.Forms.PictureBox();
            this.Splitter.Panel1.SuspendLayout();
            this.Splitter.Panel2.SuspendLayout();
            this.Splitter.SuspendLayout();
            this.InputPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmoteIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // Splitter
            // 
            this.Splitter.BackColor = System.Drawing.Color.Black;
            this.Splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.Splitter.IsSplitterFixed = true;
            this.Splitter.Location = new System.Drawing.Point(0, 0);
            this.Splitter.Name = "Splitter";
            this.Splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // Splitter.Panel1
            // 
            this.Splitter.Panel1.Controls.Add(this.EmotePanel);
            this.Splitter.Panel1.Controls.Add(this.Browser);
            // 
            // Splitter.Panel2
            // 
            this.Splitter.Panel2.Controls.Add(this.InputPanel);
            this.Splitter.Size = new System.Drawing.Size(340, 561);
            this.Splitter.SplitterDistance = 490;
            this.Splitter.SplitterWidth = 1;
            this.Splitter.TabIndex = 0;
            // 
            // EmotePanel
            // 
            this.EmotePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EmotePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EmotePanel.Location = new System.Drawing.Point(15, 290);
            this.EmotePanel.Name = "EmotePanel";
            this.EmotePanel.Padding = new System.Windows.Forms.Padding(10);
            this.EmotePanel.Size = new System.Drawing.Size(285, 200);
            this.EmotePanel.TabIndex = 1;
            this.EmotePanel.Visible = false;
            // 
            // Browser
            // 
            this.Browser.AllowNavigation = false;
            this.Browser.AllowWebBrowserDrop = false;
            this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browser.IsWebBrowserContextMenuEnabled = false;
            this.Browser.Location = new System.Drawing.Point(0, 0);
            this.Browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.Browser.Name = "Browser";
            this.Browser.ScriptErrorsSuppressed = true;
            this.Browser.Size = new System.Drawing.Size(340, 490);
            this.Browser.TabIndex = 0;
            this.Browser.WebBrowserShortcutsEnabled = false;
            this.Browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.Browser_DocumentCompleted);
            this.Browser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Browser_PreviewKeyDown);
            // 
            // InputPanel
            // 
            this.InputPanel.Controls.Add(this.InputBox);
            this.InputPanel.Controls.Add(this.EmoteIcon);
            this.InputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputPanel.Location = new System.Drawing.Point(0, 0);
            this.InputPanel.Name = "InputPanel";
            this.InputPanel.Padding = new System.Windows.Forms.Padding(15, 15, 10, 15);
            this.InputPanel.Size = new System.Drawing.Size(340, 70);
            this.InputPanel.TabIndex = 0;
            // 
            // InputBox
            // 
            this.InputBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.InputBox.BackColor = System.Drawing.Color.Black;
            this.InputBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InputBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputBox.ForeColor = System.Drawing.SystemColors.Window;
            this.InputBox.Location = new System.Drawing.Point(15, 15);
            this.InputBox.Margin = new System.Windows.Forms.Padding(0);
            this.InputBox.Multiline = true;
            this.InputBox.Name = "InputBox";
            this.InputBox.Size = new System.Drawing.Size(285, 40);
            this.InputBox.TabIndex = 2;
            this.InputBox.TextChanged += new System.EventHandler(this.InputBox_TextChanged);
            this.InputBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputBox_KeyPress);
            this.InputBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.InputBox_PreviewKeyDown);
            // 
            // EmoteIcon
            // 
            this.EmoteIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.EmoteIcon.Image = global::Clitch.Properties.Resources.Smiley;
            this.EmoteIcon.Location = new System.Drawing.Point(306, 23);
            this.EmoteIcon.Margin = new System.Windows.Forms.Padding(6, 8, 0, 0);
            this.EmoteIcon.Name = "EmoteIcon";
            this.EmoteIcon.Size = new System.Drawing.Size(24, 24);
            this.EmoteIcon.TabIndex = 4;
            this.EmoteIcon.TabStop = false;
            this.EmoteIcon.Click += new System.EventHandler(this.EmoteIcon_Click);
            // 
            // ChatPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Splitter);
            this.Name = "ChatPanel";
            this.Size = new System.Drawing.Size(340, 561);
            this.Splitter.Panel1.ResumeLayout(false);
            this.Splitter.Panel2.ResumeLayout(false);
            this.Splitter.ResumeLayout(false);
            this.InputPanel.ResumeLayout(false);
            this.InputPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmoteIcon)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer Splitter;
        private System.Windows.Forms.WebBrowser Browser;
        private System.Windows.Forms.FlowLayoutPanel InputPanel;
        private System.Windows.Forms.TextBox InputBox;
        private System.Windows.Forms.PictureBox EmoteIcon;
        private EmotePanel EmotePanel;

        #endregion
    }
}
