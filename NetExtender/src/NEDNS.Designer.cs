namespace NetExtender
{
    partial class NEDNS
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label StatusTitleLabel;
        private System.Windows.Forms.Label dnsServerLabel;
        private System.Windows.Forms.Label dnsSuffixLabel;
        private System.Windows.Forms.Label winsServersLabel;
        private System.Windows.Forms.Label preferredDNSLabel;
        private System.Windows.Forms.Label alternateDNSLabel;
        private System.Windows.Forms.Label primaryWINSLabel;
        private System.Windows.Forms.Label secodaryWINSLabel;
        private NEClientDataGrid dnsSuffixDataGrid;
        private System.Windows.Forms.PictureBox scrollButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.StatusTitleLabel = new System.Windows.Forms.Label();
            this.dnsServerLabel = new System.Windows.Forms.Label();
            this.dnsSuffixLabel = new System.Windows.Forms.Label();
            this.winsServersLabel = new System.Windows.Forms.Label();
            this.preferredDNSLabel = new System.Windows.Forms.Label();
            this.alternateDNSLabel = new System.Windows.Forms.Label();
            this.primaryWINSLabel = new System.Windows.Forms.Label();
            this.secodaryWINSLabel = new System.Windows.Forms.Label();
            this.scrollButton = new System.Windows.Forms.PictureBox();
            this.dnsSuffixDataGrid = new NetExtender.NEClientDataGrid();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dnsSuffixDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusTitleLabel
            // 
            this.StatusTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusTitleLabel.ForeColor = System.Drawing.Color.White;
            this.StatusTitleLabel.Location = new System.Drawing.Point(85, 80);
            this.StatusTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.StatusTitleLabel.MaximumSize = new System.Drawing.Size(235, 44);
            this.StatusTitleLabel.MinimumSize = new System.Drawing.Size(235, 44);
            this.StatusTitleLabel.Name = "StatusTitleLabel";
            this.StatusTitleLabel.Size = new System.Drawing.Size(235, 44);
            this.StatusTitleLabel.TabIndex = 2;
            this.StatusTitleLabel.Text = "DNS";
            this.StatusTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dnsServerLabel
            // 
            this.dnsServerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dnsServerLabel.ForeColor = System.Drawing.Color.White;
            this.dnsServerLabel.Location = new System.Drawing.Point(65, 170);
            this.dnsServerLabel.Name = "dnsServerLabel";
            this.dnsServerLabel.Size = new System.Drawing.Size(122, 20);
            this.dnsServerLabel.TabIndex = 5;
            this.dnsServerLabel.Text = "DNS Servers";
            this.dnsServerLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dnsSuffixLabel
            // 
            this.dnsSuffixLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dnsSuffixLabel.ForeColor = System.Drawing.Color.White;
            this.dnsSuffixLabel.Location = new System.Drawing.Point(65, 319);
            this.dnsSuffixLabel.Name = "dnsSuffixLabel";
            this.dnsSuffixLabel.Size = new System.Drawing.Size(122, 20);
            this.dnsSuffixLabel.TabIndex = 6;
            this.dnsSuffixLabel.Text = "DNS Suffix";
            this.dnsSuffixLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // winsServersLabel
            // 
            this.winsServersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.winsServersLabel.ForeColor = System.Drawing.Color.White;
            this.winsServersLabel.Location = new System.Drawing.Point(65, 245);
            this.winsServersLabel.Name = "winsServersLabel";
            this.winsServersLabel.Size = new System.Drawing.Size(122, 20);
            this.winsServersLabel.TabIndex = 8;
            this.winsServersLabel.Text = "WINS Servers";
            this.winsServersLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // preferredDNSLabel
            // 
            this.preferredDNSLabel.AutoSize = true;
            this.preferredDNSLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.preferredDNSLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.preferredDNSLabel.Location = new System.Drawing.Point(193, 170);
            this.preferredDNSLabel.Name = "preferredDNSLabel";
            this.preferredDNSLabel.Size = new System.Drawing.Size(0, 20);
            this.preferredDNSLabel.TabIndex = 9;
            // 
            // alternateDNSLabel
            // 
            this.alternateDNSLabel.AutoSize = true;
            this.alternateDNSLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.alternateDNSLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.alternateDNSLabel.Location = new System.Drawing.Point(193, 205);
            this.alternateDNSLabel.Name = "alternateDNSLabel";
            this.alternateDNSLabel.Size = new System.Drawing.Size(0, 20);
            this.alternateDNSLabel.TabIndex = 10;
            // 
            // primaryWINSLabel
            // 
            this.primaryWINSLabel.AutoSize = true;
            this.primaryWINSLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.primaryWINSLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.primaryWINSLabel.Location = new System.Drawing.Point(193, 245);
            this.primaryWINSLabel.Name = "primaryWINSLabel";
            this.primaryWINSLabel.Size = new System.Drawing.Size(0, 20);
            this.primaryWINSLabel.TabIndex = 11;
            // 
            // secodaryWINSLabel
            // 
            this.secodaryWINSLabel.AutoSize = true;
            this.secodaryWINSLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.secodaryWINSLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.secodaryWINSLabel.Location = new System.Drawing.Point(193, 280);
            this.secodaryWINSLabel.Name = "secodaryWINSLabel";
            this.secodaryWINSLabel.Size = new System.Drawing.Size(0, 20);
            this.secodaryWINSLabel.TabIndex = 12;
            // 
            // scrollButton
            // 
            this.scrollButton.BackColor = System.Drawing.Color.Transparent;
            this.scrollButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.scrollButton.Location = new System.Drawing.Point(474, 329);
            this.scrollButton.Name = "scrollButton";
            this.scrollButton.Size = new System.Drawing.Size(20, 30);
            this.scrollButton.TabIndex = 32;
            this.scrollButton.TabStop = false;
            this.scrollButton.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollButton_Paint);
            this.scrollButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseDown);
            this.scrollButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseMove);
            this.scrollButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseUp);
            // 
            // dnsSuffixDataGrid
            // 
            this.dnsSuffixDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(50)))), ((int)(((byte)(59)))));
            this.dnsSuffixDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dnsSuffixDataGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dnsSuffixDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dnsSuffixDataGrid.ColumnHeadersHeight = 27;
            this.dnsSuffixDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dnsSuffixDataGrid.ColumnHeadersVisible = false;
            this.dnsSuffixDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(50)))), ((int)(((byte)(59)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(50)))), ((int)(((byte)(59)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dnsSuffixDataGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.dnsSuffixDataGrid.EnableHeadersVisualStyles = false;
            this.dnsSuffixDataGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.dnsSuffixDataGrid.Location = new System.Drawing.Point(193, 317);
            this.dnsSuffixDataGrid.MultiSelect = false;
            this.dnsSuffixDataGrid.Name = "dnsSuffixDataGrid";
            this.dnsSuffixDataGrid.ReadOnly = true;
            this.dnsSuffixDataGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dnsSuffixDataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dnsSuffixDataGrid.RowHeadersVisible = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.dnsSuffixDataGrid.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dnsSuffixDataGrid.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.dnsSuffixDataGrid.RowTemplate.Height = 35;
            this.dnsSuffixDataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dnsSuffixDataGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dnsSuffixDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dnsSuffixDataGrid.Size = new System.Drawing.Size(320, 169);
            this.dnsSuffixDataGrid.TabIndex = 14;
            this.dnsSuffixDataGrid.TabStop = false;
            this.dnsSuffixDataGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dnsSuffixDataGrid_CellPainting);
            this.dnsSuffixDataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dnsSuffixDataGrid_KeyDown);
            this.dnsSuffixDataGrid.Resize += new System.EventHandler(this.dnsSuffixDataGrid_Resize);
            // 
            // Column2
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Transparent;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column2.HeaderText = "DESTINATION";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 320;
            // 
            // NEDNS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.scrollButton);
            this.Controls.Add(this.dnsSuffixDataGrid);
            this.Controls.Add(this.secodaryWINSLabel);
            this.Controls.Add(this.primaryWINSLabel);
            this.Controls.Add(this.alternateDNSLabel);
            this.Controls.Add(this.preferredDNSLabel);
            this.Controls.Add(this.winsServersLabel);
            this.Controls.Add(this.dnsSuffixLabel);
            this.Controls.Add(this.dnsServerLabel);
            this.Controls.Add(this.StatusTitleLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(888, 562);
            this.MinimumSize = new System.Drawing.Size(888, 562);
            this.Name = "NEDNS";
            this.Size = new System.Drawing.Size(888, 562);
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dnsSuffixDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
