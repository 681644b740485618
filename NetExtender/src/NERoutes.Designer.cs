namespace NetExtender
{
    partial class NERoutes
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.RoutesTitleLabel = new System.Windows.Forms.Label();
            this.routesDataGrid = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ipv4Label = new System.Windows.Forms.Label();
            this.ipv6Label = new System.Windows.Forms.Label();
            this.scrollButton = new System.Windows.Forms.PictureBox();
            this.tunnelAllLabel = new NEBasicControl.NEClientLabel();
            ((System.ComponentModel.ISupportInitialize)(this.routesDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).BeginInit();
            this.SuspendLayout();
            // 
            // RoutesTitleLabel
            // 
            this.RoutesTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold);
            this.RoutesTitleLabel.ForeColor = System.Drawing.Color.White;
            this.RoutesTitleLabel.Location = new System.Drawing.Point(85, 80);
            this.RoutesTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.RoutesTitleLabel.MaximumSize = new System.Drawing.Size(235, 44);
            this.RoutesTitleLabel.MinimumSize = new System.Drawing.Size(235, 44);
            this.RoutesTitleLabel.Name = "RoutesTitleLabel";
            this.RoutesTitleLabel.Size = new System.Drawing.Size(235, 44);
            this.RoutesTitleLabel.TabIndex = 3;
            this.RoutesTitleLabel.Text = "ROUTES";
            this.RoutesTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // routesDataGrid
            // 
            this.routesDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.routesDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.routesDataGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.routesDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.routesDataGrid.ColumnHeadersHeight = NERoutes.ROW_HEADER_HEIGHT;
            this.routesDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.routesDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.Column3});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.routesDataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.routesDataGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.routesDataGrid.Location = new System.Drawing.Point(85, 227);
            this.routesDataGrid.MultiSelect = false;
            this.routesDataGrid.Name = "routesDataGrid";
            this.routesDataGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.routesDataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.routesDataGrid.RowHeadersVisible = false;
            this.routesDataGrid.RowTemplate.Height = 36;
            this.routesDataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.routesDataGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.routesDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.routesDataGrid.Size = new System.Drawing.Size(322, 246);
            this.routesDataGrid.TabIndex = 13;
            this.routesDataGrid.TabStop = false;
            this.routesDataGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.routesDataGrid_CellPainting);
            this.routesDataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.routesDataGrid_KeyDown);
            this.routesDataGrid.Resize += new System.EventHandler(this.routesDataGrid_Resize);
            // 
            // Column2
            // 
            this.Column2.HeaderText = "DESTINATION";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 160;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "NETMASK";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 160;
            // 
            // ipv4Label
            // 
            this.ipv4Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.ipv4Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipv4Label.ForeColor = System.Drawing.Color.White;
            this.ipv4Label.Location = new System.Drawing.Point(85, 162);
            this.ipv4Label.Name = "ipv4Label";
            this.ipv4Label.Size = new System.Drawing.Size(120, 30);
            this.ipv4Label.TabIndex = 14;
            this.ipv4Label.Text = "IPV4 Routes";
            this.ipv4Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ipv4Label.Click += new System.EventHandler(this.ipv4Label_Click);
            this.ipv4Label.Paint += new System.Windows.Forms.PaintEventHandler(this.ipv4Label_Paint);
            // 
            // ipv6Label
            // 
            this.ipv6Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.ipv6Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ipv6Label.ForeColor = System.Drawing.Color.White;
            this.ipv6Label.Location = new System.Drawing.Point(205, 162);
            this.ipv6Label.Name = "ipv6Label";
            this.ipv6Label.Size = new System.Drawing.Size(120, 30);
            this.ipv6Label.TabIndex = 15;
            this.ipv6Label.Text = "IPV6 Routes";
            this.ipv6Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ipv6Label.Click += new System.EventHandler(this.ipv6Label_Click);
            this.ipv6Label.Paint += new System.Windows.Forms.PaintEventHandler(this.ipv6Label_Paint);
            // 
            // scrollButton
            // 
            this.scrollButton.BackColor = System.Drawing.Color.Red;
            this.scrollButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.scrollButton.Location = new System.Drawing.Point(389, 244);
            this.scrollButton.Name = "scrollButton";
            this.scrollButton.Size = new System.Drawing.Size(18, 30);
            this.scrollButton.TabIndex = 34;
            this.scrollButton.TabStop = false;
            this.scrollButton.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollButton_Paint);
            this.scrollButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseDown);
            this.scrollButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseMove);
            this.scrollButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseUp);
            // 
            // tunnelAllLabel
            // 
            this.tunnelAllLabel.ForeColor = System.Drawing.Color.White;
            this.tunnelAllLabel.labelType = NEBasicControl.NEClientLabel.LabelType.normal;
            this.tunnelAllLabel.Location = new System.Drawing.Point(85, 227);
            this.tunnelAllLabel.Name = "tunnelAllLabel";
            this.tunnelAllLabel.Size = new System.Drawing.Size(352, 27);
            this.tunnelAllLabel.TabIndex = 16;
            // 
            // NERoutes
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.scrollButton);
            this.Controls.Add(this.tunnelAllLabel);
            this.Controls.Add(this.ipv6Label);
            this.Controls.Add(this.ipv4Label);
            this.Controls.Add(this.routesDataGrid);
            this.Controls.Add(this.RoutesTitleLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(888, 562);
            this.MinimumSize = new System.Drawing.Size(888, 562);
            this.Name = "NERoutes";
            this.Size = new System.Drawing.Size(888, 562);
            ((System.ComponentModel.ISupportInitialize)(this.routesDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label RoutesTitleLabel;
        private System.Windows.Forms.DataGridView routesDataGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.Label ipv4Label;
        private System.Windows.Forms.Label ipv6Label;
        private NEBasicControl.NEClientLabel tunnelAllLabel;
        private System.Windows.Forms.PictureBox scrollButton;
    }
}
