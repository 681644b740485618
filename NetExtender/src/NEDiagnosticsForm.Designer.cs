namespace NetExtender
{
    partial class NEDiagnosticsForm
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
            this.nameLabel = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.scrollButtonEx = new System.Windows.Forms.PictureBox();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.resultLabel = new NetExtender.NEBasicControl.NEClientLabel();
            this.pendingPictureBox = new System.Windows.Forms.PictureBox();
            this.ipv6Label = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.ipv4Label = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.enterButton = new NEClientButton();
            this.hostLabel = new System.Windows.Forms.Label();
            this.hostTextbox = new NEClientTextbox();
            this.notifyLabel = new System.Windows.Forms.Label();
            this.infoPictureBox = new System.Windows.Forms.PictureBox();
            this.tcpLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.iperfLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.systemButton = new NEClientButton();
            this.ipconfigLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.dnsLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.tracertLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.pingLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButtonEx)).BeginInit();
            this.scrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pendingPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.nameLabel.ForeColor = System.Drawing.Color.White;
            this.nameLabel.Location = new System.Drawing.Point(4, 4);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(188, 29);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "DIAGNOSTICS";
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.scrollButtonEx);
            this.groupBox.Controls.Add(this.scrollPanel);
            this.groupBox.Controls.Add(this.pendingPictureBox);
            this.groupBox.Controls.Add(this.ipv6Label);
            this.groupBox.Controls.Add(this.ipv4Label);
            this.groupBox.Controls.Add(this.enterButton);
            this.groupBox.Controls.Add(this.hostLabel);
            this.groupBox.Controls.Add(this.hostTextbox);
            this.groupBox.ForeColor = System.Drawing.Color.White;
            this.groupBox.Location = new System.Drawing.Point(9, 112);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(621, 346);
            this.groupBox.TabIndex = 22;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Ping";
            this.groupBox.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox_Paint);
            // 
            // scrollButtonEx
            // 
            this.scrollButtonEx.Location = new System.Drawing.Point(575, 140);
            this.scrollButtonEx.Name = "scrollButtonEx";
            this.scrollButtonEx.Size = new System.Drawing.Size(20, 195);
            this.scrollButtonEx.TabIndex = 34;
            this.scrollButtonEx.TabStop = false;
            this.scrollButtonEx.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollButtonEx_Paint);
            this.scrollButtonEx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseDown);
            this.scrollButtonEx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseMove);
            this.scrollButtonEx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseUp);
            // 
            // scrollPanel
            // 
            this.scrollPanel.Controls.Add(this.resultLabel);
            this.scrollPanel.Location = new System.Drawing.Point(35, 140);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(560, 195);
            this.scrollPanel.TabIndex = 33;
            // 
            // resultLabel
            // 
            this.resultLabel.labelType = NetExtender.NEBasicControl.NEClientLabel.LabelType.normal;
            this.resultLabel.Location = new System.Drawing.Point(0, 0);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(540, 195);
            this.resultLabel.TabIndex = 0;
            // 
            // pendingPictureBox
            // 
            this.pendingPictureBox.Image = global::NetExtender.Properties.Resources.pending;
            this.pendingPictureBox.Location = new System.Drawing.Point(0, 375);
            this.pendingPictureBox.Name = "pendingPictureBox";
            this.pendingPictureBox.Size = new System.Drawing.Size(625, 10);
            this.pendingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pendingPictureBox.TabIndex = 32;
            this.pendingPictureBox.TabStop = false;
            // 
            // ipv6Label
            // 
            this.ipv6Label.BackColor = System.Drawing.Color.Transparent;
            this.ipv6Label.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ipv6Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipv6Label.Location = new System.Drawing.Point(540, 16);
            this.ipv6Label.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ipv6Label.Name = "ipv6Label";
            this.ipv6Label.Size = new System.Drawing.Size(55, 30);
            this.ipv6Label.TabIndex = 30;
            this.ipv6Label.UserBorder = true;
            this.ipv6Label.UserControlType = LabelEventArgs.ControlType.ipv6;
            this.ipv6Label.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipv6Label.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ipv6Label.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.ipLabel_ccClickEvent);
            this.ipv6Label.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.ipLabel_ccHoverEvent);
            // 
            // ipv4Label
            // 
            this.ipv4Label.BackColor = System.Drawing.Color.Transparent;
            this.ipv4Label.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ipv4Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipv4Label.Location = new System.Drawing.Point(485, 16);
            this.ipv4Label.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ipv4Label.Name = "ipv4Label";
            this.ipv4Label.Size = new System.Drawing.Size(55, 30);
            this.ipv4Label.TabIndex = 29;
            this.ipv4Label.UserBorder = true;
            this.ipv4Label.UserControlType = LabelEventArgs.ControlType.ipv4;
            this.ipv4Label.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipv4Label.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ipv4Label.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.ipLabel_ccClickEvent);
            this.ipv4Label.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.ipLabel_ccHoverEvent);
            // 
            // enterButton
            // 
            this.enterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.enterButton.BackColor = System.Drawing.Color.Transparent;
            this.enterButton.buttonColor = System.Drawing.Color.FromArgb(74, 75, 84);
            this.enterButton.buttonEvent = true;
            this.enterButton.buttonFocusEnable = true;
            this.enterButton.buttonText = "Default Button";
            this.enterButton.buttonType = NEClientButton.ButtonType.normalFull;
            this.enterButton.ForeColor = System.Drawing.Color.Transparent;
            this.enterButton.Location = new System.Drawing.Point(170, 88);
            this.enterButton.Margin = new System.Windows.Forms.Padding(0);
            this.enterButton.Name = "enterButton";
            this.enterButton.Size = new System.Drawing.Size(122, 35);
            this.enterButton.TabIndex = 28;
            this.enterButton.TabStop = false;
            this.enterButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.enterButton_ccMouseUpEvent);
            // 
            // hostLabel
            // 
            this.hostLabel.BackColor = System.Drawing.Color.Transparent;
            this.hostLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.hostLabel.ForeColor = System.Drawing.Color.White;
            this.hostLabel.Location = new System.Drawing.Point(17, 55);
            this.hostLabel.Name = "hostLabel";
            this.hostLabel.Size = new System.Drawing.Size(138, 19);
            this.hostLabel.TabIndex = 27;
            this.hostLabel.Text = "Host/IP Address";
            this.hostLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hostTextbox
            // 
            this.hostTextbox.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.hostTextbox.Location = new System.Drawing.Point(170, 51);
            this.hostTextbox.Name = "hostTextbox";
            this.hostTextbox.Size = new System.Drawing.Size(189, 23);
            this.hostTextbox.TabIndex = 0;
            this.hostTextbox.TabStop = false;
            this.hostTextbox.UserText = "";
            this.hostTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.hostTextbox_ccKeyUpEvent);
            this.hostTextbox.ccKeyPressEvent += new NEClientTextbox.ccKeyPressDel(this.hostTextbox_ccKeyPressEvent);
            this.hostTextbox.Enter += new System.EventHandler(this.hostTextbox_Enter);
            this.hostTextbox.Leave += new System.EventHandler(this.hostTextbox_Leave);
            // 
            // notifyLabel
            // 
            this.notifyLabel.ForeColor = System.Drawing.Color.White;
            this.notifyLabel.Location = new System.Drawing.Point(30, 465);
            this.notifyLabel.Name = "notifyLabel";
            this.notifyLabel.Size = new System.Drawing.Size(461, 55);
            this.notifyLabel.TabIndex = 30;
            this.notifyLabel.Text = "Please make sure iperf3 is installed, and installation path has been added in the system PATH environment variable.";
            // 
            // infoPictureBox
            // 
            this.infoPictureBox.Location = new System.Drawing.Point(9, 470);
            this.infoPictureBox.Name = "infoPictureBox";
            this.infoPictureBox.Size = new System.Drawing.Size(18, 18);
            this.infoPictureBox.TabIndex = 31;
            this.infoPictureBox.TabStop = false;
            // 
            // tcpLabel
            // 
            this.tcpLabel.BackColor = System.Drawing.Color.Transparent;
            this.tcpLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tcpLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.tcpLabel.Location = new System.Drawing.Point(9, 80);
            this.tcpLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tcpLabel.Name = "tcpLabel";
            this.tcpLabel.Size = new System.Drawing.Size(120, 30);
            this.tcpLabel.TabIndex = 29;
            this.tcpLabel.UserBorder = true;
            this.tcpLabel.UserControlType = LabelEventArgs.ControlType.tcp;
            this.tcpLabel.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.tcpLabel.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tcpLabel.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.LeftLabel_ccClickEvent);
            this.tcpLabel.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.LeftLabel_ccHoverEvent);
            // 
            // iperfLabel
            // 
            this.iperfLabel.BackColor = System.Drawing.Color.Transparent;
            this.iperfLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iperfLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.iperfLabel.Location = new System.Drawing.Point(510, 47);
            this.iperfLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.iperfLabel.Name = "iperfLabel";
            this.iperfLabel.Size = new System.Drawing.Size(120, 30);
            this.iperfLabel.TabIndex = 28;
            this.iperfLabel.UserBorder = true;
            this.iperfLabel.UserControlType = LabelEventArgs.ControlType.iperf;
            this.iperfLabel.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.iperfLabel.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.iperfLabel.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.LeftLabel_ccClickEvent);
            this.iperfLabel.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.LeftLabel_ccHoverEvent);
            // 
            // systemButton
            // 
            this.systemButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.systemButton.BackColor = System.Drawing.Color.Transparent;
            this.systemButton.buttonColor = System.Drawing.Color.FromArgb(74, 75, 84);
            this.systemButton.buttonEvent = true;
            this.systemButton.buttonFocusEnable = true;
            this.systemButton.buttonText = "Default Button";
            this.systemButton.buttonType = NEClientButton.ButtonType.normalFull;
            this.systemButton.ForeColor = System.Drawing.Color.Transparent;
            this.systemButton.Location = new System.Drawing.Point(494, 465);
            this.systemButton.Margin = new System.Windows.Forms.Padding(0);
            this.systemButton.Name = "systemButton";
            this.systemButton.Size = new System.Drawing.Size(140, 35);
            this.systemButton.TabIndex = 27;
            this.systemButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.systemButton_ccMouseUpEvent);
            // 
            // ipconfigLabel
            // 
            this.ipconfigLabel.BackColor = System.Drawing.Color.Transparent;
            this.ipconfigLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ipconfigLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipconfigLabel.Location = new System.Drawing.Point(385, 47);
            this.ipconfigLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ipconfigLabel.Name = "ipconfigLabel";
            this.ipconfigLabel.Size = new System.Drawing.Size(120, 30);
            this.ipconfigLabel.TabIndex = 26;
            this.ipconfigLabel.UserBorder = true;
            this.ipconfigLabel.UserControlType = LabelEventArgs.ControlType.ipconfig;
            this.ipconfigLabel.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipconfigLabel.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ipconfigLabel.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.LeftLabel_ccClickEvent);
            this.ipconfigLabel.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.LeftLabel_ccHoverEvent);
            // 
            // dnsLabel
            // 
            this.dnsLabel.BackColor = System.Drawing.Color.Transparent;
            this.dnsLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dnsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.dnsLabel.Location = new System.Drawing.Point(260, 47);
            this.dnsLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dnsLabel.Name = "dnsLabel";
            this.dnsLabel.Size = new System.Drawing.Size(120, 30);
            this.dnsLabel.TabIndex = 25;
            this.dnsLabel.UserBorder = true;
            this.dnsLabel.UserControlType = LabelEventArgs.ControlType.dnslookup;
            this.dnsLabel.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.dnsLabel.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dnsLabel.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.LeftLabel_ccClickEvent);
            this.dnsLabel.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.LeftLabel_ccHoverEvent);
            // 
            // tracertLabel
            // 
            this.tracertLabel.BackColor = System.Drawing.Color.Transparent;
            this.tracertLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tracertLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.tracertLabel.Location = new System.Drawing.Point(135, 47);
            this.tracertLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tracertLabel.Name = "tracertLabel";
            this.tracertLabel.Size = new System.Drawing.Size(120, 30);
            this.tracertLabel.TabIndex = 24;
            this.tracertLabel.UserBorder = true;
            this.tracertLabel.UserControlType = LabelEventArgs.ControlType.traceroute;
            this.tracertLabel.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.tracertLabel.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tracertLabel.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.LeftLabel_ccClickEvent);
            this.tracertLabel.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.LeftLabel_ccHoverEvent);
            // 
            // pingLabel
            // 
            this.pingLabel.BackColor = System.Drawing.Color.Transparent;
            this.pingLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pingLabel.Location = new System.Drawing.Point(10, 47);
            this.pingLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pingLabel.Name = "pingLabel";
            this.pingLabel.Size = new System.Drawing.Size(120, 30);
            this.pingLabel.TabIndex = 23;
            this.pingLabel.UserBorder = true;
            this.pingLabel.UserControlType = LabelEventArgs.ControlType.ping;
            this.pingLabel.UserFont = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pingLabel.UserTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pingLabel.ccClickEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccClickedDel(this.LeftLabel_ccClickEvent);
            this.pingLabel.ccHoverEvent += new NetExtender.NEBasicControl.NEClientControlLabel.ccHoverDel(this.LeftLabel_ccHoverEvent);
            // 
            // NEDiagnosticsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.infoPictureBox);
            this.Controls.Add(this.notifyLabel);
            this.Controls.Add(this.tcpLabel);
            this.Controls.Add(this.iperfLabel);
            this.Controls.Add(this.systemButton);
            this.Controls.Add(this.ipconfigLabel);
            this.Controls.Add(this.dnsLabel);
            this.Controls.Add(this.tracertLabel);
            this.Controls.Add(this.pingLabel);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.nameLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(640, 520);
            this.MinimumSize = new System.Drawing.Size(640, 520);
            this.Name = "NEDiagnosticsForm";
            this.Size = new System.Drawing.Size(640, 520);
            this.Load += new System.EventHandler(this.NEDiagnosticsForm_Load);
            this.groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scrollButtonEx)).EndInit();
            this.scrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pendingPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.GroupBox groupBox;
        private NEClientTextbox hostTextbox;
        private NetExtender.NEBasicControl.NEClientControlLabel pingLabel;
        private NetExtender.NEBasicControl.NEClientControlLabel tracertLabel;
        private NetExtender.NEBasicControl.NEClientControlLabel dnsLabel;
        private NetExtender.NEBasicControl.NEClientControlLabel ipconfigLabel;
        private System.Windows.Forms.Label hostLabel;
        private NEClientButton enterButton;
        private NetExtender.NEBasicControl.NEClientControlLabel ipv4Label;
        private NetExtender.NEBasicControl.NEClientControlLabel ipv6Label;
        private System.Windows.Forms.PictureBox pendingPictureBox;
        private NEClientButton systemButton;
        private System.Windows.Forms.Panel scrollPanel;
        private NetExtender.NEBasicControl.NEClientLabel resultLabel;
        private System.Windows.Forms.PictureBox scrollButtonEx;
        private NetExtender.NEBasicControl.NEClientControlLabel iperfLabel;
        private NetExtender.NEBasicControl.NEClientControlLabel tcpLabel;
        private System.Windows.Forms.Label notifyLabel;
        private System.Windows.Forms.PictureBox infoPictureBox;
    }
}
