namespace NetExtender
{
    partial class NEFloatingMsg
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NEFloatingMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.MaximumSize = new System.Drawing.Size(1026, MESSAGE_BOX_HEIGHT);
            this.MinimumSize = new System.Drawing.Size(1026, MESSAGE_BOX_HEIGHT);
            this.Name = "NEFloatingMsg";
            this.Size = new System.Drawing.Size(1026, MESSAGE_BOX_HEIGHT);
            this.DoubleClick += new System.EventHandler(this.NEFloatingMsg_DoubleClick);
            this.ResumeLayout(false);
        }
    }
}
