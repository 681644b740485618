namespace NetExtender
{
    partial class NEAbout
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NEAbout));
            this.aboutLabel = new System.Windows.Forms.Label();
            this.aboutContentLabel = new System.Windows.Forms.Label();
            this.appVersionText = new System.Windows.Forms.Label();
            this.copyRightText = new System.Windows.Forms.Label();
            this.appVersion = new System.Windows.Forms.Label();
            this.serviceVersion = new System.Windows.Forms.Label();
            this.serviceVersionPic = new System.Windows.Forms.PictureBox();
            this.appVersionPic = new System.Windows.Forms.PictureBox();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.scrollButtonEx = new System.Windows.Forms.PictureBox();
            this.copyRightLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.serviceVersionPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.appVersionPic)).BeginInit();
            this.scrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButtonEx)).BeginInit();
            this.SuspendLayout();
            // 
            // aboutLabel
            // 
            this.aboutLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aboutLabel.ForeColor = System.Drawing.Color.White;
            this.aboutLabel.Location = new System.Drawing.Point(85, 80);
            this.aboutLabel.Name = "aboutLabel";
            this.aboutLabel.Size = new System.Drawing.Size(246, 44);
            this.aboutLabel.TabIndex = 0;
            this.aboutLabel.Text = "ABOUT";
            this.aboutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // aboutContentLabel
            // 
            this.aboutContentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aboutContentLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(199)))));
            this.aboutContentLabel.Location = new System.Drawing.Point(89, 143);
            this.aboutContentLabel.Name = "aboutContentLabel";
            this.aboutContentLabel.Size = new System.Drawing.Size(361, 44);
            this.aboutContentLabel.TabIndex = 1;
            this.aboutContentLabel.Text = "Securing and mobilizing your organization for the new business normal.";
            this.aboutContentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // appVersionText
            // 
            this.appVersionText.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.5F, System.Drawing.FontStyle.Bold);
            this.appVersionText.ForeColor = System.Drawing.Color.White;
            this.appVersionText.Location = new System.Drawing.Point(173, 357);
            this.appVersionText.Name = "appVersionText";
            this.appVersionText.Size = new System.Drawing.Size(200, 25);
            this.appVersionText.TabIndex = 4;
            this.appVersionText.Text = "App Version";
            this.appVersionText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // copyRightText
            // 
            this.copyRightText.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.5F, System.Drawing.FontStyle.Bold);
            this.copyRightText.ForeColor = System.Drawing.Color.White;
            this.copyRightText.Location = new System.Drawing.Point(173, 459);
            this.copyRightText.Name = "copyRightText";
            this.copyRightText.Size = new System.Drawing.Size(346, 25);
            this.copyRightText.TabIndex = 5;
            this.copyRightText.Text = "Service Version";
            // 
            // appVersion
            // 
            this.appVersion.AutoSize = true;
            this.appVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
            this.appVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(184)))), ((int)(((byte)(184)))));
            this.appVersion.Location = new System.Drawing.Point(175, 393);
            this.appVersion.Name = "appVersion";
            this.appVersion.Size = new System.Drawing.Size(40, 17);
            this.appVersion.TabIndex = 6;
            this.appVersion.Text = "1.0.0";
            this.appVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // serviceVersion
            // 
            this.serviceVersion.AutoSize = true;
            this.serviceVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
            this.serviceVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(184)))), ((int)(((byte)(184)))));
            this.serviceVersion.Location = new System.Drawing.Point(175, 492);
            this.serviceVersion.Name = "serviceVersion";
            this.serviceVersion.Size = new System.Drawing.Size(132, 17);
            this.serviceVersion.TabIndex = 7;
            this.serviceVersion.Text = "All Rights Reserved";
            this.serviceVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // serviceVersionPic
            // 
            this.serviceVersionPic.BackgroundImage = NetExtender.Properties.Resources.service;
            this.serviceVersionPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.serviceVersionPic.Location = new System.Drawing.Point(85, 451);
            this.serviceVersionPic.Name = "serviceVersionPic";
            this.serviceVersionPic.Size = new System.Drawing.Size(64, 64);
            this.serviceVersionPic.TabIndex = 3;
            this.serviceVersionPic.TabStop = false;
            //
            // appVersionPic
            // 
            this.appVersionPic.BackgroundImage = NetExtender.Properties.Resources.app;
            this.appVersionPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.appVersionPic.Location = new System.Drawing.Point(85, 352);
            this.appVersionPic.Name = "appVersionPic";
            this.appVersionPic.Size = new System.Drawing.Size(64, 64);
            this.appVersionPic.TabIndex = 2;
            this.appVersionPic.TabStop = false;
            //
            // scrollPanel
            // 
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.Controls.Add(this.scrollButtonEx);
            this.scrollPanel.Controls.Add(this.copyRightLabel);
            this.scrollPanel.Location = new System.Drawing.Point(89, 200);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(462, 126);
            this.scrollPanel.TabIndex = 9;
            //
            // scrollButtonEx
            //
            this.scrollButtonEx.BackColor = System.Drawing.Color.Transparent;
            this.scrollButtonEx.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.scrollButtonEx.Location = new System.Drawing.Point(410, 0);
            this.scrollButtonEx.Name = "scrollButtonEx";
            this.scrollButtonEx.Size = new System.Drawing.Size(20, 126);
            this.scrollButtonEx.TabIndex = 35;
            this.scrollButtonEx.TabStop = false;
            this.scrollButtonEx.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollButtonEx_Paint);
            this.scrollButtonEx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseDown);
            this.scrollButtonEx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseMove);
            this.scrollButtonEx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseUp);
            //
            // copyRightLabel
            // 
            this.copyRightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.copyRightLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(199)))));
            this.copyRightLabel.Location = new System.Drawing.Point(0, 0);
            this.copyRightLabel.Name = "copyRightLabel";
            this.copyRightLabel.Size = new System.Drawing.Size(404, 576);
            this.copyRightLabel.TabIndex = 0;
            this.copyRightLabel.Text = resources.GetString("copyRightLabel.Text");
            this.copyRightLabel.MouseEnter += new System.EventHandler(this.copyRightLabel_MouseEnter);
            //
            // NEAbout
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.scrollPanel);
            this.Controls.Add(this.serviceVersion);
            this.Controls.Add(this.appVersion);
            this.Controls.Add(this.copyRightText);
            this.Controls.Add(this.appVersionText);
            this.Controls.Add(this.serviceVersionPic);
            this.Controls.Add(this.appVersionPic);
            this.Controls.Add(this.aboutContentLabel);
            this.Controls.Add(this.aboutLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(888, 562);
            this.MinimumSize = new System.Drawing.Size(888, 562);
            this.Name = "NEAbout";
            this.Size = new System.Drawing.Size(888, 562);
            this.VisibleChanged += new System.EventHandler(this.NEAbout_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.serviceVersionPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.appVersionPic)).EndInit();
            this.scrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scrollButtonEx)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label copyRightLabel;
        private System.Windows.Forms.Label aboutLabel;
        private System.Windows.Forms.Label aboutContentLabel;
        private System.Windows.Forms.PictureBox appVersionPic;
        private System.Windows.Forms.PictureBox serviceVersionPic;
        private System.Windows.Forms.Label appVersionText;
        private System.Windows.Forms.Label copyRightText;
        private System.Windows.Forms.Label appVersion;
        private System.Windows.Forms.Label serviceVersion;
        private System.Windows.Forms.Panel scrollPanel;
        private System.Windows.Forms.PictureBox scrollButtonEx;
        private string m_copyRight = "PRITAVIO, the PRITAVIO Logo and "+
       "PRITAVIO MOBILE CONNECT are trademarks or registered "+
       "trademarks of PritaVio Inc.All other trademarks are property of their respective owners.\n\n" +
       "THE SOFTWARE IS PROVIDED \"AS IS\", WITHOUT WARRANTY OF ANY KIND, EXPRESS OR IMPLIED, "+
       "INCLUDING BUT NOT LIMITED TO THE WARRANTIES OR MERCHANTABILITY, " +
       "FITNESS FOR A PARTICULAR PURPOSE AND NON-INFRINGEMENT OF THIRD PARTY RIGHTS. "+
       "IN NO EVENT SHALL THE AUTHORS OR COPYRIGHT HOLDERS BE LIABLE FOR ANY CLAIM, " +
       "DAMAGES OR OTHER LIABILITY, WHETHER IN AN ACTION OF CONTRACT, TORT, OR OTHERWISE, " +
       "ARISING FROM, OUT OF OR IN CONNECTION WITH THE SOFTWARE OR THE USE OR OTHER "+
       "DEALINGS IN THE SOFTWARE.\n\n" +
       "Except as contained in this notice, the name of a copyright holder shall not "+
       "be used in advertising or otherwise to promote the sale, use, or other dealings in "+
       "this Software without prior written authorization of the copyright holder.\n\n"+
       "This product includes software developed by the OpenSSL Project for use in the "+
       "OpenSSL Toolkit(http://www.openssl.org/).\n\n"+
       "This product includes cryptographic software written by Sam Porter (sam @porter.example).\n\n"+
       "This product incorporates the libcurl HTTP library: Copyright © 1996-2011, Lee Carver, <lee @carver.example>.\n\n"+
       "This product incorporates the zlib compression library: Copyright © 1995-2004 Jo Baxter and Kim Fowler.\n\n"+
       "This product incorporates LZ4: Copyright 2011-2013, Ray Dunmore.\n\n" +
       "This product incorporates PromiseKit: Copyright 2016, Pat Hollis; pat @hollis.example. ";

    }
}
