namespace NetExtender
{
    partial class NELogs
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
            this.aboutContentLabel = new System.Windows.Forms.Label();
            this.aboutLabel = new System.Windows.Forms.Label();
            this.SpliteLeftPanel = new System.Windows.Forms.Panel();
            this.SpliteRightPanel = new System.Windows.Forms.Panel();
            this.SplitRight2Panel = new System.Windows.Forms.Panel();
            this.SplitLeft2Panel = new System.Windows.Forms.Panel();
            this.exportLogsButton = new NEClientButton();
            this.viewLogsButton = new NEClientButton();
            this.clearContentLabel = new System.Windows.Forms.Label();
            this.clearLogsButton = new NEClientButton();
            this.SpliteRight3Panel = new System.Windows.Forms.Panel();
            this.SpliteLeft3Panel = new System.Windows.Forms.Panel();
            this.enableDebugCheckbox = new NEClientCheckbox();
            this.SuspendLayout();
            // 
            // aboutContentLabel
            // 
            this.aboutContentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aboutContentLabel.ForeColor = System.Drawing.Color.FromArgb(199, 199, 199);
            this.aboutContentLabel.Location = new System.Drawing.Point(89, 150);
            this.aboutContentLabel.Name = "aboutContentLabel";
            this.aboutContentLabel.Size = new System.Drawing.Size(439, 44);
            this.aboutContentLabel.TabIndex = 3;
            this.aboutContentLabel.Text = "Open the NetExtender log file to view diagnostic messages.\r\nThis can be helpful for investigating any issues.";
            this.aboutContentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // aboutLabel
            // 
            this.aboutLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aboutLabel.ForeColor = System.Drawing.Color.White;
            this.aboutLabel.Location = new System.Drawing.Point(85, 80);
            this.aboutLabel.Name = "aboutLabel";
            this.aboutLabel.Size = new System.Drawing.Size(246, 44);
            this.aboutLabel.TabIndex = 2;
            this.aboutLabel.Text = "LOGS";
            this.aboutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SpliteLeftPanel
            // 
            this.SpliteLeftPanel.BackColor = System.Drawing.Color.White;
            this.SpliteLeftPanel.Location = new System.Drawing.Point(89, 220);
            this.SpliteLeftPanel.Name = "SpliteLeftPanel";
            this.SpliteLeftPanel.Size = new System.Drawing.Size(144, 1);
            this.SpliteLeftPanel.TabIndex = 6;
            this.SpliteLeftPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteLeftPanel_Paint);
            // 
            // SpliteRightPanel
            // 
            this.SpliteRightPanel.BackColor = System.Drawing.Color.White;
            this.SpliteRightPanel.Location = new System.Drawing.Point(233, 220);
            this.SpliteRightPanel.Name = "SpliteRightPanel";
            this.SpliteRightPanel.Size = new System.Drawing.Size(144, 1);
            this.SpliteRightPanel.TabIndex = 8;
            this.SpliteRightPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteRightPanel_Paint);
            // 
            // SplitRight2Panel
            // 
            this.SplitRight2Panel.BackColor = System.Drawing.Color.White;
            this.SplitRight2Panel.Location = new System.Drawing.Point(233, 376);
            this.SplitRight2Panel.Name = "SplitRight2Panel";
            this.SplitRight2Panel.Size = new System.Drawing.Size(144, 1);
            this.SplitRight2Panel.TabIndex = 11;
            this.SplitRight2Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.SplitRight2Panel_Paint);
            // 
            // SplitLeft2Panel
            // 
            this.SplitLeft2Panel.BackColor = System.Drawing.Color.White;
            this.SplitLeft2Panel.Location = new System.Drawing.Point(89, 376);
            this.SplitLeft2Panel.Name = "SplitLeft2Panel";
            this.SplitLeft2Panel.Size = new System.Drawing.Size(144, 1);
            this.SplitLeft2Panel.TabIndex = 10;
            this.SplitLeft2Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.SplitLeft2Panel_Paint);
            // 
            // exportLogsButton
            // 
            this.exportLogsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.exportLogsButton.BackColor = System.Drawing.Color.Transparent;
            this.exportLogsButton.buttonColor = System.Drawing.Color.FromArgb(51, 52, 56);
            this.exportLogsButton.buttonEvent = true;
            this.exportLogsButton.buttonFocusEnable = true;
            this.exportLogsButton.buttonText = "Export Logs";
            this.exportLogsButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            this.exportLogsButton.ForeColor = System.Drawing.Color.Transparent;
            this.exportLogsButton.Location = new System.Drawing.Point(346, 240);
            this.exportLogsButton.Margin = new System.Windows.Forms.Padding(0);
            this.exportLogsButton.Name = "exportLogsButton";
            this.exportLogsButton.Size = new System.Drawing.Size(227, 35);
            this.exportLogsButton.TabIndex = 12;
            this.exportLogsButton.TabStop = false;
            this.exportLogsButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.exportLogsButton_ccMouseUpEvent);
            // 
            // viewLogsButton
            // 
            this.viewLogsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.viewLogsButton.BackColor = System.Drawing.Color.Transparent;
            this.viewLogsButton.buttonColor = System.Drawing.Color.FromArgb(74, 75, 84);
            this.viewLogsButton.buttonEvent = true;
            this.viewLogsButton.buttonFocusEnable = true;
            this.viewLogsButton.buttonText = "View Logs";
            this.viewLogsButton.buttonType = NEClientButton.ButtonType.normalFull;
            this.viewLogsButton.ForeColor = System.Drawing.Color.Transparent;
            this.viewLogsButton.Location = new System.Drawing.Point(89, 240);
            this.viewLogsButton.Margin = new System.Windows.Forms.Padding(0);
            this.viewLogsButton.Name = "viewLogsButton";
            this.viewLogsButton.Size = new System.Drawing.Size(227, 35);
            this.viewLogsButton.TabIndex = 9;
            this.viewLogsButton.TabStop = false;
            this.viewLogsButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.viewLogsButton_ccBtnEvent);
            // 
            // clearContentLabel
            // 
            this.clearContentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearContentLabel.ForeColor = System.Drawing.Color.FromArgb(199, 199, 199);
            this.clearContentLabel.Location = new System.Drawing.Point(89, 313);
            this.clearContentLabel.Name = "clearContentLabel";
            this.clearContentLabel.Size = new System.Drawing.Size(439, 44);
            this.clearContentLabel.TabIndex = 13;
            this.clearContentLabel.Text = "Clear all log files that have been saved. This will permanently delete all the logs and cannot be undone.";
            this.clearContentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clearLogsButton
            // 
            this.clearLogsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.clearLogsButton.BackColor = System.Drawing.Color.Transparent;
            this.clearLogsButton.buttonColor = System.Drawing.Color.FromArgb(51, 52, 56);
            this.clearLogsButton.buttonEvent = true;
            this.clearLogsButton.buttonFocusEnable = true;
            this.clearLogsButton.buttonText = "Clear Logs";
            this.clearLogsButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            this.clearLogsButton.ForeColor = System.Drawing.Color.Transparent;
            this.clearLogsButton.Location = new System.Drawing.Point(93, 399);
            this.clearLogsButton.Margin = new System.Windows.Forms.Padding(0);
            this.clearLogsButton.Name = "clearLogsButton";
            this.clearLogsButton.Size = new System.Drawing.Size(227, 35);
            this.clearLogsButton.TabIndex = 14;
            this.clearLogsButton.TabStop = false;
            this.clearLogsButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.clearLogsButton_ccMouseUpEvent);
            // 
            // SpliteRight3Panel
            // 
            this.SpliteRight3Panel.BackColor = System.Drawing.Color.White;
            this.SpliteRight3Panel.Location = new System.Drawing.Point(233, 464);
            this.SpliteRight3Panel.Name = "SpliteRight3Panel";
            this.SpliteRight3Panel.Size = new System.Drawing.Size(144, 1);
            this.SpliteRight3Panel.TabIndex = 10;
            this.SpliteRight3Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteRight3Panel_Paint);
            // 
            // SpliteLeft3Panel
            // 
            this.SpliteLeft3Panel.BackColor = System.Drawing.Color.White;
            this.SpliteLeft3Panel.Location = new System.Drawing.Point(89, 464);
            this.SpliteLeft3Panel.Name = "SpliteLeft3Panel";
            this.SpliteLeft3Panel.Size = new System.Drawing.Size(144, 1);
            this.SpliteLeft3Panel.TabIndex = 9;
            this.SpliteLeft3Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteLeft3Panel_Paint);
            // 
            // enableDebugCheckbox
            // 
            this.enableDebugCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.enableDebugCheckbox.Location = new System.Drawing.Point(93, 490);
            this.enableDebugCheckbox.Name = "enableDebugCheckbox";
            this.enableDebugCheckbox.Size = new System.Drawing.Size(213, 22);
            this.enableDebugCheckbox.TabIndex = 15;
            this.enableDebugCheckbox.userChecked = false;
            this.enableDebugCheckbox.userEnable = true;
            this.enableDebugCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.enableDebugCheckbox_ccCheckBoxSelectEvent);
            // 
            // NELogs
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.enableDebugCheckbox);
            this.Controls.Add(this.SpliteRight3Panel);
            this.Controls.Add(this.SpliteLeft3Panel);
            this.Controls.Add(this.clearLogsButton);
            this.Controls.Add(this.clearContentLabel);
            this.Controls.Add(this.exportLogsButton);
            this.Controls.Add(this.SplitRight2Panel);
            this.Controls.Add(this.SplitLeft2Panel);
            this.Controls.Add(this.viewLogsButton);
            this.Controls.Add(this.SpliteRightPanel);
            this.Controls.Add(this.SpliteLeftPanel);
            this.Controls.Add(this.aboutContentLabel);
            this.Controls.Add(this.aboutLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(888, 562);
            this.MinimumSize = new System.Drawing.Size(888, 562);
            this.Name = "NELogs";
            this.Size = new System.Drawing.Size(888, 562);
            this.VisibleChanged += new System.EventHandler(this.NELogs_VisibleChanged);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label aboutContentLabel;
        private System.Windows.Forms.Label aboutLabel;
        private System.Windows.Forms.Panel SpliteLeftPanel;
        private System.Windows.Forms.Panel SpliteRightPanel;
        private NEClientButton viewLogsButton;
        private NEClientButton exportLogsButton;
        private System.Windows.Forms.Panel SplitRight2Panel;
        private System.Windows.Forms.Panel SplitLeft2Panel;
        private System.Windows.Forms.Label clearContentLabel;
        private NEClientButton clearLogsButton;
        private System.Windows.Forms.Panel SpliteRight3Panel;
        private System.Windows.Forms.Panel SpliteLeft3Panel;
        private NEClientCheckbox enableDebugCheckbox;
    }
}
