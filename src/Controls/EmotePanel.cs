/*
 * Shows a set of emote images as clickable picture boxes in a scrolling flow layout, or a single
 * text message in their place. ShowEmotes and ShowText swap the panel's content by detaching the
 * emote container and clearing whatever else is inside. ShowEmotes then re-adds the container;
 * ShowText adds a label instead. Each picture box keeps its Emote in Tag, which the hover handler
 * reads for the tooltip and the click handler passes on through EmoteClicked.
 */
using Clitch.Twitch;
using Clitch.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Clitch.Controls;

public class EmotePanel : UserControl
{
    /// <summary>
    /// Largest width and height, in pixels, given to an emote box, and the cell size every box is
    /// padded out to with margins.
    /// </summary>
    private const int MAX_EMOTE_SIZE = 38;

    public event EmoteClickedEventHandler EmoteClicked;
    public delegate void EmoteClickedEventHandler(object sender, EmoteClickedEventArgs e);

    #region Designer
    private System.ComponentModel.IContainer components;

    private FlowLayoutPanel EmoteContainer;
    private readonly ToolTip EmoteToolTip = new ToolTip();

    public EmotePanel()
    {
        InitializeComponent();
    }

    public void ShowEmotes(IEnumerable<Emote> emotes)
    {
        // Clearing disposes a label left by ShowText; the emote container is kept and re-added
        // below.
        Controls.Remove(EmoteContainer);
        Controls.ClearAndDispose();
        EmoteContainer.Controls.ClearAndDispose();
        Controls.Add(EmoteContainer);

        foreach (var emote in emotes)
        {
            var emoteBox = new PictureBox();
            emoteBox.Size = new(Math.Min(emote.Image.Width, MAX_EMOTE_SIZE), Math.Min(emote.Image.Height, MAX_EMOTE_SIZE));

            // Margins pad each box to a MAX_EMOTE_SIZE cell. A 28-pixel-wide image leaves 10,
            // split 5 left and 5 right; a 27-pixel one leaves 11, split 6 left and 5 right. The
            // top takes half the vertical gap, rounded up, while the bottom is always 1.
            var xMargin = MAX_EMOTE_SIZE - emoteBox.Width;
            var yMargin = MAX_EMOTE_SIZE - emoteBox.Height;
            emoteBox.Margin = new((int)Math.Ceiling(xMargin / 2.0), (int)Math.Ceiling(yMargin / 2.0), (int)Math.Floor(xMargin / 2.0), 1);

            emoteBox.Image = emote.Image;
            emoteBox.Tag = emote;
            emoteBox.Cursor = Cursors.Hand;
            // The tooltip text is only set when the pointer first rests on a box.
            emoteBox.MouseHover += EmoteBox_MouseHover;
            emoteBox.Click += EmoteBox_Click;
            // Double clicks are also wired, so a second quick click still raises EmoteClicked.
            emoteBox.DoubleClick += EmoteBox_Click;
            EmoteContainer.Controls.Add(emoteBox);
        }
    }

    public void ShowText(string text)
    {
        // Same removal as ShowEmotes, but the container is not re-added; its picture boxes stay in
        // it until the next ShowEmotes.
        Controls.Remove(EmoteContainer);
        Controls.ClearAndDispose();
        var label = new Label();
        label.Text = text;
        label.Dock = DockStyle.Fill;
        Controls.Add(label);
    }

    void EmoteBox_MouseHover(object sender, EventArgs e)
    {
        var emoteBox = sender as PictureBox;
        EmoteToolTip.SetToolTip(emoteBox, (emoteBox.Tag as Emote).Code);
    }

    void EmoteBox_Click(object sender, EventArgs e)
    {
        var emoteBox = sender as PictureBox;

        if (EmoteClicked is not null)
        {
            EmoteClicked(this, new EmoteClickedEventArgs(emoteBox.Tag as Emote));
        }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        // The tooltip is created in a field rather than through components, so it is disposed
        // separately here.
        if (disposing)
        {
            EmoteToolTip.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.EmoteContainer = new System.Windows.Forms.FlowLayoutPanel();
        this.SuspendLayout();
        // 
        // EmoteContainer
        // 
        this.EmoteContainer.AutoScroll = true;
        this.EmoteContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.EmoteContainer.Location = new System.Drawing.Point(10, 10);
        this.EmoteContainer.Name = "EmoteContainer";
        this.EmoteContainer.Size = new System.Drawing.Size(263, 178);
        this.EmoteContainer.TabIndex = 0;
        // 
        // EmotePanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(this.EmoteContainer);
        this.Name = "EmotePanel";
        this.Padding = new System.Windows.Forms.Padding(10);
        this.Size = new System.Drawing.Size(283, 198);
        this.ResumeLayout(false);
    }
    #endregion
    #endregion
}
