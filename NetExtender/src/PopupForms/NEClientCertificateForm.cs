/*
 * Shows the client certificates offered for a VPN connection in a four-column grid (radio icon,
 * issued to, issued by, info icon) and sends the chosen one back through the message handler when
 * callBackEvent fires. SetClientCertificate fills the rows and sizes the grid, and that resize
 * computes the geometry of a custom scroll thumb painted inside a PictureBox beside the grid,
 * because the grid's own scroll bars are turned off. Mouse wheel, thumb drag, clicks beside the
 * thumb and navigation keys all move FirstDisplayedScrollingRowIndex and then resync the shared
 * thumb offset, m_scrollCurrentHeight, as row index times m_basicMoveY. Clicking a row's info
 * column looks the certificate up by hash in the My, Root and CertificateAuthority stores and
 * displays the first match.
 */
using NetExtender.PopupForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security;
using System.Management.Instrumentation;
using System.Management;
using System.Linq;
using System.Drawing.Drawing2D;

namespace NetExtender.PopupForms
{
    /// <summary>
    /// Popup that lets the user pick one certificate from a list and view any entry's details.
    /// </summary>
    public class NEClientCertificateForm : NEBasicPopupForm
    {
        /// <summary>
        /// Most data rows the grid shows at once; the grid grows to fit up to this many rows, and
        /// above this count the custom scroll thumb is shown.
        /// </summary>
        private const int MAX_ROW_NUM = 3;
        /// <summary>
        /// Pixel height reserved for the column header row; added to the grid height and subtracted
        /// from the thumb's travel range.
        /// </summary>
        private const int ROW_HEADER_HEIGHT = 20;

        /// <summary>
        /// Index shared by grid rows and m_certificate.certList; it starts at zero, matching the
        /// first row that SetClientCertificate draws with active icons.
        /// </summary>
        private int m_selectRow;

        /// <summary>
        /// True from a left press on the thumb until the left button is released; enables dragging
        /// in MouseMove and makes Paint draw the thumb white.
        /// </summary>
        private bool m_isScrollButtonClicked = false;
        /// <summary>
        /// Pixels the thumb moves per scrolled row; stays zero until clientCertDataGrid_Resize runs
        /// with more than MAX_ROW_NUM data rows.
        /// </summary>
        private int m_basicMoveY;
        /// <summary>
        /// Screen Y of the cursor when the thumb was grabbed; drag distance is measured from it.
        /// </summary>
        private int m_mouseY;
        /// <summary>
        /// Thumb position in form coordinates at grab time; the drag adds its offset to this Y.
        /// </summary>
        private Point m_scrollPosition;
        /// <summary>
        /// First displayed row at grab time; drags scroll relative to it, not to the current row.
        /// </summary>
        private int m_scrollFirstPlayRow;

        /// <summary>
        /// Length of the painted thumb in pixels, despite the name.
        /// </summary>
        private int m_scorllTotalHeight;
        /// <summary>
        /// Thumb offset in pixels from the top of the track; Paint draws the thumb at this Y inside
        /// scrollButton.
        /// </summary>
        private int m_scrollCurrentHeight;

        /// <summary>
        /// Certificate list shown in the grid; SetClientCertificate replaces this initial empty
        /// instance.
        /// </summary>
        private ParseVpnMessage.vpnClientCertificates m_certificate = new ParseVpnMessage.vpnClientCertificates();
        /// <summary>
        /// Handler used to build and send the certificate reply message.
        /// </summary>
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;

        /// <summary>
        /// The constructor styles the controls and hooks up events; rows are added later by
        /// SetClientCertificate.
        /// </summary>
        public NEClientCertificateForm()
        {
            InitializeComponent();

            this.InformationLabel.Font = NECommonUtil.m_nunitoRegular14;
            this.clientCertDataGrid.Font = NECommonUtil.m_nunitoRegular12;

            this.titleText = NetExtender.Properties.Localization.ClientCertificate;
            this.OKButtonText = NetExtender.Properties.Localization.OK;

            // Changing Size raises Resize, and NEClientCertificateForm_Resize collapses the grid
            // to header height until SetClientCertificate sets its real height.
            this.Size = new Size(460, 300);
            this.scrollButton.BackColor = NECommonUtil.s_controlGridHeaderColor;

            // Header visual styles must be off, or the header colors set below are ignored.
            this.clientCertDataGrid.EnableHeadersVisualStyles = false;
            this.clientCertDataGrid.ColumnHeadersDefaultCellStyle.Font = NECommonUtil.m_nunitoRegular14;
            this.clientCertDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(0x7e, 0x7e, 0x7e);
            this.clientCertDataGrid.ColumnHeadersDefaultCellStyle.SelectionBackColor = NECommonUtil.s_controlGridHeaderColor;

            // The wheel handler is not in the designer's event list, so it is attached here.
            this.clientCertDataGrid.MouseWheel += clientCertDataGrid_MouseWheel;
            
            // Subscribes the send logic to the inherited callBackEvent.
            callBackEvent += callback_ccBtnEvent;
            this.InformationLabel.Text = NetExtender.Properties.Localization.RequestClientCertificate;

        }


        /// <summary>
        /// Builds a client certificate message from the entry at m_selectRow and sends it with the
        /// argument 3000; the selection is changed only by clicks outside the info column.
        /// </summary>
        public virtual void callback_ccBtnEvent(object sender, EventArgs e)
        {
            m_vpnMsgHandler.GenerateClientCertificateMsg(m_certificate.certList[m_selectRow]).SendVpnMessage(3000);
        }

        /// <summary>
        /// Setter function for m_certificate object
        /// </summary>
        internal void SetClientCertificate(ParseVpnMessage.vpnClientCertificates certificate)
        {
            this.m_certificate = certificate;
            // Each certificate becomes a row; the entry equal to the first one gets the active
            // radio and info icons so the drawing matches m_selectRow's default of zero.
            foreach (var item in this.m_certificate.certList)
            {
                if (item == this.m_certificate.certList[0])
                {
                    this.clientCertDataGrid.Rows.Add(
                        Properties.Resources.radio_active,
                        item.certName,
                        item.issuerName,
                        NetExtender.Properties.Resources.info_active
                    );
                }
                else
                {
                    this.clientCertDataGrid.Rows.Add(
                        Properties.Resources.radio,
                        item.certName,
                        item.issuerName,
                        Properties.Resources.info
                    );
                }
            }
            // Grid height covers at most MAX_ROW_NUM rows of 30 pixels plus the header, e.g. five
            // certificates give 3 * 30 + 20 = 110 and one gives 50.
            int gridvisibleRow = Math.Min(m_certificate.certList.Count, MAX_ROW_NUM);
            // Setting Size raises the grid's Resize when the size changes, which lays out columns
            // and the scroll thumb for the new row count.
            this.clientCertDataGrid.Size = new Size(this.Width - 70, gridvisibleRow * 30 + ROW_HEADER_HEIGHT);
            return;
        }

        /// <summary>
        /// Scrolls one row per wheel notch and moves the thumb to the matching offset.
        /// </summary>
        private void clientCertDataGrid_MouseWheel(object sender, MouseEventArgs e)
        {

            // Positive Delta scrolls up unless already at the top; negative Delta scrolls down
            // while the top index is below RowCount - MAX_ROW_NUM - 1, the last top row that still
            // fills the view.
            if (e.Delta > 0 && this.clientCertDataGrid.FirstDisplayedScrollingRowIndex > 0)
            {
                this.clientCertDataGrid.FirstDisplayedScrollingRowIndex--;
            }
            else if (e.Delta < 0 && this.clientCertDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 < this.clientCertDataGrid.RowCount)
            {
                this.clientCertDataGrid.FirstDisplayedScrollingRowIndex++;
            }

            // The thumb offset is top row times m_basicMoveY, clamped between the track top and
            // the point where the thumb's end meets the grid bottom.
            Point newLoc = new Point(this.scrollButton.Location.X, this.clientCertDataGrid.Location.Y);
            newLoc.Y += this.clientCertDataGrid.FirstDisplayedScrollingRowIndex * this.m_basicMoveY;
            // Lower limit is grid Y plus height minus header minus thumb length; with five
            // certificates this is 110 - 20 - 54 = 36 past the top.
            if (newLoc.Y > this.clientCertDataGrid.Location.Y + this.clientCertDataGrid.Height - ROW_HEADER_HEIGHT - m_scorllTotalHeight)
            {
                newLoc.Y = this.clientCertDataGrid.Location.Y + this.clientCertDataGrid.Height - ROW_HEADER_HEIGHT - m_scorllTotalHeight;
            }

            if (newLoc.Y < this.clientCertDataGrid.Location.Y)
            {
                newLoc.Y = this.clientCertDataGrid.Location.Y;
            }

            // Only the offset is stored; the PictureBox itself stays put and Paint draws the thumb
            // at this offset.
            this.m_scrollCurrentHeight = newLoc.Y - this.clientCertDataGrid.Location.Y;
            this.scrollButton.Refresh();
        }

        /// <summary>
        /// Forces the highlight back to m_selectRow whenever selection changes, so only clicks
        /// handled in CellClick change which row appears selected.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            this.clientCertDataGrid.Rows[m_selectRow].Selected = true;
        }

        /// <summary>
        /// Removes every cell border, so the grid draws as borderless rows.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
        }

        /// <summary>
        /// Every cell, header or data, gets the header background, white text and the 14-point font
        /// on each format pass.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            e.CellStyle.BackColor = NECommonUtil.s_controlGridHeaderColor;
            e.CellStyle.ForeColor = Color.White;
            e.CellStyle.Font = NECommonUtil.m_nunitoRegular14;
        }

        /// <summary>
        /// Fixes the label and grid positions and shrinks the grid to just the header height;
        /// SetClientCertificate must run afterwards to give the grid room for rows.
        /// </summary>
        private void NEClientCertificateForm_Resize(object sender, EventArgs e)
        {
            this.InformationLabel.Location = new Point(35, 58);
            this.clientCertDataGrid.Location = new Point(35, 120);
            this.clientCertDataGrid.Size = new Size(this.Width - 70, ROW_HEADER_HEIGHT);

        }

        /// <summary>
        /// Runs on every close path, including the Cancel close in CellClick.
        /// </summary>
        private void NEClientCertificateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainForm.HideTransparentBox(false);
        }

        /// <summary>
        /// Clicks outside column 3 choose that row; clicks in column 3 (the info icon) open the
        /// certificate without changing the choice.
        /// </summary>
        private void clientCertDataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            if (e.ColumnIndex != 3)
            {
                this.m_selectRow = e.RowIndex;

                // Repaints every row's icons so only the chosen row shows the active radio and
                // info images.
                foreach (DataGridViewRow row in this.clientCertDataGrid.Rows)
                {
                    DataGridViewImageCell radioImageCell = row.Cells[0] as DataGridViewImageCell;
                    DataGridViewImageCell infoImageCell = row.Cells[3] as DataGridViewImageCell;

                    if (row.Index == this.m_selectRow)
                    {
                        radioImageCell.Value = Properties.Resources.radio_active;
                        infoImageCell.Value = Properties.Resources.info_active;
                    }
                    else
                    {
                        radioImageCell.Value = Properties.Resources.radio;
                        infoImageCell.Value = Properties.Resources.info;
                    }
                }
                // Selecting after m_selectRow is updated lets SelectionChanged keep this row
                // highlighted.
                this.clientCertDataGrid.Rows[m_selectRow].Selected = true;
            }
            else if(e.ColumnIndex == 3)
            {
                // Spaces are stripped from the stored hash before it is used for the store lookup.
                string certHash = (m_certificate.certList[e.RowIndex].hash).Replace(" ", "");

                X509Certificate2Collection certCollection = new X509Certificate2Collection();
                // Stores are tried in order My, Root, CertificateAuthority; the first store that
                // matches supplies certCollection[0], and a non-empty string from
                // DisplayCertificate is treated as a failure to show and log.
                if (NECommonUtil.SearchCertificateInStore(StoreName.My, certHash, ref certCollection))
                {
                    string result = NECommonUtil.DisplayCertificate(certCollection[0], this.Handle, NetExtenderUtil.GetNetLogonStatus());

                    if (!String.IsNullOrEmpty(result))
                    {
                        MainForm.ShowMessageForm(Properties.Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);

                        NETraceLogs.Write(
                            NETraceLogs.LogLevel.Error,
                            NETraceLogs.FormType.NELogs,
                            String.Format("Failed to open {0} file, error is {1}", certHash, result)
                            );
                    }
                }
                else if (NECommonUtil.SearchCertificateInStore(StoreName.Root, certHash, ref certCollection))
                {
                    string result = NECommonUtil.DisplayCertificate(certCollection[0], this.Handle, NetExtenderUtil.GetNetLogonStatus());

                    if (!String.IsNullOrEmpty(result))
                    {
                        MainForm.ShowMessageForm(Properties.Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);

                        NETraceLogs.Write(
                            NETraceLogs.LogLevel.Error,
                            NETraceLogs.FormType.NELogs,
                            String.Format("Failed to open {0} file, error is {1}", certHash, result)
                            );
                    }
                }
                else if (NECommonUtil.SearchCertificateInStore(StoreName.CertificateAuthority, certHash, ref certCollection))
                {
                    string result = NECommonUtil.DisplayCertificate(certCollection[0], this.Handle, NetExtenderUtil.GetNetLogonStatus());

                    if (!String.IsNullOrEmpty(result))
                    {
                        MainForm.ShowMessageForm(Properties.Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);

                        NETraceLogs.Write(
                            NETraceLogs.LogLevel.Error,
                            NETraceLogs.FormType.NELogs,
                            String.Format("Failed to open {0} file, error is {1}", certHash, result)
                            );
                    }
                } 
                else
                {
                    //error
                    //could not find certificate in any cert store on user's machine.

                    NEErrorForm errForm = new NEErrorForm();
                    // Reached only when no store holds the hash; the error dialog is modal over
                    // this form.
                    errForm.SetErrMessage(Properties.Localization.CannotFindCertificate);
                    errForm.StartPosition = FormStartPosition.CenterParent;
                    errForm.ShowDialog(this);

                    // Closing with Cancel ends the selection without sending any certificate.
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
            }
            return;
        }



        /// <summary>
        /// Sizes columns and, when needed, sets up the custom scroll thumb; it runs whenever the
        /// grid's size changes.
        /// </summary>
        private void clientCertDataGrid_Resize(object sender, EventArgs e)
        {
            //if there's more rows than maximum row size -> show scroll button.
            if (this.clientCertDataGrid.Rows.Count - 1 > MAX_ROW_NUM)
            {



                // Comparing Rows.Count - 1 excludes the trailing new-row placeholder the grid
                // keeps by default, so the thumb appears for four or more certificates. The view
                // restarts at the top.
                this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = 0;

                // Icon columns stay 30 pixels; the two text columns split what remains after the
                // icons and the thumb strip.
                this.clientCertDataGrid.Columns[0].Width = 30;
                this.clientCertDataGrid.Columns[1].Width = (this.clientCertDataGrid.Width - 60 - this.scrollButton.Width) / 2;
                this.clientCertDataGrid.Columns[2].Width = (this.clientCertDataGrid.Width - 60 - this.scrollButton.Width) / 2;
                this.clientCertDataGrid.Columns[3].Width = 30;


                // The track is as tall as MAX_ROW_NUM 30-pixel rows, 90 pixels.
                int scrollTotalHegith = (30 * MAX_ROW_NUM);


                // Integer division; for example five data rows give 90 / 5 = 18 pixels per row.
                m_basicMoveY = scrollTotalHegith / (clientCertDataGrid.Rows.Count - 1);
                int scrollButtonHeight = scrollTotalHegith * MAX_ROW_NUM / (clientCertDataGrid.Rows.Count - 1);
                // This simplifies to track minus m_basicMoveY times the hidden rows, so the thumb
                // fills what its travel leaves: five rows give 90 - 18 * 2 = 54, seven rows give
                // 90 - 12 * 4 = 42.
                scrollButtonHeight = scrollButtonHeight + scrollTotalHegith - scrollButtonHeight - m_basicMoveY * (clientCertDataGrid.Rows.Count - 1 - MAX_ROW_NUM);
                // Keeps at least a 5-pixel thumb when many rows shrink it.
                if (scrollButtonHeight < 5)
                {
                    scrollButtonHeight = 5;
                }

                // The PictureBox spans the full track; the thumb is drawn inside it by Paint.
                this.scrollButton.Size = new Size(scrollButton.Width, scrollTotalHegith);
                // Placed at the grid's right edge just below the header, over the space left free
                // by the narrower text columns.
                this.scrollButton.Location = new Point(clientCertDataGrid.Location.X + this.clientCertDataGrid.Width - scrollButton.Width, clientCertDataGrid.Location.Y + ROW_HEADER_HEIGHT);

                // m_scorllTotalHeight holds the thumb length computed above, not the track length.
                this.m_scorllTotalHeight = scrollButtonHeight;
                this.m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;

                this.scrollButton.Show();
            }
            else
            {
                // Without scrolling the text columns also take the thumb strip's width.
                this.clientCertDataGrid.Columns[0].Width = 30;
                this.clientCertDataGrid.Columns[1].Width = (this.clientCertDataGrid.Width - 60) / 2;
                this.clientCertDataGrid.Columns[2].Width = (this.clientCertDataGrid.Width - 60) / 2;
                this.clientCertDataGrid.Columns[3].Width = 30;

                this.scrollButton.Hide();
            }

        }
        /// <summary>
        /// Starts a drag only for a left press within 5 pixels of the painted thumb, in PictureBox
        /// coordinates.
        /// </summary>
        private void scrollButton_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (e.Button == MouseButtons.Left)
            {
                if (e.Location.Y >= m_scrollCurrentHeight - 5)
                {
                    if (e.Location.Y <= m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                    {
                        // Captures cursor, thumb position and first row together, so MouseMove can
                        // work from the grab point.
                        m_mouseY = Cursor.Position.Y;
                        m_scrollPosition = new Point(this.scrollButton.Location.X, clientCertDataGrid.Location.Y + m_scrollCurrentHeight);
                        m_scrollFirstPlayRow = clientCertDataGrid.FirstDisplayedScrollingRowIndex;

                        m_isScrollButtonClicked = true;

                        this.scrollButton.Refresh();
                        // Focus goes to the PictureBox after a grab.
                        pb.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Takes focus on every move; while dragging, moves the thumb with the cursor and scrolls
        /// by whole rows.
        /// </summary>
        private void scrollButton_MouseMove(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Focus();
            if (m_isScrollButtonClicked)
            {
                // Uses screen coordinates, so the delta stays right even when the cursor leaves
                // the PictureBox.
                int dragDeltaY = Cursor.Position.Y - m_mouseY;

                Point newLoc = new Point(this.scrollButton.Location.X, m_scrollPosition.Y + dragDeltaY);

                // Same clamp as the wheel handler, keeping the thumb inside the track.
                if (newLoc.Y > this.clientCertDataGrid.Location.Y + this.clientCertDataGrid.Height - ROW_HEADER_HEIGHT - m_scorllTotalHeight)
                {
                    newLoc.Y = this.clientCertDataGrid.Location.Y + this.clientCertDataGrid.Height - ROW_HEADER_HEIGHT - m_scorllTotalHeight;
                }

                if (newLoc.Y < this.clientCertDataGrid.Location.Y)
                {
                    newLoc.Y = this.clientCertDataGrid.Location.Y;
                }

                this.m_scrollCurrentHeight = newLoc.Y - this.clientCertDataGrid.Location.Y;

                this.scrollButton.Refresh();


                // Rows to move are the drag distance divided by m_basicMoveY, truncated; with 18
                // pixels per row a 40-pixel drag moves 2 rows.
                if (dragDeltaY > 0)
                {
                    int moveRow = dragDeltaY / m_basicMoveY;
                    // Stops at RowCount - MAX_ROW_NUM - 1, the last top row that still fills the
                    // view.
                    if (m_scrollFirstPlayRow + moveRow + MAX_ROW_NUM + 1 >= this.clientCertDataGrid.RowCount)
                    {
                        this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = this.clientCertDataGrid.RowCount - MAX_ROW_NUM - 1; 
                    }
                    else
                        this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = this.m_scrollFirstPlayRow + moveRow;
                }
                else if (dragDeltaY < 0)
                {
                    // Upward drags mirror the downward case and stop at row 0.
                    int moveRow = Math.Abs(dragDeltaY) / m_basicMoveY;
                    if (m_scrollFirstPlayRow - moveRow < 0)
                    {
                        this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = 0;
                    }
                    else
                        this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = this.m_scrollFirstPlayRow - moveRow;
                }
            }
        }

        /// <summary>
        /// Ends a drag and either snaps the thumb to the row or, for a release away from the thumb,
        /// pages by two rows.
        /// </summary>
        private void scrollButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_isScrollButtonClicked = false;
                // Snaps the thumb to the row grid, dropping the free pixel offset left by
                // dragging.
                m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;
                this.scrollButton.Refresh();

                // The same 5-pixel margin as MouseDown decides whether the release point is
                // outside the thumb.
                if (e.Location.Y < m_scrollCurrentHeight - 5 || e.Location.Y > m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                {
                    // Above the thumb: back two rows, or to row 0 when fewer than two remain.
                    if (e.Location.Y <= m_scrollCurrentHeight - 5)
                    {
                        if (this.clientCertDataGrid.FirstDisplayedScrollingRowIndex > 1)
                        {
                            this.clientCertDataGrid.FirstDisplayedScrollingRowIndex -= 2;
                        }
                        else
                        {
                            this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = 0;
                        }
                    }
                    else
                    {
                        // Below the thumb: forward two rows while that stays in range, otherwise
                        // to the last full-view top row; with seven certificates RowCount is 8 and
                        // that row is 4.
                        if (this.clientCertDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 < this.clientCertDataGrid.RowCount - 1)
                        {
                            this.clientCertDataGrid.FirstDisplayedScrollingRowIndex += 2;
                        }
                        else
                        {
                            this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = this.clientCertDataGrid.RowCount - MAX_ROW_NUM - 1;
                        }
                    }
                    // Resyncs the thumb after the two-row jump.
                    m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;
                    this.scrollButton.Refresh();
                }
            }
        }
        /// <summary>
        /// Draws the thumb as a 4-pixel-wide rounded bar centred in the PictureBox, at
        /// m_scrollCurrentHeight and m_scorllTotalHeight long.
        /// </summary>
        private void scrollButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            Brush brush = null;
            // White marks an active drag; otherwise the shared scroll button color is used.
            if (m_isScrollButtonClicked)
            {
                brush = new SolidBrush(Color.White);
            }
            else
            {
                brush = new SolidBrush(NECommonUtil.s_controlScollButtonColor);
            }

            using (GraphicsPath graphPath = NECommonUtil.GetRoundedRectangle(
                new Rectangle((this.scrollButton.Width - 4) / 2, m_scrollCurrentHeight, 4, m_scorllTotalHeight),
                2, true, true, true, true))
            {
                e.Graphics.FillPath(brush, graphPath);
            }
        }

        /// <summary>
        /// Replaces the grid's own key handling with scrolling; each handled key sets Handled so
        /// the grid does not also move the current cell.
        /// </summary>
        private void clientCertDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Down and Return scroll one row unless the last full-view top row is already shown.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                // Top plus MAX_ROW_NUM plus 1 reaching RowCount means the last data row is already
                // visible.
                if (this.clientCertDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 >= this.clientCertDataGrid.RowCount)
                {
                    e.Handled = true;
                }
                else
                {
                    this.clientCertDataGrid.FirstDisplayedScrollingRowIndex += 1;
                    e.Handled = true;
                }
                // Every branch resyncs the thumb offset from the new top row.
                m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;
                this.clientCertDataGrid.Refresh();
                this.scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.Next)
            {
                // Page Down moves one row; at the end it snaps to the last full-view top row, but
                // only when there are more than MAX_ROW_NUM data rows.
                if (this.clientCertDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 >= this.clientCertDataGrid.RowCount)
                {
                    if (this.clientCertDataGrid.RowCount - MAX_ROW_NUM - 1 > 0)
                    {
                        this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = this.clientCertDataGrid.RowCount - MAX_ROW_NUM - 1;
                    }
                    e.Handled = true;
                }
                else
                {
                    this.clientCertDataGrid.FirstDisplayedScrollingRowIndex += 1;
                    e.Handled = true;
                }
                m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;
                this.scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Prior)
            {
                // Up and Page Up both move a single row and stop at row 0.
                if (this.clientCertDataGrid.FirstDisplayedScrollingRowIndex == 0)
                {
                    e.Handled = true;
                }
                else
                {
                    this.clientCertDataGrid.FirstDisplayedScrollingRowIndex -= 1;
                    e.Handled = true;
                }
                m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;
                this.scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.Home)
            {
                // Home always returns to the first row.
                this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = 0;
                e.Handled = true;
                m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;
                this.scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.End)
            {
                // End goes to the last full-view top row only when rows are hidden; otherwise it
                // leaves the view alone.
                if (this.clientCertDataGrid.RowCount - MAX_ROW_NUM - 1 > 0)
                {
                    this.clientCertDataGrid.FirstDisplayedScrollingRowIndex = this.clientCertDataGrid.RowCount - MAX_ROW_NUM - 1;
                }
                e.Handled = true;
                m_scrollCurrentHeight = clientCertDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY;
                this.scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Insert)
            {
                // Delete and Insert are swallowed so they have no effect on the grid.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only for explicit disposal, then lets the base form
            // clean up.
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NEClientCertificateForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.clientCertDataGrid = new System.Windows.Forms.DataGridView();
            this.InformationLabel = new System.Windows.Forms.Label();
            this.scrollButton = new System.Windows.Forms.PictureBox();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.clientCertDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).BeginInit();
            this.SuspendLayout();
            // 
            // clientCertDataGrid
            // 
            this.clientCertDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.clientCertDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clientCertDataGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.clientCertDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.clientCertDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.clientCertDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(56)))), ((int)(((byte)(44)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.clientCertDataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.clientCertDataGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.clientCertDataGrid.Location = new System.Drawing.Point(61, 110);
            this.clientCertDataGrid.MultiSelect = false;
            this.clientCertDataGrid.Name = "clientCertDataGrid";
            this.clientCertDataGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.clientCertDataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.clientCertDataGrid.RowHeadersVisible = false;
            this.clientCertDataGrid.RowTemplate.Height = 30;
            this.clientCertDataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clientCertDataGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.clientCertDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.clientCertDataGrid.Size = new System.Drawing.Size(324, 150);
            this.clientCertDataGrid.TabIndex = 1;
            this.clientCertDataGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.clientCertDataGrid_CellClick);
            this.clientCertDataGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.clientCertDataGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.clientCertDataGrid.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.clientCertDataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clientCertDataGrid_KeyDown);
            this.clientCertDataGrid.Resize += new System.EventHandler(this.clientCertDataGrid_Resize);
            // 
            // InformationLabel
            // 
            this.InformationLabel.BackColor = System.Drawing.Color.Transparent;
            this.InformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.InformationLabel.ForeColor = System.Drawing.Color.White;
            this.InformationLabel.Location = new System.Drawing.Point(29, 45);
            this.InformationLabel.Name = "InformationLabel";
            this.InformationLabel.Size = new System.Drawing.Size(430, 51);
            this.InformationLabel.TabIndex = 13;
            this.InformationLabel.Text = "The server request a client certificate, please select one to use when connecting" +
    ":";
            // 
            // scrollButton
            // 
            this.scrollButton.BackColor = System.Drawing.Color.Red;
            this.scrollButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.scrollButton.Location = new System.Drawing.Point(355, 136);
            this.scrollButton.Name = "scrollButton";
            this.scrollButton.Size = new System.Drawing.Size(18, 30);
            this.scrollButton.TabIndex = 33;
            this.scrollButton.TabStop = false;
            this.scrollButton.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollButton_Paint);
            this.scrollButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseDown);
            this.scrollButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseMove);
            this.scrollButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollButton_MouseUp);
            // 
            // Column1
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle2.NullValue")));
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "";
            this.Column1.Image = global::NetExtender.Properties.Resources.Fail;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Width = 30;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "ISSUED TO";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "ISSUED BY";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 120;
            // 
            // Column4
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle3.NullValue")));
            this.Column4.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column4.HeaderText = "";
            this.Column4.Image = global::NetExtender.Properties.Resources.Fail;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.Width = 30;
            // 
            // NEClientCertificateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.scrollButton);
            this.Controls.Add(this.InformationLabel);
            this.Controls.Add(this.clientCertDataGrid);
            this.Name = "NEClientCertificateForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NEClientCertificateForm_FormClosing);
            this.Resize += new System.EventHandler(this.NEClientCertificateForm_Resize);
            this.Controls.SetChildIndex(this.clientCertDataGrid, 0);
            this.Controls.SetChildIndex(this.InformationLabel, 0);
            this.Controls.SetChildIndex(this.scrollButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.clientCertDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButton)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Designer container for components; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Grid of certificates; its scroll bars are off and scrolling runs through scrollButton.
        /// </summary>
        private System.Windows.Forms.DataGridView clientCertDataGrid;
        private System.Windows.Forms.Label InformationLabel;
        /// <summary>
        /// Track for the custom scroll thumb; its painted content, not its position, shows the
        /// scroll state.
        /// </summary>
        private System.Windows.Forms.PictureBox scrollButton;
        /// <summary>
        /// Radio icon column; Column4 holds the info icon that CellClick treats as column 3.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewImageColumn Column4;
        #endregion
    }
}
