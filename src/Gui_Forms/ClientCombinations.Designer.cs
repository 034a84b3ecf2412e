using System.Windows.Forms;
using WindowsInput;

namespace DesktopDialing.Gui_Forms
{
    public partial class ClientCombinations : UserControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.answerCallGroupBox = new System.Windows.Forms.GroupBox();
            this.AnswerCalltextBox = new System.Windows.Forms.TextBox();
            this.clearConnectionGroupBox = new System.Windows.Forms.GroupBox();
            this.ClearConnectiontextBox = new System.Windows.Forms.TextBox();
            this.deflectCallgroupBox = new System.Windows.Forms.GroupBox();
            this.DeflectCalltextBox = new System.Windows.Forms.TextBox();
            this.holdCallgroupBox = new System.Windows.Forms.GroupBox();
            this.HoldCalltextBox = new System.Windows.Forms.TextBox();
            this.makeCallgroupBox = new System.Windows.Forms.GroupBox();
            this.MakeCalltextBox = new System.Windows.Forms.TextBox();
            this.retrieveCallgroupBox = new System.Windows.Forms.GroupBox();
            this.RetrieveCalltextBox = new System.Windows.Forms.TextBox();
            this.transferCallgroupBox = new System.Windows.Forms.GroupBox();
            this.TransferCalltextBox = new System.Windows.Forms.TextBox();
            this.clientIdLabel = new System.Windows.Forms.Label();
            this.HotKeyMonitorLabel = new System.Windows.Forms.Label();
            this.answerCallGroupBox.SuspendLayout();
            this.clearConnectionGroupBox.SuspendLayout();
            this.deflectCallgroupBox.SuspendLayout();
            this.holdCallgroupBox.SuspendLayout();
            this.makeCallgroupBox.SuspendLayout();
            this.retrieveCallgroupBox.SuspendLayout();
            this.transferCallgroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // answerCallGroupBox
            // 
            this.answerCallGroupBox.Controls.Add(this.AnswerCalltextBox);
            this.answerCallGroupBox.Location = new System.Drawing.Point(22, 32);
            this.answerCallGroupBox.Name = "answerCallGroupBox";
            this.answerCallGroupBox.Size = new System.Drawing.Size(214, 54);
            this.answerCallGroupBox.TabIndex = 0;
            this.answerCallGroupBox.TabStop = false;
            this.answerCallGroupBox.Text = "Answer Call";
            // 
            // AnswerCalltextBox
            // 
            this.AnswerCalltextBox.Location = new System.Drawing.Point(6, 19);
            this.AnswerCalltextBox.Multiline = true;
            this.AnswerCalltextBox.Name = "AnswerCalltextBox";
            this.AnswerCalltextBox.Size = new System.Drawing.Size(196, 21);
            this.AnswerCalltextBox.TabIndex = 1;
            this.AnswerCalltextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnswerCalltextBox_KeyDown);
            this.AnswerCalltextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AnswerCalltextBox_KeyUp);
            // 
            // clearConnectionGroupBox
            // 
            this.clearConnectionGroupBox.Controls.Add(this.ClearConnectiontextBox);
            this.clearConnectionGroupBox.Location = new System.Drawing.Point(22, 105);
            this.clearConnectionGroupBox.Name = "clearConnectionGroupBox";
            this.clearConnectionGroupBox.Size = new System.Drawing.Size(214, 54);
            this.clearConnectionGroupBox.TabIndex = 1;
            this.clearConnectionGroupBox.TabStop = false;
            this.clearConnectionGroupBox.Text = "Clear Connection";
            // 
            // ClearConnectiontextBox
            // 
            this.ClearConnectiontextBox.Location = new System.Drawing.Point(6, 19);
            this.ClearConnectiontextBox.Multiline = true;
            this.ClearConnectiontextBox.Name = "ClearConnectiontextBox";
            this.ClearConnectiontextBox.Size = new System.Drawing.Size(196, 21);
            this.ClearConnectiontextBox.TabIndex = 1;
            this.ClearConnectiontextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClearConnectiontextBox_KeyDown);
            this.ClearConnectiontextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ClearConnectiontextBox_KeyUp);
            // 
            // deflectCallgroupBox
            // 
            this.deflectCallgroupBox.Controls.Add(this.DeflectCalltextBox);
            this.deflectCallgroupBox.Location = new System.Drawing.Point(22, 179);
            this.deflectCallgroupBox.Name = "deflectCallgroupBox";
            this.deflectCallgroupBox.Size = new System.Drawing.Size(214, 54);
            this.deflectCallgroupBox.TabIndex = 2;
            this.deflectCallgroupBox.TabStop = false;
            this.deflectCallgroupBox.Text = "Deflect Call";
            // 
            // DeflectCalltextBox
            // 
            this.DeflectCalltextBox.Location = new System.Drawing.Point(6, 19);
            this.DeflectCalltextBox.Multiline = true;
            this.DeflectCalltextBox.Name = "DeflectCalltextBox";
            this.DeflectCalltextBox.Size = new System.Drawing.Size(196, 21);
            this.DeflectCalltextBox.TabIndex = 1;
            this.DeflectCalltextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DeflectCalltextBox_KeyDown);
            this.DeflectCalltextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DeflectCalltextBox_KeyUp);
            // 
            // holdCallgroupBox
            // 
            this.holdCallgroupBox.Controls.Add(this.HoldCalltextBox);
            this.holdCallgroupBox.Location = new System.Drawing.Point(22, 251);
            this.holdCallgroupBox.Name = "holdCallgroupBox";
            this.holdCallgroupBox.Size = new System.Drawing.Size(214, 54);
            this.holdCallgroupBox.TabIndex = 3;
            this.holdCallgroupBox.TabStop = false;
            this.holdCallgroupBox.Text = "Hold Call";
            // 
            // HoldCalltextBox
            // 
            this.HoldCalltextBox.Location = new System.Drawing.Point(6, 19);
            this.HoldCalltextBox.Multiline = true;
            this.HoldCalltextBox.Name = "HoldCalltextBox";
            this.HoldCalltextBox.Size = new System.Drawing.Size(196, 21);
            this.HoldCalltextBox.TabIndex = 1;
            this.HoldCalltextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HoldCalltextBox_KeyDown);
            this.HoldCalltextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.HoldCalltextBox_KeyUp);
            // 
            // makeCallgroupBox
            // 
            this.makeCallgroupBox.Controls.Add(this.MakeCalltextBox);
            this.makeCallgroupBox.Location = new System.Drawing.Point(281, 32);
            this.makeCallgroupBox.Name = "makeCallgroupBox";
            this.makeCallgroupBox.Size = new System.Drawing.Size(214, 54);
            this.makeCallgroupBox.TabIndex = 4;
            this.makeCallgroupBox.TabStop = false;
            this.makeCallgroupBox.Text = "Make Call";
            // 
            // MakeCalltextBox
            // 
            this.MakeCalltextBox.Location = new System.Drawing.Point(6, 19);
            this.MakeCalltextBox.Multiline = true;
            this.MakeCalltextBox.Name = "MakeCalltextBox";
            this.MakeCalltextBox.Size = new System.Drawing.Size(196, 21);
            this.MakeCalltextBox.TabIndex = 1;
            // 
            // retrieveCallgroupBox
            // 
            this.retrieveCallgroupBox.Controls.Add(this.RetrieveCalltextBox);
            this.retrieveCallgroupBox.Location = new System.Drawing.Point(281, 105);
            this.retrieveCallgroupBox.Name = "retrieveCallgroupBox";
            this.retrieveCallgroupBox.Size = new System.Drawing.Size(214, 54);
            this.retrieveCallgroupBox.TabIndex = 5;
            this.retrieveCallgroupBox.TabStop = false;
            this.retrieveCallgroupBox.Text = "Retrieve Call";
            // 
            // RetrieveCalltextBox
            // 
            this.RetrieveCalltextBox.Location = new System.Drawing.Point(6, 19);
            this.RetrieveCalltextBox.Multiline = true;
            this.RetrieveCalltextBox.Name = "RetrieveCalltextBox";
            this.RetrieveCalltextBox.Size = new System.Drawing.Size(196, 21);
            this.RetrieveCalltextBox.TabIndex = 1;
            this.RetrieveCalltextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RetrieveCalltextBox_KeyDown);
            this.RetrieveCalltextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RetrieveCalltextBox_KeyUp);
            // 
            // transferCallgroupBox
            // 
            this.transferCallgroupBox.Controls.Add(this.TransferCalltextBox);
            this.transferCallgroupBox.Location = new System.Drawing.Point(281, 189);
            this.transferCallgroupBox.Name = "transferCallgroupBox";
            this.transferCallgroupBox.Size = new System.Drawing.Size(214, 54);
            this.transferCallgroupBox.TabIndex = 6;
            this.transferCallgroupBox.TabStop = false;
            this.transferCallgroupBox.Text = "Transfer Call";
            // 
            // TransferCalltextBox
            // 
            this.TransferCalltextBox.Location = new System.Drawing.Point(6, 19);
            this.TransferCalltextBox.Multiline = true;
            this.TransferCalltextBox.Name = "TransferCalltextBox";
            this.TransferCalltextBox.Size = new System.Drawing.Size(196, 21);
            this.TransferCalltextBox.TabIndex = 1;
            this.TransferCalltextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TransferCalltextBox_KeyDown);
            this.TransferCalltextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TransferCalltextBox_KeyUp);
            // 
            // clientIdLabel
            // 
            this.clientIdLabel.AutoSize = true;
            this.clientIdLabel.Location = new System.Drawing.Point(465, 292);
            this.clientIdLabel.Name = "clientIdLabel";
            this.clientIdLabel.Size = new System.Drawing.Size(50, 13);
            this.clientIdLabel.TabIndex = 7;
            this.clientIdLabel.Text = "Client ID:";
            // 
            // HotKeyMonitorLabel
            // 
            this.HotKeyMonitorLabel.AutoSize = true;
            this.HotKeyMonitorLabel.Location = new System.Drawing.Point(465, 273);
            this.HotKeyMonitorLabel.Name = "HotKeyMonitorLabel";
            this.HotKeyMonitorLabel.Size = new System.Drawing.Size(129, 13);
            this.HotKeyMonitorLabel.TabIndex = 8;
            this.HotKeyMonitorLabel.Text = "Hot Key Monitor: Stopped";
            // 
            // ClientCombinations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.HotKeyMonitorLabel);
            this.Controls.Add(this.clientIdLabel);
            this.Controls.Add(this.transferCallgroupBox);
            this.Controls.Add(this.retrieveCallgroupBox);
            this.Controls.Add(this.makeCallgroupBox);
            this.Controls.Add(this.holdCallgroupBox);
            this.Controls.Add(this.deflectCallgroupBox);
            this.Controls.Add(this.clearConnectionGroupBox);
            this.Controls.Add(this.answerCallGroupBox);
            this.Name = "ClientCombinations";
            this.Size = new System.Drawing.Size(597, 326);
            this.answerCallGroupBox.ResumeLayout(false);
            this.answerCallGroupBox.PerformLayout();
            this.clearConnectionGroupBox.ResumeLayout(false);
            this.clearConnectionGroupBox.PerformLayout();
            this.deflectCallgroupBox.ResumeLayout(false);
            this.deflectCallgroupBox.PerformLayout();
            this.holdCallgroupBox.ResumeLayout(false);
            this.holdCallgroupBox.PerformLayout();
            this.makeCallgroupBox.ResumeLayout(false);
            this.makeCallgroupBox.PerformLayout();
            this.retrieveCallgroupBox.ResumeLayout(false);
            this.retrieveCallgroupBox.PerformLayout();
            this.transferCallgroupBox.ResumeLayout(false);
            this.transferCallgroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox answerCallGroupBox;
        private System.Windows.Forms.TextBox AnswerCalltextBox;
        private System.Windows.Forms.GroupBox clearConnectionGroupBox;
        private System.Windows.Forms.TextBox ClearConnectiontextBox;
        private System.Windows.Forms.GroupBox deflectCallgroupBox;
        private System.Windows.Forms.TextBox DeflectCalltextBox;
        private System.Windows.Forms.GroupBox holdCallgroupBox;
        private System.Windows.Forms.TextBox HoldCalltextBox;
        private System.Windows.Forms.GroupBox makeCallgroupBox;
        private System.Windows.Forms.TextBox MakeCalltextBox;
        private System.Windows.Forms.GroupBox retrieveCallgroupBox;
        private System.Windows.Forms.TextBox RetrieveCalltextBox;
        private System.Windows.Forms.GroupBox transferCallgroupBox;
        private System.Windows.Forms.TextBox TransferCalltextBox;
        private Label clientIdLabel;
        private Label HotKeyMonitorLabel;
    }
}
