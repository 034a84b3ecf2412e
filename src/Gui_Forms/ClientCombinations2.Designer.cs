namespace DesktopDialing.Gui_Forms
{
    partial class ClientCombinations2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ActionsListbox = new System.Windows.Forms.ListBox();
            this.ActionsLabel = new System.Windows.Forms.Label();
            this.AddHotkeyButton = new System.Windows.Forms.Button();
            this.RemoveActionButton = new System.Windows.Forms.Button();
            this.EditActionButton = new System.Windows.Forms.Button();
            this.ActionListView = new System.Windows.Forms.ListView();
            this.ActionHeader = new System.Windows.Forms.ColumnHeader();
            this.HotkeyHeader = new System.Windows.Forms.ColumnHeader();
            this.HotKeyMonitorLabel = new System.Windows.Forms.Label();
            this.clientIdLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ActionsListbox
            // 
            this.ActionsListbox.FormattingEnabled = true;
            this.ActionsListbox.Items.AddRange(new object[] {
            "Make Call",
            "Cancel Action",
            "Answer Call",
            "Clear Connection",
            "Deflect Call",
            "Hold Call",
            "Retrieve Call",
            "Transfer Call"});
            this.ActionsListbox.Location = new System.Drawing.Point(20, 34);
            this.ActionsListbox.Name = "ActionsListbox";
            this.ActionsListbox.Size = new System.Drawing.Size(317, 82);
            this.ActionsListbox.TabIndex = 0;
            this.ActionsListbox.SelectedIndexChanged += new System.EventHandler(this.ActionsListbox_SelectedIndexChanged);
            // 
            // ActionsLabel
            // 
            this.ActionsLabel.AutoSize = true;
            this.ActionsLabel.Location = new System.Drawing.Point(20, 16);
            this.ActionsLabel.Name = "ActionsLabel";
            this.ActionsLabel.Size = new System.Drawing.Size(259, 13);
            this.ActionsLabel.TabIndex = 1;
            this.ActionsLabel.Text = "Clients assign a hotkey to any of the available actions";
            // 
            // AddHotkeyButton
            // 
            this.AddHotkeyButton.Location = new System.Drawing.Point(262, 122);
            this.AddHotkeyButton.Name = "AddHotkeyButton";
            this.AddHotkeyButton.Size = new System.Drawing.Size(75, 23);
            this.AddHotkeyButton.TabIndex = 2;
            this.AddHotkeyButton.Text = "Add Hotkey";
            this.AddHotkeyButton.UseVisualStyleBackColor = true;
            this.AddHotkeyButton.Click += new System.EventHandler(this.AddHotkeyButton_Click);
            // 
            // RemoveActionButton
            // 
            this.RemoveActionButton.Location = new System.Drawing.Point(181, 286);
            this.RemoveActionButton.Name = "RemoveActionButton";
            this.RemoveActionButton.Size = new System.Drawing.Size(75, 23);
            this.RemoveActionButton.TabIndex = 4;
            this.RemoveActionButton.Text = "Remove";
            this.RemoveActionButton.UseVisualStyleBackColor = true;
            this.RemoveActionButton.Click += new System.EventHandler(this.RemoveActionButton_Click);
            // 
            // EditActionButton
            // 
            this.EditActionButton.Location = new System.Drawing.Point(262, 286);
            this.EditActionButton.Name = "EditActionButton";
            this.EditActionButton.Size = new System.Drawing.Size(75, 23);
            this.EditActionButton.TabIndex = 5;
            this.EditActionButton.Text = "Edit";
            this.EditActionButton.UseVisualStyleBackColor = true;
            this.EditActionButton.Click += new System.EventHandler(this.EditActionButton_Click);
            // 
            // ActionListView
            // 
            this.ActionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ActionHeader,
            this.HotkeyHeader});
            this.ActionListView.Location = new System.Drawing.Point(20, 151);
            this.ActionListView.Name = "ActionListView";
            this.ActionListView.Size = new System.Drawing.Size(317, 120);
            this.ActionListView.TabIndex = 6;
            this.ActionListView.UseCompatibleStateImageBehavior = false;
            this.ActionListView.View = System.Windows.Forms.View.Details;
            // 
            // ActionHeader
            // 
            this.ActionHeader.Text = "Action";
            this.ActionHeader.Width = 146;
            // 
            // HotkeyHeader
            // 
            this.HotkeyHeader.Text = "Hotkey";
            this.HotkeyHeader.Width = 141;
            // 
            // HotKeyMonitorLabel
            // 
            this.HotKeyMonitorLabel.AutoSize = true;
            this.HotKeyMonitorLabel.Location = new System.Drawing.Point(343, 34);
            this.HotKeyMonitorLabel.Name = "HotKeyMonitorLabel";
            this.HotKeyMonitorLabel.Size = new System.Drawing.Size(129, 13);
            this.HotKeyMonitorLabel.TabIndex = 9;
            this.HotKeyMonitorLabel.Text = "Hot Key Monitor: Stopped";
            // 
            // clientIdLabel
            // 
            this.clientIdLabel.AutoSize = true;
            this.clientIdLabel.Location = new System.Drawing.Point(343, 61);
            this.clientIdLabel.Name = "clientIdLabel";
            this.clientIdLabel.Size = new System.Drawing.Size(50, 13);
            this.clientIdLabel.TabIndex = 10;
            this.clientIdLabel.Text = "Client ID:";
            // 
            // ClientCombinations2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clientIdLabel);
            this.Controls.Add(this.HotKeyMonitorLabel);
            this.Controls.Add(this.ActionListView);
            this.Controls.Add(this.EditActionButton);
            this.Controls.Add(this.RemoveActionButton);
            this.Controls.Add(this.AddHotkeyButton);
            this.Controls.Add(this.ActionsLabel);
            this.Controls.Add(this.ActionsListbox);
            this.Name = "ClientCombinations2";
            this.Size = new System.Drawing.Size(479, 342);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListBox ActionsListbox;
        private System.Windows.Forms.Label ActionsLabel;
        private System.Windows.Forms.Button AddHotkeyButton;
        private System.Windows.Forms.Button RemoveActionButton;
        private System.Windows.Forms.Button EditActionButton;
        private System.Windows.Forms.ListView ActionListView;
        private System.Windows.Forms.ColumnHeader ActionHeader;
        private System.Windows.Forms.ColumnHeader HotkeyHeader;
        private System.Windows.Forms.Label HotKeyMonitorLabel;
        private System.Windows.Forms.Label clientIdLabel;
    }
}
