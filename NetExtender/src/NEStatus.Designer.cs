namespace NetExtender
{
    partial class NEStatus
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.StatusTitleLabel = new System.Windows.Forms.Label();
            this.sentPanel = new System.Windows.Forms.Panel();
            this.sentNumLabel = new System.Windows.Forms.Label();
            this.sentLabel = new System.Windows.Forms.Label();
            this.sentPicturebox = new System.Windows.Forms.PictureBox();
            this.ReceivedPanel = new System.Windows.Forms.Panel();
            this.receivedNumLabel = new System.Windows.Forms.Label();
            this.receiveLabel = new System.Windows.Forms.Label();
            this.receivePictureBox = new System.Windows.Forms.PictureBox();
            this.throughputPanel = new System.Windows.Forms.Panel();
            this.throughputNumLabel = new System.Windows.Forms.Label();
            this.throughputLabel = new System.Windows.Forms.Label();
            this.throughputPictureBox = new System.Windows.Forms.PictureBox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.clientIPLabel = new System.Windows.Forms.Label();
            this.clientIPV6Label = new System.Windows.Forms.Label();
            this.serverNameLabel = new System.Windows.Forms.Label();
            this.clientIPNameLabel = new System.Windows.Forms.Label();
            this.clientIPV6NameLabel = new System.Windows.Forms.Label();
            this.SpliteRightPanel = new System.Windows.Forms.Panel();
            this.SpliteLeftPanel = new System.Windows.Forms.Panel();
            this.DisconnectButton = new NetExtender.NEClientButton();
            this.timePanel = new System.Windows.Forms.Panel();
            this.timeLabel = new System.Windows.Forms.Label();
            this.timeConnectLabel = new System.Windows.Forms.Label();
            this.timePictureBox = new System.Windows.Forms.PictureBox();
            this.sentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sentPicturebox)).BeginInit();
            this.ReceivedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.receivePictureBox)).BeginInit();
            this.throughputPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.throughputPictureBox)).BeginInit();
            this.timePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusTitleLabel
            // 
            this.StatusTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold);
            this.StatusTitleLabel.ForeColor = System.Drawing.Color.White;
            this.StatusTitleLabel.Location = new System.Drawing.Point(85, 80);
            this.StatusTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.StatusTitleLabel.MaximumSize = new System.Drawing.Size(235, 44);
            this.StatusTitleLabel.MinimumSize = new System.Drawing.Size(235, 44);
            this.StatusTitleLabel.Name = "StatusTitleLabel";
            this.StatusTitleLabel.Size = new System.Drawing.Size(235, 44);
            this.StatusTitleLabel.TabIndex = 1;
            this.StatusTitleLabel.Text = "STATUS";
            this.StatusTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sentPanel
            // 
            this.sentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.sentPanel.Controls.Add(this.sentNumLabel);
            this.sentPanel.Controls.Add(this.sentLabel);
            this.sentPanel.Controls.Add(this.sentPicturebox);
            this.sentPanel.Location = new System.Drawing.Point(93, 138);
            this.sentPanel.Name = "sentPanel";
            this.sentPanel.Size = new System.Drawing.Size(190, 72);
            this.sentPanel.TabIndex = 2;
            // 
            // sentNumLabel
            // 
            this.sentNumLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.sentNumLabel.ForeColor = System.Drawing.Color.White;
            this.sentNumLabel.Location = new System.Drawing.Point(55, 8);
            this.sentNumLabel.Name = "sentNumLabel";
            this.sentNumLabel.Size = new System.Drawing.Size(132, 20);
            this.sentNumLabel.TabIndex = 2;
            this.sentNumLabel.Text = "25kb";
            this.sentNumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sentLabel
            // 
            this.sentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.sentLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.sentLabel.Location = new System.Drawing.Point(5, 50);
            this.sentLabel.Name = "sentLabel";
            this.sentLabel.Size = new System.Drawing.Size(62, 18);
            this.sentLabel.TabIndex = 1;
            this.sentLabel.Text = "Sent";
            // 
            // sentPicturebox
            // 
            this.sentPicturebox.BackColor = System.Drawing.Color.Transparent;
            this.sentPicturebox.BackgroundImage = Properties.Resources.Sent;
            this.sentPicturebox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sentPicturebox.Location = new System.Drawing.Point(8, 8);
            this.sentPicturebox.Name = "sentPicturebox";
            this.sentPicturebox.Size = new System.Drawing.Size(41, 39);
            this.sentPicturebox.TabIndex = 0;
            this.sentPicturebox.TabStop = false;
            // 
            // ReceivedPanel
            // 
            this.ReceivedPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.ReceivedPanel.Controls.Add(this.receivedNumLabel);
            this.ReceivedPanel.Controls.Add(this.receiveLabel);
            this.ReceivedPanel.Controls.Add(this.receivePictureBox);
            this.ReceivedPanel.Location = new System.Drawing.Point(298, 138);
            this.ReceivedPanel.Name = "ReceivedPanel";
            this.ReceivedPanel.Size = new System.Drawing.Size(190, 72);
            this.ReceivedPanel.TabIndex = 3;
            // 
            // receivedNumLabel
            // 
            this.receivedNumLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.receivedNumLabel.ForeColor = System.Drawing.Color.White;
            this.receivedNumLabel.Location = new System.Drawing.Point(55, 8);
            this.receivedNumLabel.Name = "receivedNumLabel";
            this.receivedNumLabel.Size = new System.Drawing.Size(132, 20);
            this.receivedNumLabel.TabIndex = 2;
            this.receivedNumLabel.Text = "25kb";
            this.receivedNumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // receiveLabel
            // 
            this.receiveLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.receiveLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.receiveLabel.Location = new System.Drawing.Point(5, 50);
            this.receiveLabel.Name = "receiveLabel";
            this.receiveLabel.Size = new System.Drawing.Size(70, 18);
            this.receiveLabel.TabIndex = 1;
            this.receiveLabel.Text = "Received";
            // 
            // receivePictureBox
            // 
            this.receivePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.receivePictureBox.BackgroundImage = Properties.Resources.Received;
            this.receivePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.receivePictureBox.Location = new System.Drawing.Point(8, 8);
            this.receivePictureBox.Name = "receivePictureBox";
            this.receivePictureBox.Size = new System.Drawing.Size(41, 39);
            this.receivePictureBox.TabIndex = 0;
            this.receivePictureBox.TabStop = false;
            // 
            // throughputPanel
            // 
            this.throughputPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.throughputPanel.Controls.Add(this.throughputNumLabel);
            this.throughputPanel.Controls.Add(this.throughputLabel);
            this.throughputPanel.Controls.Add(this.throughputPictureBox);
            this.throughputPanel.Location = new System.Drawing.Point(93, 222);
            this.throughputPanel.Name = "throughputPanel";
            this.throughputPanel.Size = new System.Drawing.Size(190, 72);
            this.throughputPanel.TabIndex = 3;
            // 
            // throughputNumLabel
            // 
            this.throughputNumLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.throughputNumLabel.ForeColor = System.Drawing.Color.White;
            this.throughputNumLabel.Location = new System.Drawing.Point(55, 8);
            this.throughputNumLabel.Name = "throughputNumLabel";
            this.throughputNumLabel.Size = new System.Drawing.Size(132, 20);
            this.throughputNumLabel.TabIndex = 2;
            this.throughputNumLabel.Text = "25kb";
            this.throughputNumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // throughputLabel
            // 
            this.throughputLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.throughputLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.throughputLabel.Location = new System.Drawing.Point(5, 50);
            this.throughputLabel.Name = "throughputLabel";
            this.throughputLabel.Size = new System.Drawing.Size(76, 18);
            this.throughputLabel.TabIndex = 1;
            this.throughputLabel.Text = "Throughput";
            // 
            // throughputPictureBox
            // 
            this.throughputPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.throughputPictureBox.BackgroundImage = Properties.Resources.Throughput;
            this.throughputPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.throughputPictureBox.Location = new System.Drawing.Point(8, 8);
            this.throughputPictureBox.Name = "throughputPictureBox";
            this.throughputPictureBox.Size = new System.Drawing.Size(41, 39);
            this.throughputPictureBox.TabIndex = 0;
            this.throughputPictureBox.TabStop = false;
            // 
            // serverLabel
            // 
            this.serverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.serverLabel.ForeColor = System.Drawing.Color.White;
            this.serverLabel.Location = new System.Drawing.Point(73, 312);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(76, 21);
            this.serverLabel.TabIndex = 4;
            this.serverLabel.Text = "Server";
            this.serverLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clientIPLabel
            // 
            this.clientIPLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.clientIPLabel.ForeColor = System.Drawing.Color.White;
            this.clientIPLabel.Location = new System.Drawing.Point(37, 350);
            this.clientIPLabel.Name = "clientIPLabel";
            this.clientIPLabel.Size = new System.Drawing.Size(112, 21);
            this.clientIPLabel.TabIndex = 5;
            this.clientIPLabel.Text = "Client IP";
            this.clientIPLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clientIPV6Label
            // 
            this.clientIPV6Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.clientIPV6Label.ForeColor = System.Drawing.Color.White;
            this.clientIPV6Label.Location = new System.Drawing.Point(27, 389);
            this.clientIPV6Label.Name = "clientIPV6Label";
            this.clientIPV6Label.Size = new System.Drawing.Size(122, 21);
            this.clientIPV6Label.TabIndex = 6;
            this.clientIPV6Label.Text = "Client IPV6";
            this.clientIPV6Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // serverNameLabel
            // 
            this.serverNameLabel.AutoSize = true;
            this.serverNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.serverNameLabel.ForeColor = System.Drawing.Color.White;
            this.serverNameLabel.Location = new System.Drawing.Point(167, 313);
            this.serverNameLabel.Name = "serverNameLabel";
            this.serverNameLabel.Size = new System.Drawing.Size(55, 20);
            this.serverNameLabel.TabIndex = 7;
            this.serverNameLabel.Text = "Server";
            // 
            // clientIPNameLabel
            // 
            this.clientIPNameLabel.AutoSize = true;
            this.clientIPNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.clientIPNameLabel.ForeColor = System.Drawing.Color.White;
            this.clientIPNameLabel.Location = new System.Drawing.Point(167, 351);
            this.clientIPNameLabel.Name = "clientIPNameLabel";
            this.clientIPNameLabel.Size = new System.Drawing.Size(55, 20);
            this.clientIPNameLabel.TabIndex = 8;
            this.clientIPNameLabel.Text = "Server";
            // 
            // clientIPV6NameLabel
            // 
            this.clientIPV6NameLabel.AutoSize = true;
            this.clientIPV6NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.clientIPV6NameLabel.ForeColor = System.Drawing.Color.White;
            this.clientIPV6NameLabel.Location = new System.Drawing.Point(167, 390);
            this.clientIPV6NameLabel.Name = "clientIPV6NameLabel";
            this.clientIPV6NameLabel.Size = new System.Drawing.Size(55, 20);
            this.clientIPV6NameLabel.TabIndex = 9;
            this.clientIPV6NameLabel.Text = "Server";
            // 
            // SpliteRightPanel
            // 
            this.SpliteRightPanel.BackColor = System.Drawing.Color.White;
            this.SpliteRightPanel.Location = new System.Drawing.Point(311, 442);
            this.SpliteRightPanel.Name = "SpliteRightPanel";
            this.SpliteRightPanel.Size = new System.Drawing.Size(144, 1);
            this.SpliteRightPanel.TabIndex = 10;
            this.SpliteRightPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteRightPanel_Paint);
            // 
            // SpliteLeftPanel
            // 
            this.SpliteLeftPanel.BackColor = System.Drawing.Color.White;
            this.SpliteLeftPanel.Location = new System.Drawing.Point(167, 442);
            this.SpliteLeftPanel.Name = "SpliteLeftPanel";
            this.SpliteLeftPanel.Size = new System.Drawing.Size(144, 1);
            this.SpliteLeftPanel.TabIndex = 9;
            this.SpliteLeftPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SpliteLeftPanel_Paint);
            // 
            // DisconnectButton
            // 
            this.DisconnectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.DisconnectButton.BackColor = System.Drawing.Color.Transparent;
            this.DisconnectButton.buttonColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(75)))), ((int)(((byte)(84)))));
            this.DisconnectButton.buttonEvent = true;
            this.DisconnectButton.buttonFocusEnable = true;
            this.DisconnectButton.buttonText = "Default Button";
            this.DisconnectButton.buttonType = NetExtender.NEClientButton.ButtonType.normalFull;
            this.DisconnectButton.ForeColor = System.Drawing.Color.Transparent;
            this.DisconnectButton.Location = new System.Drawing.Point(171, 467);
            this.DisconnectButton.Margin = new System.Windows.Forms.Padding(0);
            this.DisconnectButton.Name = "DisconnectButton";
            this.DisconnectButton.Size = new System.Drawing.Size(227, 35);
            this.DisconnectButton.TabIndex = 11;
            this.DisconnectButton.TabStop = false;
            this.DisconnectButton.ccMouseUpEvent += new NetExtender.NEClientButton.ccBtnMouseUpDel(this.DisconnectButton_ccBtnEvent);
            // 
            // timePanel
            // 
            this.timePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(37)))), ((int)(((byte)(37)))));
            this.timePanel.Controls.Add(this.timeLabel);
            this.timePanel.Controls.Add(this.timeConnectLabel);
            this.timePanel.Controls.Add(this.timePictureBox);
            this.timePanel.Location = new System.Drawing.Point(298, 222);
            this.timePanel.Name = "timePanel";
            this.timePanel.Size = new System.Drawing.Size(190, 72);
            this.timePanel.TabIndex = 4;
            // 
            // timeLabel
            // 
            this.timeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.timeLabel.ForeColor = System.Drawing.Color.White;
            this.timeLabel.Location = new System.Drawing.Point(55, 8);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Size = new System.Drawing.Size(132, 20);
            this.timeLabel.TabIndex = 2;
            this.timeLabel.Text = "00:00:00";
            this.timeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timeConnectLabel
            // 
            this.timeConnectLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.timeConnectLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.timeConnectLabel.Location = new System.Drawing.Point(5, 50);
            this.timeConnectLabel.Name = "timeConnectLabel";
            this.timeConnectLabel.Size = new System.Drawing.Size(84, 18);
            this.timeConnectLabel.TabIndex = 1;
            this.timeConnectLabel.Text = "Connected";
            // 
            // timePictureBox
            // 
            this.timePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.timePictureBox.BackgroundImage = Properties.Resources.time;
            this.timePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.timePictureBox.Location = new System.Drawing.Point(8, 8);
            this.timePictureBox.Name = "timePictureBox";
            this.timePictureBox.Size = new System.Drawing.Size(41, 39);
            this.timePictureBox.TabIndex = 0;
            this.timePictureBox.TabStop = false;
            // 
            // NEStatus
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.timePanel);
            this.Controls.Add(this.DisconnectButton);
            this.Controls.Add(this.SpliteLeftPanel);
            this.Controls.Add(this.SpliteRightPanel);
            this.Controls.Add(this.clientIPV6NameLabel);
            this.Controls.Add(this.clientIPNameLabel);
            this.Controls.Add(this.serverNameLabel);
            this.Controls.Add(this.clientIPV6Label);
            this.Controls.Add(this.clientIPLabel);
            this.Controls.Add(this.serverLabel);
            this.Controls.Add(this.throughputPanel);
            this.Controls.Add(this.ReceivedPanel);
            this.Controls.Add(this.sentPanel);
            this.Controls.Add(this.StatusTitleLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(888, 562);
            this.MinimumSize = new System.Drawing.Size(888, 562);
            this.Name = "NEStatus";
            this.Size = new System.Drawing.Size(888, 562);
            this.sentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sentPicturebox)).EndInit();
            this.ReceivedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.receivePictureBox)).EndInit();
            this.throughputPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.throughputPictureBox)).EndInit();
            this.timePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label StatusTitleLabel;
        private System.Windows.Forms.Panel sentPanel;
        private System.Windows.Forms.PictureBox sentPicturebox;
        private System.Windows.Forms.Label sentNumLabel;
        private System.Windows.Forms.Label sentLabel;
        private System.Windows.Forms.Panel ReceivedPanel;
        private System.Windows.Forms.Label receivedNumLabel;
        private System.Windows.Forms.Label receiveLabel;
        private System.Windows.Forms.PictureBox receivePictureBox;
        private System.Windows.Forms.Panel throughputPanel;
        private System.Windows.Forms.Label throughputNumLabel;
        private System.Windows.Forms.Label throughputLabel;
        private System.Windows.Forms.PictureBox throughputPictureBox;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.Label clientIPLabel;
        private System.Windows.Forms.Label clientIPV6Label;
        private System.Windows.Forms.Label serverNameLabel;
        private System.Windows.Forms.Label clientIPNameLabel;
        private System.Windows.Forms.Label clientIPV6NameLabel;
        private System.Windows.Forms.Panel SpliteRightPanel;
        private System.Windows.Forms.Panel SpliteLeftPanel;
        private NEClientButton DisconnectButton;
        private System.Windows.Forms.Panel timePanel;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Label timeConnectLabel;
        private System.Windows.Forms.PictureBox timePictureBox;
    }
}
