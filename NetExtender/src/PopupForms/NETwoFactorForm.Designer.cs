namespace NetExtender.PopupForms
{
    partial class NETwoFactorForm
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
            this.InformationLabel = new System.Windows.Forms.Label();
            this.pinLabel = new System.Windows.Forms.Label();
            this.pinTextbox = new NEClientTextbox();
            this.confirmPinLabel = new System.Windows.Forms.Label();
            this.confirmPinTextbox = new NEClientTextbox();
            this.InformationTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // InformationLabel
            // 
            this.InformationLabel.BackColor = System.Drawing.Color.Transparent;
            this.InformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.InformationLabel.ForeColor = System.Drawing.Color.White;
            this.InformationLabel.Location = new System.Drawing.Point(12, 55);
            this.InformationLabel.Name = "InformationLabel";
            this.InformationLabel.Size = new System.Drawing.Size(351, 66);
            this.InformationLabel.TabIndex = 15;
            this.InformationLabel.Text = "Please reset your password:";
            // 
            // pinLabel
            // 
            this.pinLabel.BackColor = System.Drawing.Color.Transparent;
            this.pinLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.pinLabel.ForeColor = System.Drawing.Color.White;
            this.pinLabel.Location = new System.Drawing.Point(22, 122);
            this.pinLabel.Name = "pinLabel";
            this.pinLabel.Size = new System.Drawing.Size(106, 19);
            this.pinLabel.TabIndex = 24;
            this.pinLabel.Text = "Old Password";
            this.pinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pinTextbox
            // 
            this.pinTextbox.BackColor = System.Drawing.Color.Transparent;
            this.pinTextbox.Location = new System.Drawing.Point(155, 122);
            this.pinTextbox.Name = "pinTextbox";
            this.pinTextbox.Size = new System.Drawing.Size(190, 22);
            this.pinTextbox.TabIndex = 1;
            this.pinTextbox.UserText = "";
            this.pinTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.pinTextbox_ccKeyUpEvent);
            this.pinTextbox.Enter += new System.EventHandler(this.pinTextbox_Enter);
            this.pinTextbox.Leave += new System.EventHandler(this.pinTextbox_Leave);
            // 
            // confirmPinLabel
            // 
            this.confirmPinLabel.BackColor = System.Drawing.Color.Transparent;
            this.confirmPinLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.confirmPinLabel.ForeColor = System.Drawing.Color.White;
            this.confirmPinLabel.Location = new System.Drawing.Point(22, 167);
            this.confirmPinLabel.Name = "confirmPinLabel";
            this.confirmPinLabel.Size = new System.Drawing.Size(106, 19);
            this.confirmPinLabel.TabIndex = 23;
            this.confirmPinLabel.Text = "New Password";
            this.confirmPinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // confirmPinTextbox
            // 
            this.confirmPinTextbox.BackColor = System.Drawing.Color.Transparent;
            this.confirmPinTextbox.Location = new System.Drawing.Point(155, 167);
            this.confirmPinTextbox.Name = "confirmPinTextbox";
            this.confirmPinTextbox.Size = new System.Drawing.Size(190, 22);
            this.confirmPinTextbox.TabIndex = 2;
            this.confirmPinTextbox.UserText = "";
            this.confirmPinTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.confirmPinTextbox_ccKeyUpEvent);
            this.confirmPinTextbox.Enter += new System.EventHandler(this.confirmPinTextbox_Enter);
            this.confirmPinTextbox.Leave += new System.EventHandler(this.confirmPinTextbox_Leave);
            // 
            // InformationTextBox
            // 
            this.InformationTextBox.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
            this.InformationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.InformationTextBox.ForeColor = System.Drawing.Color.White;
            this.InformationTextBox.Location = new System.Drawing.Point(12, 70);
            this.InformationTextBox.Multiline = true;
            this.InformationTextBox.Name = "InformationTextBox";
            this.InformationTextBox.ReadOnly = true;
            this.InformationTextBox.Size = new System.Drawing.Size(351, 66);
            this.InformationTextBox.TabIndex = 25;
            // 
            // NETwoFactorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.InformationTextBox);
            this.Controls.Add(this.pinLabel);
            this.Controls.Add(this.pinTextbox);
            this.Controls.Add(this.confirmPinLabel);
            this.Controls.Add(this.confirmPinTextbox);
            this.Controls.Add(this.InformationLabel);
            this.Name = "NETwoFactorForm";
            this.Text = "NETwoFactorForm";
            this.callBackEvent += new NEBasicPopupForm.CallBackBtnClickedDel(this.NETwoFactorForm_callBackEvent);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NETwoFactorForm_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NETwoFactorForm_Paint);
            this.Resize += new System.EventHandler(this.NETwoFactorForm_Resize);
            this.Controls.SetChildIndex(this.InformationLabel, 0);
            this.Controls.SetChildIndex(this.confirmPinTextbox, 0);
            this.Controls.SetChildIndex(this.confirmPinLabel, 0);
            this.Controls.SetChildIndex(this.pinTextbox, 0);
            this.Controls.SetChildIndex(this.pinLabel, 0);
            this.Controls.SetChildIndex(this.InformationTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label InformationLabel;
        private System.Windows.Forms.Label pinLabel;
        private NEClientTextbox pinTextbox;
        private System.Windows.Forms.Label confirmPinLabel;
        private NEClientTextbox confirmPinTextbox;
        private System.Windows.Forms.TextBox InformationTextBox;
    }
}
