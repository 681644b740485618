namespace NetExtender
{
    partial class NELogin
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

        private void InitializeComponent()
        {
            this.ConnectTitleLabel = new System.Windows.Forms.Label();
            this.ConnectLabel = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.CurrentStatusLabel = new System.Windows.Forms.Label();
            this.SpliteLeftPanel = new System.Windows.Forms.Panel();
            this.SpliteRightPanel = new System.Windows.Forms.Panel();
            this.ProfileList = new System.Windows.Forms.ListBox();
            this.SplitePanel = new System.Windows.Forms.Panel();
            this.ConnectionTextLabel = new System.Windows.Forms.Label();
            this.AddConnection = new System.Windows.Forms.Label();
            this.ProfilesBackLabel = new System.Windows.Forms.Label();
            this.SelectProfileBackLabel = new System.Windows.Forms.Label();
            this.profilePanel = new System.Windows.Forms.Panel();
            this.scrollButton = new System.Windows.Forms.PictureBox();
            this.AddButton = new System.Windows.Forms.PictureBox();
            this.editButton = new System.Windows.Forms.PictureBox();
            this.DropButton = new System.Windows.Forms.PictureBox();
            this.ConnectButton = new NetExtender.NEClientButton();
            this.neCaptureBar = new NetExtender.NECaptureBar();
            this.profilePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DropButton)).BeginInit();
            this.SuspendLayout();
            // 
            // ConnectTitleLabel
            // 
            this.ConnectTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectTitleLabel.ForeColor = System.Drawing.Color.White;
            this.ConnectTitleLabel.Location = new System.Drawing.Point(85, 80);
            this.ConnectTitleLabel.Name = "ConnectTitleLabel";
            this.ConnectTitleLabel.Size = new System.Drawing.Size(246, 44);
            this.ConnectTitleLabel.TabIndex = 0;
            this.ConnectTitleLabel.Text = "CONNECTION";
            this.ConnectTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ConnectTitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Common_MouseDown);
            // 
            // ConnectLabel
            // 
            this.ConnectLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectLabel.ForeColor = System.Drawing.Color.White;
            this.ConnectLabel.Location = new System.Drawing.Point(65, 185);
            this.ConnectLabel.MaximumSize = new System.Drawing.Size(90, 19);
            this.ConnectLabel.MinimumSize = new System.Drawing.Size(90, 19);
            this.ConnectLabel.Name = "ConnectLabel";
            this.ConnectLabel.Size = new System.Drawing.Size(90, 19);
            this.ConnectLabel.TabIndex = 1;
            this.ConnectLabel.Text = "Connection";
            this.ConnectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ConnectLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Common_MouseDown);
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusLabel.ForeColor = System.Drawing.Color.White;
            this.StatusLabel.Location = new System.Drawing.Point(65, 226);
            this.StatusLabel.MaximumSize = new System.Drawing.Size(90, 19);
            this.StatusLabel.MinimumSize = new System.Drawing.Size(90, 19);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(90, 19);
            this.StatusLabel.TabIndex = 3;
            this.StatusLabel.Text = "Status";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.StatusLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Common_MouseDown);
            // 
            // CurrentStatusLabel
            // 
            this.CurrentStatusLabel.AutoSize = true;
            this.CurrentStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CurrentStatusLabel.ForeColor = System.Drawing.Color.White;
            this.CurrentStatusLabel.Location = new System.Drawing.Point(158, 226);
            this.CurrentStatusLabel.MaximumSize = new System.Drawing.Size(180, 19);
            this.CurrentStatusLabel.MinimumSize = new System.Drawing.Size(180, 19);
            this.CurrentStatusLabel.Name = "CurrentStatusLabel";
            this.CurrentStatusLabel.Size = new System.Drawing.Size(180, 19);
            this.CurrentStatusLabel.TabIndex = 4;
            this.CurrentStatusLabel.Text = "Disconnected";
            this.CurrentStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SpliteLeftPanel
            // 
            this.SpliteLeftPanel.BackColor = System.Drawing.Color.White;
            this.SpliteLeftPanel.Location = new System.Drawing.Point(161, 285);
            this.SpliteLeftPanel.Name = "SpliteLeftPanel";
            this.SpliteLeftPanel.Size = new System.Drawing.Size(144, 1);
            this.SpliteLeftPanel.TabIndex = 5;
            this.SpliteLeftPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteLeftPanel_Paint);
            // 
            // SpliteRightPanel
            // 
            this.SpliteRightPanel.BackColor = System.Drawing.Color.White;
            this.SpliteRightPanel.Location = new System.Drawing.Point(305, 285);
            this.SpliteRightPanel.Name = "SpliteRightPanel";
            this.SpliteRightPanel.Size = new System.Drawing.Size(144, 1);
            this.SpliteRightPanel.TabIndex = 7;
            this.SpliteRightPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteRightPanel_Paint);
            this.SpliteRightPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Common_MouseDown);
            // 
            // ProfileList
            // 
            this.ProfileList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.ProfileList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ProfileList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ProfileList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.ProfileList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
            this.ProfileList.FormattingEnabled = true;
            this.ProfileList.ItemHeight = 34;
            this.ProfileList.Location = new System.Drawing.Point(0, 0);
            this.ProfileList.Name = "ProfileList";
            this.ProfileList.Size = new System.Drawing.Size(258, 248);
            this.ProfileList.TabIndex = 24;
            this.ProfileList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ProfileList_DrawItem);
            this.ProfileList.SelectedIndexChanged += new System.EventHandler(this.ProfileList_SelectedIndexChanged);
            this.ProfileList.MouseLeave += new System.EventHandler(this.ProfileList_MouseLeave);
            this.ProfileList.MouseHover += new System.EventHandler(this.ProfileList_MouseHover);
            this.ProfileList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ProfileList_MouseMove);
            this.ProfileList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ProfileList_PreviewKeyDown);
            // 
            // SplitePanel
            // 
            this.SplitePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.SplitePanel.Location = new System.Drawing.Point(168, 249);
            this.SplitePanel.Name = "SplitePanel";
            this.SplitePanel.Size = new System.Drawing.Size(212, 1);
            this.SplitePanel.TabIndex = 23;
            // 
            // ConnectionTextLabel
            // 
            this.ConnectionTextLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.ConnectionTextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.ConnectionTextLabel.ForeColor = System.Drawing.Color.White;
            this.ConnectionTextLabel.Location = new System.Drawing.Point(162, 178);
            this.ConnectionTextLabel.Name = "ConnectionTextLabel";
            this.ConnectionTextLabel.Size = new System.Drawing.Size(229, 30);
            this.ConnectionTextLabel.TabIndex = 19;
            this.ConnectionTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ConnectionTextLabel.Click += new System.EventHandler(this.ConnectionTextLabel_Click);
            this.ConnectionTextLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.ConnectionTextLabel_Paint);
            this.ConnectionTextLabel.MouseEnter += new System.EventHandler(this.ConnectionTextLabel_MouseEnter);
            this.ConnectionTextLabel.MouseLeave += new System.EventHandler(this.ConnectionTextLabel_MouseLeave);
            // 
            // AddConnection
            // 
            this.AddConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddConnection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.AddConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.AddConnection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
            this.AddConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AddConnection.Location = new System.Drawing.Point(165, 214);
            this.AddConnection.MaximumSize = new System.Drawing.Size(203, 32);
            this.AddConnection.MinimumSize = new System.Drawing.Size(203, 32);
            this.AddConnection.Name = "AddConnection";
            this.AddConnection.Size = new System.Drawing.Size(203, 32);
            this.AddConnection.TabIndex = 21;
            this.AddConnection.Text = "Add Connection";
            this.AddConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AddConnection.Click += new System.EventHandler(this.AddProfile_Click);
            // 
            // ProfilesBackLabel
            // 
            this.ProfilesBackLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.ProfilesBackLabel.Location = new System.Drawing.Point(160, 210);
            this.ProfilesBackLabel.Name = "ProfilesBackLabel";
            this.ProfilesBackLabel.Size = new System.Drawing.Size(233, 300);
            this.ProfilesBackLabel.TabIndex = 26;
            this.ProfilesBackLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ProfileList_PreviewKeyDown);
            // 
            // SelectProfileBackLabel
            // 
            this.SelectProfileBackLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.SelectProfileBackLabel.Location = new System.Drawing.Point(160, 176);
            this.SelectProfileBackLabel.Name = "SelectProfileBackLabel";
            this.SelectProfileBackLabel.Size = new System.Drawing.Size(233, 34);
            this.SelectProfileBackLabel.TabIndex = 25;
            this.SelectProfileBackLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.SelectProfileBackLabel_Paint);
            // 
            // profilePanel
            // 
            this.profilePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.profilePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.profilePanel.Controls.Add(this.scrollButton);
            this.profilePanel.Controls.Add(this.ProfileList);
            this.profilePanel.Location = new System.Drawing.Point(162, 252);
            this.profilePanel.Name = "profilePanel";
            this.profilePanel.Size = new System.Drawing.Size(230, 238);
            this.profilePanel.TabIndex = 35;
            this.profilePanel.Resize += new System.EventHandler(this.profilePanel_Resize);
            // 
            // scrollButton
            // 
            this.scrollButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.scrollButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.scrollButton.Location = new System.Drawing.Point(207, 0);
            this.scrollButton.Name = "scrollButton";
            this.scrollButton.Size = new System.Drawing.Size(20, 30);
            this.scrollButton.TabIndex = 34;
            this.scrollButton.TabStop = false;
            this.scrollButton.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollButton_Paint);
            this.scrollButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseDown);
            this.scrollButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseMove);
            this.scrollButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseUp);
            // 
            // AddButton
            // 
            this.AddButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.AddButton.BackgroundImage = global::NetExtender.Properties.Resources.iconAdd;
            this.AddButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.AddButton.Location = new System.Drawing.Point(364, 222);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(18, 18);
            this.AddButton.TabIndex = 22;
            this.AddButton.TabStop = false;
            this.AddButton.Click += new System.EventHandler(this.AddProfile_Click);
            // 
            // editButton
            // 
            this.editButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.editButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.editButton.Location = new System.Drawing.Point(396, 176);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(34, 34);
            this.editButton.TabIndex = 27;
            this.editButton.TabStop = false;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            this.editButton.Paint += new System.Windows.Forms.PaintEventHandler(this.editButton_Paint);
            this.editButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Common_MouseDown);
            this.editButton.MouseEnter += new System.EventHandler(this.editButton_MouseEnter);
            this.editButton.MouseLeave += new System.EventHandler(this.editButton_MouseLeave);
            // 
            // DropButton
            // 
            this.DropButton.BackColor = System.Drawing.Color.Transparent;
            this.DropButton.BackgroundImage = global::NetExtender.Properties.Resources.iconArrowDown;
            this.DropButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DropButton.Location = new System.Drawing.Point(366, 185);
            this.DropButton.Name = "DropButton";
            this.DropButton.Size = new System.Drawing.Size(18, 18);
            this.DropButton.TabIndex = 20;
            this.DropButton.TabStop = false;
            this.DropButton.EnabledChanged += new System.EventHandler(this.DropButton_EnabledChanged);
            this.DropButton.Click += new System.EventHandler(this.DropButton_Click);
            this.DropButton.MouseEnter += new System.EventHandler(this.ConnectionTextLabel_MouseEnter);
            this.DropButton.MouseLeave += new System.EventHandler(this.ConnectionTextLabel_MouseLeave);
            // 
            // ConnectButton
            // 
            this.ConnectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ConnectButton.BackColor = System.Drawing.Color.Transparent;
            this.ConnectButton.buttonColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(75)))), ((int)(((byte)(84)))));
            this.ConnectButton.buttonEvent = true;
            this.ConnectButton.buttonFocusEnable = true;
            this.ConnectButton.buttonText = "Connect";
            this.ConnectButton.buttonType = NetExtender.NEClientButton.ButtonType.normalFull;
            this.ConnectButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectButton.ForeColor = System.Drawing.Color.Transparent;
            this.ConnectButton.Location = new System.Drawing.Point(160, 305);
            this.ConnectButton.Margin = new System.Windows.Forms.Padding(0);
            this.ConnectButton.MinimumSize = new System.Drawing.Size(227, 35);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(227, 35);
            this.ConnectButton.TabIndex = 10;
            this.ConnectButton.TabStop = false;
            this.ConnectButton.ccMouseUpEvent += new NetExtender.NEClientButton.ccBtnMouseUpDel(this.ConnectButton_ccBtnEvent);
            // 
            // neCaptureBar
            // 
            this.neCaptureBar.BackColor = System.Drawing.Color.Transparent;
            this.neCaptureBar.Location = new System.Drawing.Point(3, 502);
            this.neCaptureBar.Name = "neCaptureBar";
            this.neCaptureBar.Size = new System.Drawing.Size(888, 60);
            this.neCaptureBar.TabIndex = 36;
            // 
            // NELogin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.profilePanel);
            this.Controls.Add(this.SplitePanel);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.AddConnection);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.DropButton);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.ConnectLabel);
            this.Controls.Add(this.ConnectTitleLabel);
            this.Controls.Add(this.ConnectionTextLabel);
            this.Controls.Add(this.SelectProfileBackLabel);
            this.Controls.Add(this.ProfilesBackLabel);
            this.Controls.Add(this.CurrentStatusLabel);
            this.Controls.Add(this.SpliteLeftPanel);
            this.Controls.Add(this.SpliteRightPanel);
            this.Controls.Add(this.ConnectButton);
            this.Controls.Add(this.neCaptureBar);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(888, 562);
            this.MinimumSize = new System.Drawing.Size(888, 562);
            this.Name = "NELogin";
            this.Size = new System.Drawing.Size(888, 562);
            this.VisibleChanged += new System.EventHandler(this.NELogin_VisibleChanged);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NELogin_MouseClick);
            this.profilePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DropButton)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ConnectTitleLabel;
        private System.Windows.Forms.Label ConnectLabel;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label CurrentStatusLabel;
        private System.Windows.Forms.Panel SpliteLeftPanel;
        private System.Windows.Forms.Panel SpliteRightPanel;
        private NEClientButton ConnectButton;
        private System.Windows.Forms.ListBox ProfileList;
        private System.Windows.Forms.Panel SplitePanel;
        private System.Windows.Forms.PictureBox AddButton;
        private System.Windows.Forms.PictureBox DropButton;
        private System.Windows.Forms.Label ConnectionTextLabel;
        private System.Windows.Forms.Label AddConnection;
        private System.Windows.Forms.Label SelectProfileBackLabel;
        private System.Windows.Forms.Label ProfilesBackLabel;
        private System.Windows.Forms.PictureBox editButton;
        private System.Windows.Forms.PictureBox scrollButton;
        private System.Windows.Forms.Panel profilePanel;
        private NECaptureBar neCaptureBar;
    }
}
