/*
 * Lists games from a game provider as clickable panels, headed by a panel for all games, with
 * Reload and Load More buttons. LoadGames cancels any running load, stops the provider's periodic
 * updates, and builds panels on a BackgroundTask. When that finishes, the panels are shown and the
 * buttons return. If any game was listed, the provider is set up to refresh the list on the reload
 * interval. Each refresh raises UpdateFinished, which builds a fresh panel list in the background
 * and replaces the shown panels while keeping the scroll position. Clicking a panel raises
 * GameClicked with that game's stream provider.
 */
using Clitch.Providers;
using Clitch.Settings;
using Clitch.Twitch;
using Clitch.Utils;
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace Clitch.Controls;

public class GameProviderPanel : UserControl
{
    public Provider<GameEntry> Provider { get; private set; }
    /// <summary>
    /// Holds the most recent background load, so LoadGames can cancel it before starting another.
    /// </summary>
    private BackgroundTask<List<GamePanel>> GamePanelLoader;

    /// <summary>
    /// Set once a load has listed at least one game and the provider's updates were set up; nothing
    /// here sets it back to false.
    /// </summary>
    public bool SetupCompleted { get; private set; }

    public event GameClickedEventHandler GameClicked;
    public delegate void GameClickedEventHandler(object sender, GameClickedEventArgs e);

    #region Designer
    private System.ComponentModel.IContainer components;

    private SplitContainer MainLayout;
    private FlowLayoutPanel GameContainer;
    private SplitContainer TopSplitter;
    private FlowLayoutPanel ButtonPanel;
    private Button ReloadButton;
    private Button MoreButton;
    private Label TitleLabel;

    public GameProviderPanel(Provider<GameEntry> provider)
    {
        Provider = provider;
        Provider.UpdateFinished += Provider_UpdateFinished;
        InitializeComponent();

        Dock = DockStyle.Fill;
        BackColor = TwitchColors.MediumText;
        MainLayout.Panel1.BackColor = MainLayout.Panel2.BackColor = TwitchColors.DarkText;
        GameContainer.HorizontalScroll.Maximum = 0;
        GameContainer.AutoScroll = true;
        TitleLabel.ForeColor = TwitchColors.LightText;
        ReloadButton.ForeColor = MoreButton.ForeColor = TwitchColors.LightText;
        ReloadButton.BackColor = MoreButton.BackColor = TwitchColors.ButtonColor;
        TitleLabel.Text = provider.GetTitle();
    }

    public void LoadGames(bool append = false)
    {
        if (GamePanelLoader != null)
        {
            GamePanelLoader.Cancel();
        }

        // Updates are stopped during the load and set up again in GameAndPanelLoader_Finished. The
        // buttons stay hidden until then, so they cannot start another load meanwhile.
        Provider.StopUpdating();
        ButtonPanel.Visible = false;

        if (append)
        {
            GamePanelLoader = new(delegate
            {
                // The offset is the number of panels already shown, the all-games panel included;
                // LoadGamesAndPanels subtracts one for it.
                return LoadGamesAndPanels((uint)GameContainer.Controls.Count);
            });
            GamePanelLoader.Finished += GameAndPanelLoader_Finished;
        }
        else
        {
            GamePanelLoader = new(delegate
            {
                return LoadGamesAndPanels(0);
            });
            // A reload removes the old panels only once the new ones are ready, so the list stays
            // filled while loading.
            GamePanelLoader.Finished += (s, e) =>
            {
                GameContainer.Controls.ClearAndDispose();
                GameAndPanelLoader_Finished(s, e);
            };
        }

        GamePanelLoader.Start();
    }

    private List<GamePanel> LoadGamesAndPanels(uint offset)
    {
        // With a batch size of 20, the first load (offset 0) adds the all-games panel and asks for
        // 19 games. A later Load More with 20 panels shown asks for 20 games from offset 19, which
        // is the 20th game.
        uint itemsToRetrieve = ValidatedSettings.GameBatchSize.Value;
        var panels = new List<GamePanel>();

        try
        {
            if (offset == 0)
            {
                // Add GamePanel for listing all streams on top
                panels.Add(GamePanel.GetForAllGames());
                itemsToRetrieve--;
            }
            else
            {
                offset--;
            }

            foreach (var game in Provider.GetItems(itemsToRetrieve, offset))
            {
                panels.Add(GamePanel.GetForGame(game));
            }
        }
        catch (WebException)
        {
            // Panels built before the WebException are still returned, so a partial list is shown.
            MessageBox.Show($"The games could not be retrieved from the Twitch API. " +
                $"Please try to load them (or something else) again after a short while.",
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        return panels;
    }

    private void ShowGamePanels(IEnumerable<GamePanel> panels)
    {
        foreach (var panel in panels)
        {
            // A panel whose Name matches one already listed is skipped instead of added twice.
            if (!GameContainer.Controls.ContainsKey(panel.Name))
            {
                panel.Click += GamePanel_Click;
                panel.MouseEnter += Panel_MouseEnter;
                GameContainer.Controls.Add(panel);
            }
        }
    }

    private void GameAndPanelLoader_Finished(object sender, BackgroundTaskFinishedEventArgs<List<GamePanel>> e)
    {
        ShowGamePanels(e.Result);
        ButtonPanel.Visible = true;

        // More than one control means at least one game beside the all-games panel.
        if (GameContainer.Controls.Count > 1)
        {
            // Updates cover at least one batch. With a batch of 20 and 45 panels shown, 44 games
            // are refreshed, leaving the first slot for the all-games panel that
            // Provider_UpdateFinished adds back.
            var itemsToRetrieve = Math.Max((uint)GameContainer.Controls.Count, ValidatedSettings.GameBatchSize.Value);
            Provider.SetUpUpdates(itemsToRetrieve - 1);
            uint interval = ValidatedSettings.ReloadInterval.Value;
            // A ReloadInterval of 0 leaves periodic updates off; otherwise it is multiplied by 60
            // before being passed on, so 5 becomes 300.
            if (interval > 0)
                Provider.StartUpdating(interval * 60);
            SetupCompleted = true;
        }
    }

    private void GamePanelLoader_Finished(object sender, BackgroundTaskFinishedEventArgs<List<GamePanel>> e)
    {
        // A null result means the all-games panel could not be fetched, and the shown list is left
        // as it is.
        if (e.Result == null) return;
        
        Action updateControls = () =>
        {
            // The scroll position is read before the panels are replaced and then clamped to the
            // new maximum, because a shorter list could make the old value out of range for
            // VerticalScroll.Value.
            int scrollValue = GameContainer.VerticalScroll.Value;
            GameContainer.Controls.ClearAndDispose();
            ShowGamePanels(e.Result);

            if (scrollValue > GameContainer.VerticalScroll.Maximum)
                GameContainer.VerticalScroll.Value = GameContainer.VerticalScroll.Maximum;
            else
                GameContainer.VerticalScroll.Value = scrollValue;

            GameContainer.PerformLayout();
        };

        Utils.Utils.InvokeIfRequired(this, updateControls);
    }

    private void Provider_UpdateFinished(object sender, ProviderUpdateFinishedEventArgs<GameEntry> e)
    {
        // Builds panels for the provider's refreshed items in the background. Unlike
        // LoadGamesAndPanels, it shows no message when the all-games panel throws a WebException;
        // it returns null, which GamePanelLoader_Finished ignores.
        GamePanelLoader = new(delegate
        {
            var panels = new List<GamePanel>();
            try
            {
                panels.Add(GamePanel.GetForAllGames());
            }
            catch (WebException)
            {
                return null;
            }

            foreach (var game in e.Items)
            {
                panels.Add(GamePanel.GetForGame(game));
            }
            return panels;
        });
        GamePanelLoader.Finished += GamePanelLoader_Finished;
        GamePanelLoader.Start();
    }

    void GamePanel_Click(object sender, EventArgs e)
    {
        if (GameClicked is not null)
        {
            // The sender is the GamePanel that ShowGamePanels wired to this handler.
            GameClicked(this, new GameClickedEventArgs((sender as GamePanel).StreamProvider));
        }
    }

    void Panel_MouseEnter(object sender, EventArgs e)
    {
        // Hovering gives the list focus so it gets mouse wheel input, but only while the form or
        // one of its controls already has focus.
        if (ParentForm.ContainsFocus)
        {
            GameContainer.Focus();
        }
    }

    private void MoreButton_Click(object sender, EventArgs e)
    {
        LoadGames(true);
    }

    private void ReloadButton_Click(object sender, EventArgs e)
    {
        LoadGames(false);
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
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.MainLayout = new System.Windows.Forms.SplitContainer();
        this.TopSplitter = new System.Windows.Forms.SplitContainer();
        this.TitleLabel = new System.Windows.Forms.Label();
        this.ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.ReloadButton = new System.Windows.Forms.Button();
        this.MoreButton = new System.Windows.Forms.Button();
        this.GameContainer = new System.Windows.Forms.FlowLayoutPanel();
        this.MainLayout.Panel1.SuspendLayout();
        this.MainLayout.Panel2.SuspendLayout();
        this.MainLayout.SuspendLayout();
        this.TopSplitter.Panel1.SuspendLayout();
        this.TopSplitter.Panel2.SuspendLayout();
        this.TopSplitter.SuspendLayout();
        this.ButtonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainLayout
        // 
        this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainLayout.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        this.MainLayout.IsSplitterFixed = true;
        this.MainLayout.Location = new System.Drawing.Point(0, 0);
        this.MainLayout.Name = "MainLayout";
        this.MainLayout.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // MainLayout.Panel1
        // 
        this.MainLayout.Panel1.BackColor = System.Drawing.Color.DimGray;
        this.MainLayout.Panel1.Controls.Add(this.TopSplitter);
        // 
        // MainLayout.Panel2
        // 
        this.MainLayout.Panel2.BackColor = System.Drawing.Color.DimGray;
        this.MainLayout.Panel2.Controls.Add(this.GameContainer);
        this.MainLayout.Size = new System.Drawing.Size(240, 559);
        this.MainLayout.SplitterDistance = 36;
        this.MainLayout.SplitterWidth = 1;
        this.MainLayout.TabIndex = 1;
        // 
        // TopSplitter
        // 
        this.TopSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TopSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        this.TopSplitter.IsSplitterFixed = true;
        this.TopSplitter.Location = new System.Drawing.Point(0, 0);
        this.TopSplitter.Name = "TopSplitter";
        // 
        // TopSplitter.Panel1
        // 
        this.TopSplitter.Panel1.Controls.Add(this.TitleLabel);
        // 
        // TopSplitter.Panel2
        // 
        this.TopSplitter.Panel2.Controls.Add(this.ButtonPanel);
        this.TopSplitter.Size = new System.Drawing.Size(240, 36);
        this.TopSplitter.SplitterDistance = 104;
        this.TopSplitter.SplitterWidth = 1;
        this.TopSplitter.TabIndex = 0;
        // 
        // TitleLabel
        // 
        this.TitleLabel.AutoEllipsis = true;
        this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.TitleLabel.ForeColor = System.Drawing.Color.White;
        this.TitleLabel.Location = new System.Drawing.Point(0, 0);
        this.TitleLabel.Name = "TitleLabel";
        this.TitleLabel.Padding = new System.Windows.Forms.Padding(6, 6, 0, 0);
        this.TitleLabel.Size = new System.Drawing.Size(104, 36);
        this.TitleLabel.TabIndex = 1;
        this.TitleLabel.Text = "Title";
        // 
        // ButtonPanel
        // 
        this.ButtonPanel.Controls.Add(this.ReloadButton);
        this.ButtonPanel.Controls.Add(this.MoreButton);
        this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
        this.ButtonPanel.Location = new System.Drawing.Point(0, 0);
        this.ButtonPanel.Name = "ButtonPanel";
        this.ButtonPanel.Size = new System.Drawing.Size(135, 36);
        this.ButtonPanel.TabIndex = 0;
        // 
        // ReloadButton
        // 
        this.ReloadButton.BackColor = System.Drawing.Color.Indigo;
        this.ReloadButton.FlatAppearance.BorderSize = 0;
        this.ReloadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.ReloadButton.ForeColor = System.Drawing.Color.White;
        this.ReloadButton.Location = new System.Drawing.Point(80, 6);
        this.ReloadButton.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
        this.ReloadButton.Name = "ReloadButton";
        this.ReloadButton.Size = new System.Drawing.Size(49, 24);
        this.ReloadButton.TabIndex = 2;
        this.ReloadButton.Text = "Reload";
        this.ReloadButton.UseVisualStyleBackColor = false;
        this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
        // 
        // MoreButton
        // 
        this.MoreButton.BackColor = System.Drawing.Color.Indigo;
        this.MoreButton.FlatAppearance.BorderSize = 0;
        this.MoreButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.MoreButton.ForeColor = System.Drawing.SystemColors.Control;
        this.MoreButton.Location = new System.Drawing.Point(7, 6);
        this.MoreButton.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
        this.MoreButton.Name = "MoreButton";
        this.MoreButton.Size = new System.Drawing.Size(67, 24);
        this.MoreButton.TabIndex = 3;
        this.MoreButton.Text = "Load More";
        this.MoreButton.UseVisualStyleBackColor = false;
        this.MoreButton.Click += new System.EventHandler(this.MoreButton_Click);
        // 
        // GameContainer
        // 
        this.GameContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.GameContainer.Location = new System.Drawing.Point(0, 0);
        this.GameContainer.Margin = new System.Windows.Forms.Padding(0);
        this.GameContainer.Name = "GameContainer";
        this.GameContainer.Size = new System.Drawing.Size(240, 522);
        this.GameContainer.TabIndex = 0;
        this.GameContainer.MouseEnter += new System.EventHandler(this.Panel_MouseEnter);
        // 
        // GameProviderPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.LightGray;
        this.Controls.Add(this.MainLayout);
        this.Margin = new System.Windows.Forms.Padding(0);
        this.Name = "GameProviderPanel";
        this.Size = new System.Drawing.Size(240, 559);
        this.MainLayout.Panel1.ResumeLayout(false);
        this.MainLayout.Panel2.ResumeLayout(false);
        this.MainLayout.ResumeLayout(false);
        this.TopSplitter.Panel1.ResumeLayout(false);
        this.TopSplitter.Panel2.ResumeLayout(false);
        this.TopSplitter.ResumeLayout(false);
        this.ButtonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
    #endregion
}
