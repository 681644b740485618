/*
 * Shows the DNS servers, WINS servers and DNS suffix and search list of the current VPN
 * connection, and draws its own scroll thumb for the suffix grid. The constructor registers a
 * callback with the shared message handler. Each connection-info response it parses is stored in
 * m_currentInfo, and UpdateConnectionInfo is then queued onto the UI thread with BeginInvoke to
 * refill the labels and grid rows. The grid is sized to at most six rows. The resize handler
 * computes the thumb length and the thumb travel per row. The wheel, key, drag and track-click
 * handlers use these to keep FirstDisplayedScrollingRowIndex and m_scrollCurrentHeight in step,
 * and the paint handler draws the thumb from those fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NetExtender
{
    public partial class NEDNS : UserControl
    {
        /// <summary>
        /// Static, so a single parser instance serves every NEDNS control.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();

        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        /// <summary>
        /// Latest parsed connection info. The message callback writes it, and UpdateConnectionInfo
        /// reads it on the UI thread.
        /// </summary>
        private ParseVpnMessage.vpnQueryConnInfoResult m_currentInfo = new ParseVpnMessage.vpnQueryConnInfoResult();

        /// <summary>
        /// Number of suffix rows shown at once. The grid height is this count times the 35-pixel
        /// row template height.
        /// </summary>
        private const int MAX_ROW_NUM = 6;

        // For ScrollBar
        private bool m_isScrollButtonClicked;
        /// <summary>
        /// Pixels of thumb travel per grid row, set by the resize handler; dividing a drag distance
        /// by it gives the number of rows to scroll.
        /// </summary>
        private double m_basicMoveY;
        /// <summary>
        /// Screen Y of the cursor when a drag starts; later moves are measured from it.
        /// </summary>
        private int m_mouseY;
        /// <summary>
        /// Thumb top in this control's coordinates when the drag started.
        /// </summary>
        private Point m_scrollPosition;
        /// <summary>
        /// Grid's first displayed row when the drag started, the base that drag offsets are added
        /// to.
        /// </summary>
        private int m_scrollFirstPlayRow;
        /// <summary>
        /// Thumb length in pixels.
        /// </summary>
        private int m_scorllTotalHeight;
        /// <summary>
        /// Thumb top as an offset from the grid's top edge, which is also the scroll PictureBox's
        /// top once it is shown.
        /// </summary>
        private int m_scrollCurrentHeight;
        /// <summary>
        /// Track length in pixels, which is also the height given to the scroll PictureBox.
        /// </summary>
        private int m_maxheight;

        public NEDNS()
        {
            // The designer fonts are replaced right after InitializeComponent, so the NECommonUtil
            // fonts are the ones shown.
            InitializeComponent();
            StatusTitleLabel.Font = NECommonUtil.m_nunitoBold32;

            dnsServerLabel.Font = NECommonUtil.m_nunitoBold14;
            winsServersLabel.Font = NECommonUtil.m_nunitoBold14;
            dnsSuffixLabel.Font = NECommonUtil.m_nunitoBold14;
            preferredDNSLabel.Font = NECommonUtil.m_nunitoRegular14;
            alternateDNSLabel.Font = NECommonUtil.m_nunitoRegular14;
            primaryWINSLabel.Font = NECommonUtil.m_nunitoRegular14;
            secodaryWINSLabel.Font = NECommonUtil.m_nunitoRegular14;
            dnsSuffixDataGrid.Font = NECommonUtil.m_nunitoRegular14;
            // The thumb stays hidden until the resize handler finds more rows than fit.
            scrollButton.Hide();
            InitMessageCallBack();
            // The wheel handler is wired here because the designer only hooks paint, key and
            // resize events on the grid.
            dnsSuffixDataGrid.MouseWheel += new MouseEventHandler(this.dnsSuffixDataGrid_MouseWheel);

            StatusTitleLabel.Text = Properties.Localization.DNS;
            dnsServerLabel.Text = Properties.Localization.DnsServers;
            winsServersLabel.Text = Properties.Localization.WinsServers;
            dnsSuffixLabel.Text = Properties.Localization.DnsSuffix;
        }

        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_conn_info_response_type, QueryConnectionInfoCallBack);
        }

        /// <summary>
        /// Runs when a connection-info response arrives. Data that parses to null is ignored,
        /// leaving the display unchanged. Otherwise the result is stored and the UI refresh is
        /// queued with BeginInvoke, which returns without waiting. The method returns 1 on both
        /// paths.
        /// </summary>
        private int QueryConnectionInfoCallBack(MessageCallBackData.MessageData cbData)
        {
            ParseVpnMessage.vpnQueryConnInfoResult queryConnInfo = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnQueryConnInfoResult>(cbData);

            if (queryConnInfo != null)
            {
                SetCurrentInfo(queryConnInfo);
                BeginInvoke(new MethodInvoker(UpdateConnectionInfo));
            }

            return 1;
        }

        private void SetCurrentInfo(ParseVpnMessage.vpnQueryConnInfoResult info)
        {
            this.m_currentInfo = info;
        }

        /// <summary>
        /// Rebuilds the whole display from m_currentInfo, so it must run on the UI thread; the
        /// callback ensures this through BeginInvoke.
        /// </summary>
        private void UpdateConnectionInfo()
        {
            this.dnsSuffixDataGrid.Rows.Clear();

            this.preferredDNSLabel.Text = "";
            this.alternateDNSLabel.Text = "";
            this.primaryWINSLabel.Text = "";
            this.secodaryWINSLabel.Text = "";

            if (string.IsNullOrEmpty(m_currentInfo.dns))
            {
                this.preferredDNSLabel.Text = Properties.Localization.NotConfigured;
                this.alternateDNSLabel.Text = "";
            }
            else
            {
                string[] dnsServers = m_currentInfo.dns.Split(',');

                switch (dnsServers.Length)
                {
                    case 1:
                        if (string.IsNullOrEmpty(dnsServers[0]))
                        {
                            this.preferredDNSLabel.Text = Properties.Localization.NotConfigured;
                            this.alternateDNSLabel.Text = "";
                        }
                        else
                        {
                            this.preferredDNSLabel.Text = dnsServers[0];
                        }
                        break;
                    case 2:
                        this.preferredDNSLabel.Text = dnsServers[0];
                        this.alternateDNSLabel.Text = dnsServers[1];
                        break;
                    default:
                        this.preferredDNSLabel.Text = Properties.Localization.NotConfigured;
                        this.alternateDNSLabel.Text = "";
                        break;
                }
            }

            if (string.IsNullOrEmpty(this.m_currentInfo.winsServer))
            {
                this.primaryWINSLabel.Text = Properties.Localization.NotConfigured;
                this.secodaryWINSLabel.Text = "";
            }
            else
            {
                // The alternate WINS server is shown only when a primary is present; otherwise it
                // is blanked above.
                this.primaryWINSLabel.Text = this.m_currentInfo.winsServer;
                this.secodaryWINSLabel.Text = this.m_currentInfo.altWINSServer;
            }

            if (!string.IsNullOrEmpty(m_currentInfo.dnsSuffix))
            {
                // Every comma-separated piece becomes its own row, including empty pieces from
                // input such as "a,,b".
                string[] dnsSuffixs = m_currentInfo.dnsSuffix.Split(',');

                if (dnsSuffixs.Length > 0 && ((dnsSuffixs.Length > 1) || (dnsSuffixs.Length == 1 && !string.IsNullOrEmpty(dnsSuffixs[0]))))
                {
                    foreach (string dnsSuffix in dnsSuffixs)
                    {
                        this.dnsSuffixDataGrid.Rows.Add(dnsSuffix);
                    }
                }
            }

            if (!string.IsNullOrEmpty(m_currentInfo.searchList))
            {
                // Search-list entries are appended after the suffix rows in the same single-column
                // grid.
                string[] searchLists = m_currentInfo.searchList.Split(',');

                if (searchLists.Length > 0 && ((searchLists.Length > 1) || (searchLists.Length == 1 && !string.IsNullOrEmpty(searchLists[0]))))
                {
                    foreach (string searchList in searchLists)
                    {
                        this.dnsSuffixDataGrid.Rows.Add(searchList);
                    }
                }
            }

            // If the grid holds exactly one row after both lists are added, a NotConfigured row is
            // appended. The resize handler also works with Rows.Count minus one.
            if (dnsSuffixDataGrid.Rows.Count == 1)
            {
                this.dnsSuffixDataGrid.Rows.Add(Properties.Localization.NotConfigured);
            }

            foreach (DataGridViewRow row in dnsSuffixDataGrid.Rows)
            {
                row.DefaultCellStyle.Font = NECommonUtil.m_nunitoRegular14;
            }
            Size oldSize = dnsSuffixDataGrid.Size;
            // The height is clamped to six rows, so 9 rows give 6*35 = 210 pixels and 3 rows give
            // 105.
            int iRowMaxCount = dnsSuffixDataGrid.Rows.Count > MAX_ROW_NUM ? MAX_ROW_NUM : dnsSuffixDataGrid.Rows.Count;
            dnsSuffixDataGrid.Size = new Size(dnsSuffixDataGrid.Width, iRowMaxCount * 35);

            // Setting the same size raises no Resize event, so the handler is called directly;
            // this recomputes the thumb for the new row count.
            if (oldSize == dnsSuffixDataGrid.Size)
                dnsSuffixDataGrid_Resize(new object(), new EventArgs());
        }

        /// <summary>
        /// Scrolls one row per wheel notch and then moves the thumb to match.
        /// </summary>
        private void dnsSuffixDataGrid_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)    // Roll forward
            {
                if (this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex > 0)
                    this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex--;
            }
            else if (e.Delta < 0)    // Roll backward
            {
                // Scrolls down only while first+7 < RowCount, so the first row never goes past
                // RowCount-7, the same limit the drag and key handlers use.
                if (this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 < this.dnsSuffixDataGrid.RowCount)
                    this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex++;
            }

            Point ptScrollTopLeft = new Point(this.scrollButton.Location.X, this.dnsSuffixDataGrid.Location.Y);
            // The thumb top is the first row index times the per-row travel. It is clamped to
            // [grid top, grid top + track - thumb], so the thumb stays inside the 200-pixel track.
            ptScrollTopLeft.Y += (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);

            if (ptScrollTopLeft.Y > dnsSuffixDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight)
            {
                ptScrollTopLeft.Y = this.dnsSuffixDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight;
            }

            if (ptScrollTopLeft.Y < dnsSuffixDataGrid.Location.Y)
            {
                ptScrollTopLeft.Y = this.dnsSuffixDataGrid.Location.Y;
            }

            this.m_scrollCurrentHeight = ptScrollTopLeft.Y - this.dnsSuffixDataGrid.Location.Y;
            scrollButton.Refresh();
        }

        /// <summary>
        /// Clears all four advanced borders of every cell, so no grid lines are drawn between
        /// suffix rows. Handled is not set, so the cell is still painted normally.
        /// </summary>
        private void dnsSuffixDataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
        }

        /// <summary>
        /// With N = Rows.Count-1, the thumb is shown only when N &gt; 6. Travel per row is 200/N,
        /// and the thumb length is floor(1200/N). The added term, 1200/N minus that floor, is
        /// truncated back to 0. For 11 rows, N=10 gives a travel of 20 and a thumb of 120. At the
        /// last reachable first row, 4, the thumb spans 80 to 200.
        /// </summary>
        private void dnsSuffixDataGrid_Resize(object sender, EventArgs e)
        {
            if (this.dnsSuffixDataGrid.Rows.Count - 1 > MAX_ROW_NUM)
            {
                m_maxheight = 200;
                m_basicMoveY = (double)(m_maxheight) / (double)(this.dnsSuffixDataGrid.Rows.Count - 1);

                int iScorllButtonTotalHeight = m_maxheight * MAX_ROW_NUM / (this.dnsSuffixDataGrid.Rows.Count - 1);
                iScorllButtonTotalHeight += (int)(m_maxheight - iScorllButtonTotalHeight - m_basicMoveY * (this.dnsSuffixDataGrid.Rows.Count - 1 - MAX_ROW_NUM));

                // When N exceeds 120, the thumb would fall under 10 pixels. It is held at 10, and
                // the travel is recomputed over the remaining 190 pixels, so 190/N per row.
                if (iScorllButtonTotalHeight < 10)
                {
                    iScorllButtonTotalHeight = 10;
                    m_basicMoveY = (double)(m_maxheight - iScorllButtonTotalHeight) / (double)(this.dnsSuffixDataGrid.Rows.Count - 1);
                }

                // The PictureBox becomes the full 200-pixel track aligned with the grid top. The
                // thumb itself is only painted inside it.
                this.scrollButton.Size = new Size(this.scrollButton.Width, m_maxheight);
                this.scrollButton.Location = new Point(this.scrollButton.Location.X, this.dnsSuffixDataGrid.Location.Y);
                m_scorllTotalHeight = iScorllButtonTotalHeight;
                m_scrollCurrentHeight = (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Show();
            }
            else
            {
                scrollButton.Hide();
            }
        }

        /// <summary>
        /// A drag starts only on a left press within 5 pixels of the painted thumb span. Presses
        /// elsewhere on the track are handled on release by the MouseUp handler.
        /// </summary>
        private void scrollButton_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox thumbBox = sender as PictureBox;

            if (e.Button == MouseButtons.Left)
            {
                if (e.Location.Y >= m_scrollCurrentHeight - 5 && e.Location.Y <= m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                {
                    // Screen coordinates are recorded, so MouseMove measures the drag with
                    // Cursor.Position rather than coordinates relative to the box.
                    m_mouseY = Cursor.Position.Y;
                    m_scrollPosition = new Point(this.scrollButton.Location.X, this.dnsSuffixDataGrid.Location.Y + m_scrollCurrentHeight);
                    m_scrollFirstPlayRow = this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex;
                    m_isScrollButtonClicked = true;
                    scrollButton.Refresh();
                    thumbBox.Focus();
                }
            }
        }

        /// <summary>
        /// While dragging, moves the thumb by the cursor offset from the drag start, then sets the
        /// first row to the start row plus whole rows of travel.
        /// </summary>
        private void scrollButton_MouseMove(object sender, MouseEventArgs e)
        {
            PictureBox thumbBox = sender as PictureBox;
            thumbBox.Focus();

            if (m_isScrollButtonClicked)
            {
                int iMoveValue = Cursor.Position.Y - m_mouseY;
                Point ptScrollTopLeft = new Point(this.scrollButton.Location.X, m_scrollPosition.Y + iMoveValue);

                // The thumb top is clamped to the track, so dragging past either end pins it
                // there.
                if (ptScrollTopLeft.Y > dnsSuffixDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight)
                {
                    ptScrollTopLeft.Y = this.dnsSuffixDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight;
                }

                if (ptScrollTopLeft.Y < dnsSuffixDataGrid.Location.Y)
                {
                    ptScrollTopLeft.Y = this.dnsSuffixDataGrid.Location.Y;
                }

                this.m_scrollCurrentHeight = ptScrollTopLeft.Y - this.dnsSuffixDataGrid.Location.Y;
                scrollButton.Refresh();

                if (iMoveValue > 0)
                {
                    // Rows moved are truncated: with a travel of 20 pixels per row, a 45-pixel
                    // drag moves 2 rows. The result is capped at RowCount-7.
                    int iCurRowFirstCount = (int)(iMoveValue / m_basicMoveY);

                    if (m_scrollFirstPlayRow + iCurRowFirstCount + MAX_ROW_NUM + 1 > this.dnsSuffixDataGrid.RowCount)
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = this.dnsSuffixDataGrid.RowCount - MAX_ROW_NUM - 1;
                    else
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = m_scrollFirstPlayRow + iCurRowFirstCount;
                }

                else if (iMoveValue < 0)
                {
                    // Upward drags use the same truncation and stop at row 0.
                    int iCurRowFirstCount = (int)(Math.Abs(iMoveValue) / m_basicMoveY);

                    if (m_scrollFirstPlayRow - iCurRowFirstCount <= 0)
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = 0;
                    else
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = m_scrollFirstPlayRow - iCurRowFirstCount;
                }
            }
        }

        /// <summary>
        /// Ends a drag and snaps the thumb to the row-aligned position. A release outside the thumb
        /// span pages by 2 rows toward the release point.
        /// </summary>
        private void scrollButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.m_isScrollButtonClicked = false;
                this.m_scrollCurrentHeight = (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();

                // A release on or within 5 pixels of the thumb changes nothing more.
                if (e.Location.Y >= m_scrollCurrentHeight - 5 && e.Location.Y <= m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                {
                    return;
                }
                else if (e.Location.Y <= m_scrollCurrentHeight - 5)
                {
                    // For a release above the thumb, the first row goes up by 2, or to 0 when it
                    // is 0 or 1.
                    if (this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex > 1)
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex -= 2;
                    else
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = 0;
                }
                else
                {
                    // For a release below the thumb, the first row goes down by 2 only while
                    // first+2 stays at or below RowCount-7; otherwise it goes to RowCount-7.
                    if (this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 < this.dnsSuffixDataGrid.RowCount - 1)
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex += 2;
                    else
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = this.dnsSuffixDataGrid.RowCount - MAX_ROW_NUM - 1;
                }

                // The +10 and -10 cancel, leaving the thumb offset at first row times travel.
                Point ptScrollTopLeft = new Point(this.scrollButton.Location.X, this.dnsSuffixDataGrid.Location.Y + 10);
                ptScrollTopLeft.Y += (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                this.m_scrollCurrentHeight = ptScrollTopLeft.Y - this.dnsSuffixDataGrid.Location.Y - 10;
                this.scrollButton.Refresh();
            }
        }

        /// <summary>
        /// Draws the thumb as a 4-pixel-wide rounded bar centred in the box; with the 20-pixel
        /// width, its left edge is at x=8. It is white while dragging and the shared control colour
        /// otherwise.
        /// </summary>
        private void scrollButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Brush drawBrush = null;

            if (m_isScrollButtonClicked)
            {
                drawBrush = new SolidBrush(Color.White);
            }
            else
            {
                drawBrush = new SolidBrush(NECommonUtil.s_controlScollButtonColor);
            }

            Rectangle rect = new Rectangle((this.scrollButton.Width - 4) / 2, m_scrollCurrentHeight, 4, m_scorllTotalHeight);

            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, 2, true, true, true, true))
            {
                e.Graphics.FillPath(drawBrush, path);
            }
        }

        /// <summary>
        /// Overrides the grid's key handling so keys scroll the view rather than move the
        /// selection. Each branch sets Handled and realigns the thumb to the first row.
        /// </summary>
        private void dnsSuffixDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Down and Return move one row, stopping when first+7 reaches RowCount.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                if (this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 >= this.dnsSuffixDataGrid.RowCount)
                {
                    e.Handled = true;
                }
                else
                {
                    this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex += 1;
                    e.Handled = true;
                }

                this.m_scrollCurrentHeight = (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                this.dnsSuffixDataGrid.Refresh();
                scrollButton.Refresh();
            }

            else if (e.KeyCode == Keys.Next)
            {
                // Page Down also advances one row; at the end, it snaps to RowCount-7 when that is
                // positive.
                if (this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 >= this.dnsSuffixDataGrid.RowCount)
                {
                    if (this.dnsSuffixDataGrid.RowCount - MAX_ROW_NUM - 1 > 0)
                        this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = this.dnsSuffixDataGrid.RowCount - MAX_ROW_NUM - 1;

                    e.Handled = true;
                }
                else
                {
                    this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex += 1;
                    e.Handled = true;
                }

                this.m_scrollCurrentHeight = (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();
            }

            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.PageUp)
            {
                if (this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex == 0)
                {
                    e.Handled = true;
                }
                else
                {
                    this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex -= 1;
                    e.Handled = true;
                }

                this.m_scrollCurrentHeight = (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();
            }

            else if (e.KeyCode == Keys.Home)
            {
                this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = 0;
                e.Handled = true;

                this.m_scrollCurrentHeight = (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();
            }

            else if (e.KeyCode == Keys.End)
            {
                // End jumps to RowCount-7 only when positive; with seven rows or fewer, the first
                // row is left as it is.
                if (this.dnsSuffixDataGrid.RowCount - MAX_ROW_NUM - 1 > 0)
                    this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex = this.dnsSuffixDataGrid.RowCount - MAX_ROW_NUM - 1;

                e.Handled = true;

                this.m_scrollCurrentHeight = (int)(this.dnsSuffixDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();
            }

            else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Insert)
            {
                // Delete and Insert are swallowed, so the grid takes no default action for them.
                e.Handled = true;
            }
        }
    }
}
