namespace NetExtender
{
    partial class NEClientButton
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
            this.ButtonPnl = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_ccBtn = new System.Windows.Forms.Label();
            this.ButtonPnl.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPnl
            // 
            this.ButtonPnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonPnl.Controls.Add(this.tableLayoutPanel1);
            this.ButtonPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonPnl.Font = new System.Drawing.Font("Nunito", 13.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonPnl.Location = new System.Drawing.Point(0, 0);
            this.ButtonPnl.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonPnl.Name = "ButtonPnl";
            this.ButtonPnl.Size = new System.Drawing.Size(227, 35);
            this.ButtonPnl.TabIndex = 0;
            this.ButtonPnl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ccBtn_MouseDown);
            this.ButtonPnl.MouseLeave += new System.EventHandler(this.m_ccBtn_MouseLeave);
            this.ButtonPnl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ccBtn_MouseUp);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.m_ccBtn, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Nunito", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(227, 35);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ccBtn_MouseDown);
            this.tableLayoutPanel1.MouseLeave += new System.EventHandler(this.m_ccBtn_MouseLeave);
            this.tableLayoutPanel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ccBtn_MouseUp);
            // 
            // m_ccBtn
            // 
            this.m_ccBtn.AutoSize = true;
            this.m_ccBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ccBtn.Font = new System.Drawing.Font("Nunito", 13.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ccBtn.ForeColor = System.Drawing.Color.White;
            this.m_ccBtn.Location = new System.Drawing.Point(3, 0);
            this.m_ccBtn.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_ccBtn.Name = "m_ccBtn";
            this.m_ccBtn.Size = new System.Drawing.Size(224, 35);
            this.m_ccBtn.TabIndex = 0;
            this.m_ccBtn.Text = "Default Button";
            this.m_ccBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_ccBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ccBtn_MouseDown);
            this.m_ccBtn.MouseLeave += new System.EventHandler(this.m_ccBtn_MouseLeave);
            this.m_ccBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ccBtn_MouseUp);
            // 
            // NEClientButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ButtonPnl);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NEClientButton";
            this.Size = new System.Drawing.Size(227, 35);
            this.Enter += new System.EventHandler(this.NEClientButton_Enter);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NEClientButton_KeyUp);
            this.Leave += new System.EventHandler(this.NEClientButton_Leave);
            this.ButtonPnl.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel ButtonPnl;
        private System.Windows.Forms.Label m_ccBtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
