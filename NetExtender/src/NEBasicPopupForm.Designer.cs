namespace NetExtender
{
    partial class NEBasicPopupForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.TitleLabel = new System.Windows.Forms.Label();
            this.CloseLable = new System.Windows.Forms.Label();
            this.NeCancelButton = new NetExtender.NEClientButton();
            this.NeOKButton = new NetExtender.NEClientButton();
            this.pendingPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pendingPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.TitleLabel.ForeColor = System.Drawing.Color.White;
            this.TitleLabel.Location = new System.Drawing.Point(12, 4);
            this.TitleLabel.MaximumSize = new System.Drawing.Size(200, 28);
            this.TitleLabel.MinimumSize = new System.Drawing.Size(200, 28);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(200, 28);
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NEBasicPopupForm_MouseDown);
            this.TitleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NEBasicPopupForm_MouseMove);
            this.TitleLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NEBasicPopupForm_MouseUp);
            // 
            // CloseLable
            // 
            this.CloseLable.AutoSize = true;
            this.CloseLable.BackColor = System.Drawing.Color.Transparent;
            this.CloseLable.Image = global::NetExtender.Properties.Resources.close;
            this.CloseLable.Location = new System.Drawing.Point(414, 0);
            this.CloseLable.MaximumSize = new System.Drawing.Size(40, 28);
            this.CloseLable.MinimumSize = new System.Drawing.Size(40, 28);
            this.CloseLable.Name = "CloseLable";
            this.CloseLable.Size = new System.Drawing.Size(40, 28);
            this.CloseLable.TabIndex = 0;
            this.CloseLable.Click += new System.EventHandler(this.CloseLable_Click);
            this.CloseLable.MouseLeave += new System.EventHandler(this.CloseLable_MouseLeave);
            this.CloseLable.MouseHover += new System.EventHandler(this.CloseLable_MouseHover);
            // 
            // NeCancelButton
            // 
            this.NeCancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.NeCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.NeCancelButton.buttonColor = System.Drawing.Color.FromArgb(74, 75, 84);
            this.NeCancelButton.buttonEvent = true;
            this.NeCancelButton.buttonFocusEnable = true;
            this.NeCancelButton.buttonText = "Default Button";
            this.NeCancelButton.buttonType = NetExtender.NEClientButton.ButtonType.normalFull;
            this.NeCancelButton.ForeColor = System.Drawing.Color.Transparent;
            this.NeCancelButton.Location = new System.Drawing.Point(254, 299);
            this.NeCancelButton.Margin = new System.Windows.Forms.Padding(0);
            this.NeCancelButton.Name = "NeCancelButton";
            this.NeCancelButton.Size = new System.Drawing.Size(92, 27);
            this.NeCancelButton.TabIndex = 20;
            this.NeCancelButton.ccMouseUpEvent += new NetExtender.NEClientButton.ccBtnMouseUpDel(this.CancelButton_ccBtnEvent);
            // 
            // NeOKButton
            // 
            this.NeOKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.NeOKButton.BackColor = System.Drawing.Color.Transparent;
            this.NeOKButton.buttonColor = System.Drawing.Color.FromArgb(74, 75, 84);
            this.NeOKButton.buttonEvent = true;
            this.NeOKButton.buttonFocusEnable = true;
            this.NeOKButton.buttonText = "Default Button";
            this.NeOKButton.buttonType = NetExtender.NEClientButton.ButtonType.normalFull;
            this.NeOKButton.ForeColor = System.Drawing.Color.Transparent;
            this.NeOKButton.Location = new System.Drawing.Point(362, 299);
            this.NeOKButton.Margin = new System.Windows.Forms.Padding(0);
            this.NeOKButton.Name = "NeOKButton";
            this.NeOKButton.Size = new System.Drawing.Size(92, 27);
            this.NeOKButton.TabIndex = 21;
            this.NeOKButton.ccMouseUpEvent += new NetExtender.NEClientButton.ccBtnMouseUpDel(this.OKButton_ccBtnEvent);
            // 
            // pendingPictureBox
            // 
            this.pendingPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pendingPictureBox.Image = global::NetExtender.Properties.Resources.pending;
            this.pendingPictureBox.Location = new System.Drawing.Point(25, 35);
            this.pendingPictureBox.Name = "pendingPictureBox";
            this.pendingPictureBox.Size = new System.Drawing.Size(463, 8);
            this.pendingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pendingPictureBox.TabIndex = 12;
            this.pendingPictureBox.TabStop = false;
            // 
            // NEBasicPopupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.pendingPictureBox);
            this.Controls.Add(this.CloseLable);
            this.Controls.Add(this.NeCancelButton);
            this.Controls.Add(this.NeOKButton);
            this.Controls.Add(this.TitleLabel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NEBasicPopupForm";
            this.ShowInTaskbar = false;
            this.Text = "Form2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEBasicPopupForm_FormClosing);
            this.Load += new System.EventHandler(this.NEBasicPopupForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NEBasicPopupForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NEBasicPopupForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NEBasicPopupForm_MouseUp);
            this.Resize += new System.EventHandler(this.NEBasicPopupForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pendingPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label TitleLabel;
        private NEClientButton NeOKButton;
        private NEClientButton NeCancelButton;
        private System.Windows.Forms.Label CloseLable;
        private System.Windows.Forms.PictureBox pendingPictureBox;
    }
}
