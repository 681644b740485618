using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NetExtender.PopupForms
{
    partial class NEErrorForm : NEBasicPopupForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.BackColor = System.Drawing.Color.Transparent;
            this.MessageLabel.Font = new System.Drawing.Font("Nunito", 10F, System.Drawing.FontStyle.Bold);
            this.MessageLabel.ForeColor = System.Drawing.Color.White;
            this.MessageLabel.Location = new System.Drawing.Point(34, 86);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(430, 51);
            this.MessageLabel.TabIndex = 13;
            this.MessageLabel.Text = "MessageLabel";
            // 
            // NEErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.MessageLabel);
            this.Name = "NEErrorForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEErrorForm_FormClosing);
            this.Resize += new System.EventHandler(this.NEErrorForm_Resize);
            this.Controls.SetChildIndex(this.MessageLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label MessageLabel;

    }
}
