namespace NetExtender.PopupForms
{
    partial class NEPINInfoForm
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
            this.pinLabel = new System.Windows.Forms.Label();
            this.pinTextbox = new NEClientTextbox();
            this.InformationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pinLabel
            // 
            this.pinLabel.BackColor = System.Drawing.Color.Transparent;
            this.pinLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.pinLabel.ForeColor = System.Drawing.Color.White;
            this.pinLabel.Location = new System.Drawing.Point(22, 137);
            this.pinLabel.Name = "pinLabel";
            this.pinLabel.Size = new System.Drawing.Size(106, 19);
            this.pinLabel.TabIndex = 27;
            this.pinLabel.Text = "Old Password";
            this.pinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pinTextbox
            // 
            this.pinTextbox.BackColor = System.Drawing.Color.Transparent;
            this.pinTextbox.Location = new System.Drawing.Point(155, 137);
            this.pinTextbox.Name = "pinTextbox";
            this.pinTextbox.Size = new System.Drawing.Size(190, 22);
            this.pinTextbox.TabIndex = 1;
            this.pinTextbox.UserText = "";
            this.pinTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.pinTextbox_ccKeyUpEvent);
            this.pinTextbox.Enter += new System.EventHandler(this.pinTextbox_Enter);
            this.pinTextbox.Leave += new System.EventHandler(this.pinTextbox_Leave);
            // 
            // InformationLabel
            // 
            this.InformationLabel.BackColor = System.Drawing.Color.Transparent;
            this.InformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.InformationLabel.ForeColor = System.Drawing.Color.White;
            this.InformationLabel.Location = new System.Drawing.Point(12, 60);
            this.InformationLabel.Name = "InformationLabel";
            this.InformationLabel.Size = new System.Drawing.Size(351, 46);
            this.InformationLabel.TabIndex = 25;
            this.InformationLabel.Text = "Please reset your password:";
            // 
            // NEPINInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.pinLabel);
            this.Controls.Add(this.pinTextbox);
            this.Controls.Add(this.InformationLabel);
            this.Name = "NEPINInfoForm";
            this.Text = "NETwoFactorInfoForm";
            this.callBackEvent += new NEBasicPopupForm.CallBackBtnClickedDel(this.NETwoFactorInfoForm_callBackEvent);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NETwoFactorInfoForm_FormClosing);
            this.Shown += new System.EventHandler(this.NEPINInfoForm_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NETwoFactorInfoForm_Paint);
            this.Resize += new System.EventHandler(this.NETwoFactorInfoForm_Resize);
            this.Controls.SetChildIndex(this.InformationLabel, 0);
            this.Controls.SetChildIndex(this.pinTextbox, 0);
            this.Controls.SetChildIndex(this.pinLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label pinLabel;
        private NEClientTextbox pinTextbox;
        private System.Windows.Forms.Label InformationLabel;
    }
}
