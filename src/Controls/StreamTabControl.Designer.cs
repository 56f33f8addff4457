using System.Drawing;
using System.Windows.Forms;
using Clitch.Providers;
using Clitch.Settings;
using Clitch.Twitch;
using Clitch.Utils;

namespace Clitch.Controls
{
    public partial class StreamTabControl
    {
        #region Fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CustomTabControl TabContainer;
        #endregion Fields

        #region Protected Methods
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
            base.Dispose(disposing);
        }
        #endregion Protected Methods

        #region Private Methods
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabContainer = new CustomTabControl();
            this.SuspendLayout();
            // 
            // TabContainer
            // 
            this.TabContainer.AllowDrop = true;
            this.TabContainer.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.TabContainer.DisplayStyleProvider.BorderColor = SystemColors.ControlDark;
            this.TabContainer.DisplayStyleProvider.BorderColorHot = SystemColors.ControlDark;
            this.TabContainer.DisplayStyleProvider.BorderColorSelected = Color.DimGray;
            this.TabContainer.DisplayStyleProvider.CloserColor = Color.DarkGray;
            this.TabContainer.DisplayStyleProvider.FocusTrack = true;
            this.TabContainer.DisplayStyleProvider.HotTrack = false;
            this.TabContainer.DisplayStyleProvider.ImageAlign = ContentAlignment.MiddleLeft;
            this.TabContainer.DisplayStyleProvider.Opacity = 1F;
            this.TabContainer.DisplayStyleProvider.Overlap = 0;
            this.TabContainer.DisplayStyleProvider.Padding = new Point(0, 0);
            this.TabContainer.DisplayStyleProvider.Radius = 2;
            this.TabContainer.DisplayStyleProvider.ShowTabCloser = true;
            this.TabContainer.DisplayStyleProvider.TextColor = SystemColors.ControlText;
            this.TabContainer.DisplayStyleProvider.TextColorDisabled = SystemColors.ControlDark;
            this.TabContainer.DisplayStyleProvider.TextColorSelected = SystemColors.ControlText;
            this.TabContainer.DrawPageBorder = true;
            this.TabContainer.ItemSize = new Size(150, 29);
            this.TabContainer.Location = new Point(3, 3);
            this.TabContainer.Margin = new Padding(0);
            this.TabContainer.Name = "TabContainer";
            this.TabContainer.SelectedIndex = 0;
            this.TabContainer.ShowToolTips = true;
            this.TabContainer.Size = new Size(771, 551);
            this.TabContainer.SizeMode = TabSizeMode.Fixed;
            this.TabContainer.TabIndex = 0;
            this.TabContainer.TabClosing += TabContainer_TabClosing;
            // 
            // StreamTabControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.TabContainer);
            this.Margin = new Padding(0);
            this.Name = "StreamTabControl";
            this.Size = new Size(770, 550);
            this.Paint += StreamTabControl_Paint;
            this.ResumeLayout(false);
        }
        #endregion Private Methods
    }
}
