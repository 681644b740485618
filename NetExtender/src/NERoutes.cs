/*
 * Shows the allowed IPv4 and IPv6 routes of the current VPN connection in a two-tab table whose
 * scrollbar is drawn by hand, because the designer turns the grid's own scroll bars off.
 * Connection-info responses arrive through the MessageHandler callback and are parsed into the two
 * route lists. UpdateConnectionInfo is then marshaled onto the UI thread to refill the grid for
 * the selected tab, or, in tunnel-all mode with routes present, to show the tunnel-all label in
 * the grid's place. The grid grows with its rows up to MAX_ROW_NUM, and the resize handler decides
 * whether a thumb is needed and computes its length and its travel per row. The wheel, key and
 * thumb-mouse handlers all move FirstDisplayedScrollingRowIndex and keep m_scrollCurrentHeight in
 * step, so scrollButton_Paint draws the thumb at the matching offset.
 */
using NetExtender.NEBasicControl;
using NetExtender.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

namespace NetExtender
{
    /// <summary>
    /// NERoutes
    /// </summary>
    public partial class NERoutes : UserControl
    {
        #region Static Variable

        /// <summary>
        /// Static, so every NERoutes instance shares one parser.
        /// </summary>
        private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();

        #endregion

        #region enum

        /// <summary>
        /// Identifies which tab label is selected, and with it which route list fills the grid.
        /// </summary>
        private enum TabType
        {
            IPv4,
            IPv6
        };

        #endregion

        #region Variable

        /// <summary>
        /// Singleton dispatcher on which the constructor registers the connection-info callback.
        /// </summary>
        private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;

        /// <summary>
        /// Starts as IPv4 because that is the enum's first member, so the IPv4 tab is selected
        /// before any click.
        /// </summary>
        private TabType m_currentSelect;

        /// <summary>
        /// Each list is replaced as a whole whenever a parsed response arrives, never edited row by
        /// row.
        /// </summary>
        private List<NECommonUtil.NE_ROUTE_ENTRY> m_ipv4Routes = new List<NECommonUtil.NE_ROUTE_ENTRY>();
        private List<NECommonUtil.NE_ROUTE6_ENTRY> m_ipv6Routes = new List<NECommonUtil.NE_ROUTE6_ENTRY>();

        /// <summary>
        /// Diameter of the rounded corner arcs on the selected tab; the straight edges start
        /// RECT_HALF_WIDTH in from the corners so they meet the arcs.
        /// </summary>
        private const int RECT_WIDTH = 8;
        private const int RECT_HALF_WIDTH = RECT_WIDTH / 2;

        /// <summary>
        /// Number of data rows visible at once; more rows than this make the custom thumb appear.
        /// </summary>
        private const int MAX_ROW_NUM = 6;
        /// <summary>
        /// Also used by the designer as ColumnHeadersHeight, and added to rows × 36 to size the
        /// grid.
        /// </summary>
        private const int ROW_HEADER_HEIGHT = 27;

        /// <summary>
        /// Tunnel-all flag taken from the response; only the value 1 selects the tunnel-all branch.
        /// </summary>
        private int m_tunnelAll;
        /// <summary>
        /// True between a left press on the thumb and its release; it also turns the thumb white.
        /// </summary>
        private bool m_isScrollButtonClicked;
        /// <summary>
        /// Pixels of thumb travel per grid row, set in routesDataGrid_Resize.
        /// </summary>
        private double m_basicMoveY;
        /// <summary>
        /// Screen Y of the cursor when a drag starts.
        /// </summary>
        private int m_mouseY;
        /// <summary>
        /// Thumb top at drag start, measured with routesDataGrid.Location.Y as the top of the
        /// track.
        /// </summary>
        private Point m_scrollPosition;
        /// <summary>
        /// First displayed row index when a drag starts.
        /// </summary>
        private int m_scrollFirstPlayRow;
        /// <summary>
        /// Length of the thumb in pixels.
        /// </summary>
        private int m_scorllTotalHeight;
        /// <summary>
        /// Offset of the thumb's top from the top of scrollButton, in pixels.
        /// </summary>
        private int m_scrollCurrentHeight;
        /// <summary>
        /// Length of the thumb track, which is also scrollButton's height.
        /// </summary>
        private int m_maxheight;

        #endregion

        public NERoutes()
        {
            // The font assignments below replace the fonts set in InitializeComponent.
            InitializeComponent();

            RoutesTitleLabel.Font = NECommonUtil.m_nunitoBold32;
            ipv4Label.Font = NECommonUtil.m_nunitoRegular16;
            ipv6Label.Font = NECommonUtil.m_nunitoRegular16;
            routesDataGrid.Font = NECommonUtil.m_nunitoRegular14;
         
            scrollButton.BackColor = routesDataGrid.BackgroundColor;

            tunnelAllLabel.Font = NECommonUtil.m_nunitoRegular14;
            tunnelAllLabel.Text = Localization.TunnelAllMode;
            tunnelAllLabel.labelType = NEClientLabel.LabelType.TunnelAll;
            // The label sits exactly over the grid, and UpdateConnectionInfo shows one of the two
            // at a time.
            tunnelAllLabel.Location = routesDataGrid.Location;
            tunnelAllLabel.Hide();

            // Without this the header style colors set next are ignored, since visual styles draw
            // the headers.
            routesDataGrid.EnableHeadersVisualStyles = false;
            routesDataGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(113, 113, 113);
            routesDataGrid.ColumnHeadersDefaultCellStyle.SelectionBackColor = NECommonUtil.s_controlPanelBackColor;

            // Wheel scrolling is wired here because the designer does not expose MouseWheel.
            routesDataGrid.MouseWheel += routesDataGrid_MouseWheel;

            InitMessageCallBack();

            RoutesTitleLabel.Text = Localization.RoutesTitle;
            // The second column's header is set per tab in UpdateConnectionInfo.
            routesDataGrid.Columns[0].HeaderText = Localization.Destination;
            ipv4Label.Text = Localization.Ipv4Routes;
            ipv6Label.Text = Localization.Ipv6Routes;
        }

        private void InitMessageCallBack()
        {
            m_vpnMsgHandler.AddMessageCallBack(MessageCallBackData.MessageResponseType.query_conn_info_response_type, QueryConnectionInfoCallBack);
        }

        #region Customize Setting UI

        /// <summary>
        /// A response that parses to the default value is ignored; the return value is 1 either
        /// way.
        /// </summary>
        private int QueryConnectionInfoCallBack(MessageCallBackData.MessageData cbData)
        {
            var result = m_vpnResponseParser.ParseDataJson<ParseVpnMessage.vpnQueryConnInfoResult>(cbData);
            if (!EqualityComparer<ParseVpnMessage.vpnQueryConnInfoResult>.Default.Equals(result, default))
            {
                // Runs on the callback's thread; only the grid update below is queued onto the
                // control's thread.
                SetCurrentInfo(result);

                // BeginInvoke queues the grid refresh without blocking the message callback.
                BeginInvoke((MethodInvoker)delegate ()
                {
                    UpdateConnectionInfo();
                });
            }
            return 1;
        }

        /// <summary>
        /// Clears the lists, then replaces them with new lists built from the response strings.
        /// </summary>
        private void SetCurrentInfo(ParseVpnMessage.vpnQueryConnInfoResult info)
        {
            m_ipv4Routes.Clear();
            m_ipv6Routes.Clear();

            m_ipv4Routes = NECommonUtil.ConvertStringToIPv4RoutEntry(info.allowedIPv4Addrs);
            m_ipv6Routes = NECommonUtil.ConvertStringToIPv6RoutEntry(info.allowedIPv6Addrs);

            m_tunnelAll = info.tunnelAll;
        }

        /// <summary>
        /// Rebuilds the grid, or swaps in the tunnel-all label, for the current tab and sizes the
        /// grid to its rows.
        /// </summary>
        private void UpdateConnectionInfo()
        {
            // In tunnel-all mode a tab whose route list is not empty shows the tunnel-all label
            // instead of routes; an empty list shows one "not configured" row.
            if (m_tunnelAll == 1)
            {
                if(m_currentSelect == TabType.IPv4)
                {
                    if (m_ipv4Routes.Count > 0)
                    {
                        routesDataGrid.Hide();
                        tunnelAllLabel.Show();
                        scrollButton.Hide();
                    }
                    else
                    {
                        tunnelAllLabel.Hide();
                        routesDataGrid.Show();

                        int rowNum = 0;
                        routesDataGrid.Rows.Clear();

                        routesDataGrid.Rows.Add(new string[] { Localization.NotConfigured });
                        rowNum++;

                        rowNum = rowNum > MAX_ROW_NUM ? MAX_ROW_NUM : rowNum;
                        // Setting an unchanged Size raises no Resize event, so the handler is
                        // called directly to recompute the thumb.
                        if (routesDataGrid.Size == new Size(320, (rowNum * 36) + ROW_HEADER_HEIGHT))
                        {
                            routesDataGrid_Resize(null, new EventArgs());
                        }
                        else
                        {
                            routesDataGrid.Size = new Size(320, (rowNum * 36) + ROW_HEADER_HEIGHT);
                        }
                    }
                }
                else
                {
                    if (m_ipv6Routes.Count > 0)
                    {
                        routesDataGrid.Hide();
                        tunnelAllLabel.Show();
                        scrollButton.Hide();
                    }
                    else
                    {
                        tunnelAllLabel.Hide();
                        routesDataGrid.Show();

                        int rowNum = 0;
                        routesDataGrid.Rows.Clear();

                        routesDataGrid.Rows.Add(new string[] { Localization.NotConfigured });
                        rowNum++;

                        rowNum = rowNum > MAX_ROW_NUM ? MAX_ROW_NUM : rowNum;
                        if (routesDataGrid.Size == new Size(320, (rowNum * 36) + ROW_HEADER_HEIGHT))
                        {
                            routesDataGrid_Resize(null, new EventArgs());
                        }
                        else
                        {
                            routesDataGrid.Size = new Size(320, (rowNum * 36) + ROW_HEADER_HEIGHT);
                        }
                    }
                }
            }
            else
            {
                tunnelAllLabel.Hide();
                routesDataGrid.Show();

                int rowNum = 0;
                routesDataGrid.Rows.Clear();

                // IPv4 rows hold destination and netmask; IPv6 rows hold destination and prefix,
                // and the second header changes to match.
                if (m_currentSelect == TabType.IPv4)
                {
                    routesDataGrid.Columns[1].HeaderText = Localization.Netmask;
                    foreach (NECommonUtil.NE_ROUTE_ENTRY route in m_ipv4Routes)
                    {
                        routesDataGrid.Rows.Add(new string[] { route.destIP, route.destMask });
                    }
                    rowNum = m_ipv4Routes.Count;
                }
                else
                {
                    routesDataGrid.Columns[1].HeaderText = Localization.Prefix;
                    foreach (NECommonUtil.NE_ROUTE6_ENTRY route in m_ipv6Routes)
                    {
                        routesDataGrid.Rows.Add(new string[] { route.destIPv6, route.prefix });
                    }
                    rowNum = m_ipv6Routes.Count;
                }

                // An empty list still gets one placeholder row, so the grid never shrinks to the
                // header alone.
                if (rowNum == 0)
                {
                    routesDataGrid.Rows.Add(new string[] { Localization.NotConfigured });
                    rowNum += 1;
                }

                // Height is capped at MAX_ROW_NUM rows: 10 routes give 6 × 36 + 27 = 243 pixels,
                // and 1 row gives 63.
                rowNum = rowNum > MAX_ROW_NUM ? MAX_ROW_NUM : rowNum;
                if (routesDataGrid.Size == new Size(320, (rowNum * 36) + ROW_HEADER_HEIGHT))
                {
                    routesDataGrid_Resize(null, new EventArgs());
                }
                else
                {
                    routesDataGrid.Size = new Size(320, (rowNum * 36) + ROW_HEADER_HEIGHT);
                }
            }
        }

        #endregion

        /// <summary>
        /// Scrolls one row per wheel notch and moves the thumb to match.
        /// </summary>
        private void routesDataGrid_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (routesDataGrid.FirstDisplayedScrollingRowIndex > 0)
                {
                    routesDataGrid.FirstDisplayedScrollingRowIndex--;
                }
            }
            else if (e.Delta < 0)
            {
                // RowCount includes the grid's trailing new row, so this holds only while the
                // first visible row is before the last start index (data rows − MAX_ROW_NUM).
                if (routesDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1  < routesDataGrid.RowCount)
                {
                    routesDataGrid.FirstDisplayedScrollingRowIndex++;
                }
            }

            // Only Y is used; it is clamped to the track and then turned back into an offset
            // relative to the track top.
            Point newPoint = new Point(scrollButton.Location.X, routesDataGrid.Location.Y);

            newPoint.Y += (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);

            if (newPoint.Y > routesDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight)
            {
                newPoint.Y = routesDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight;
            }
            if (newPoint.Y < routesDataGrid.Location.Y)
            {
                newPoint.Y = routesDataGrid.Location.Y;
            }

            m_scrollCurrentHeight = newPoint.Y - routesDataGrid.Location.Y;

            scrollButton.Refresh();
            return;
        }

        /// <summary>
        /// Leaves only a top border on each cell, so rows are divided by horizontal lines and
        /// columns have none; the default painting still runs with this style.
        /// </summary>
        private void routesDataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.Single;
            e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
        }

        /// <summary>
        /// Draws the selected tab as an outline with rounded top corners; the unselected tab gets a
        /// 2-pixel gradient underline.
        /// </summary>
        private void ipv4Label_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            if (m_currentSelect == TabType.IPv4)
            {
                Pen borderPen = new Pen(NECommonUtil.s_controlNormalFullColor, 2f);

                Rectangle rect = new Rectangle(0, 0, RECT_WIDTH, RECT_WIDTH);
                // Left edge, top-left arc, top edge, top-right arc and right edge, in that order.
                e.Graphics.DrawLine(borderPen, 0, RECT_HALF_WIDTH, 0, ipv4Label.Height);
                e.Graphics.DrawArc(borderPen, rect, 180, 90);
                e.Graphics.DrawLine(borderPen, RECT_HALF_WIDTH, 0, ipv4Label.Width - RECT_HALF_WIDTH, 0);
                rect.X = ipv4Label.Width - RECT_WIDTH;
                e.Graphics.DrawArc(borderPen, rect, 270, 90);
                e.Graphics.DrawLine(borderPen, ipv4Label.Width, RECT_HALF_WIDTH, ipv4Label.Width, ipv4Label.Height);
            }
            else
            {
                // This gradient ends in s_controlNormalFullColor at the right, next to the IPv6
                // label, which is the selected tab whenever this branch runs.
                Rectangle rect = new Rectangle(0, ipv6Label.Height - 1, ipv6Label.Width, 2);
                Brush myBrush = new LinearGradientBrush(rect, NECommonUtil.s_controlGridHeaderColor, NECommonUtil.s_controlNormalFullColor, LinearGradientMode.Horizontal);
                e.Graphics.FillRectangle(myBrush, rect);
            }
        }
        /// <summary>
        /// Mirrors ipv4Label_Paint, using the IPv4 label's size, which equals its own in the
        /// designer.
        /// </summary>
        private void ipv6Label_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            if (m_currentSelect == TabType.IPv6)
            {
                Pen borderPen = new Pen(NECommonUtil.s_controlNormalFullColor, 2f);

                Rectangle rect = new Rectangle(0, 0, RECT_WIDTH, RECT_WIDTH);
                e.Graphics.DrawLine(borderPen, 0, RECT_HALF_WIDTH, 0, ipv4Label.Height);
                e.Graphics.DrawArc(borderPen, rect, 180, 90);
                e.Graphics.DrawLine(borderPen, RECT_HALF_WIDTH, 0, ipv4Label.Width - RECT_HALF_WIDTH, 0);
                rect.X = ipv4Label.Width - RECT_WIDTH;
                e.Graphics.DrawArc(borderPen, rect, 270, 90);
                e.Graphics.DrawLine(borderPen, ipv4Label.Width, RECT_HALF_WIDTH, ipv4Label.Width, ipv4Label.Height);
            }
            else
            {
                Rectangle rect = new Rectangle(0, ipv6Label.Height - 1, ipv6Label.Width, 2);
                // The colors are reversed from ipv4Label_Paint, so the underline ends in
                // s_controlNormalFullColor on the left, next to the selected IPv4 tab.
                Brush myBrush = new LinearGradientBrush(rect, NECommonUtil.s_controlNormalFullColor, NECommonUtil.s_controlGridHeaderColor, LinearGradientMode.Horizontal);
                e.Graphics.FillRectangle(myBrush, rect);
            }
        }

        /// <summary>
        /// Refresh repaints the whole control, so both labels redraw their selected and unselected
        /// styles.
        /// </summary>
        private void ipv4Label_Click(object sender, EventArgs e)
        {
            m_currentSelect = TabType.IPv4;
            UpdateConnectionInfo();
            Refresh();
        }

        private void ipv6Label_Click(object sender, EventArgs e)
        {
            m_currentSelect = TabType.IPv6;
            UpdateConnectionInfo();
            Refresh();
        }

        /// <summary>
        /// Decides whether the custom thumb is needed; Rows.Count − 1 leaves out the grid's
        /// trailing new row.
        /// </summary>
        private void routesDataGrid_Resize(object sender, EventArgs e)
        {
            if (routesDataGrid.Rows.Count - 1 > MAX_ROW_NUM)
            {
                m_maxheight = 206;
                // Track pixels per row. Example with 10 data rows: 206 / 10 = 20.6.
                m_basicMoveY = m_maxheight * 1.0 / (routesDataGrid.Rows.Count - 1);
                // Integer share of the track for the visible rows: 206 × 6 / 10 = 123.
                int height = m_maxheight * MAX_ROW_NUM / (routesDataGrid.Rows.Count - 1);
                // Adds back the whole pixels lost to the integer division, so the thumb ends at
                // the track bottom when the last row is shown. With 10 rows, 206 − 123 − 20.6 × 4
                // = 0.6 adds 0, and the last start index 4 gives offset 82.4 ≈ 206 − 123.
                height += (int)(m_maxheight - height - (m_basicMoveY * (routesDataGrid.Rows.Count - 1 - MAX_ROW_NUM)));
                // Very long lists get a 10-pixel thumb, and the per-row step is reduced so the
                // thumb still fits: 200 rows give (206 − 10) / 200 = 0.98.
                if (height < 10)
                {
                    height = 10;
                    m_basicMoveY = (m_maxheight - height) * 1.0 / (routesDataGrid.Rows.Count - 1);
                }

                scrollButton.Size = new Size(scrollButton.Width, m_maxheight);
                // The button spans the track at the grid's right edge, just below the column
                // headers.
                scrollButton.Location = new Point (routesDataGrid.Location.X + routesDataGrid.Width - scrollButton.Width, routesDataGrid.Location.Y + ROW_HEADER_HEIGHT);
                m_scorllTotalHeight = height;
                // Keeps the thumb on the row already shown at the top after the list changes.
                m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Show();
            }
            else
            {
                scrollButton.Hide();
            }
        }

        /// <summary>
        /// Starts a drag only if the press lands on the thumb or within 5 pixels of it; a press
        /// elsewhere on the track is handled on release in scrollButton_MouseUp.
        /// </summary>
        private void scrollButton_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox button = sender as PictureBox;

            if (e.Button == MouseButtons.Left)
            {
                if (e.Location.Y >= m_scrollCurrentHeight - 5)
                {
                    if (e.Location.Y <= m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                    {
                        // Screen coordinates let the drag distance be measured from the cursor
                        // alone, not from this control.
                        m_mouseY = Cursor.Position.Y;
                        m_scrollPosition = new Point(scrollButton.Location.X, routesDataGrid.Location.Y + m_scrollCurrentHeight);
                        m_scrollFirstPlayRow = routesDataGrid.FirstDisplayedScrollingRowIndex;
                        m_isScrollButtonClicked = true;
                        scrollButton.Refresh();
                        button.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Moves the thumb with the cursor pixel by pixel while the grid follows in whole rows
        /// counted from the row shown at drag start.
        /// </summary>
        private void scrollButton_MouseMove(object sender, MouseEventArgs e)
        {
            PictureBox button = sender as PictureBox;
            button.Focus();
            if (m_isScrollButtonClicked)
            {
                // Positive when the cursor has moved down since the press.
                int moveY = Cursor.Position.Y - m_mouseY;


                Point newPoint = new Point(scrollButton.Location.X, m_scrollPosition.Y + moveY);

                if (newPoint.Y > routesDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight)
                {
                    newPoint.Y = routesDataGrid.Location.Y + m_maxheight - m_scorllTotalHeight;
                }
                if (newPoint.Y < routesDataGrid.Location.Y)
                {
                    newPoint.Y = routesDataGrid.Location.Y;
                }

                m_scrollCurrentHeight = newPoint.Y - routesDataGrid.Location.Y;

                Console.WriteLine(string.Format("{0},{1}", m_scrollCurrentHeight, m_scorllTotalHeight));
                scrollButton.Refresh();

                if (moveY > 0)
                {
                    // Example with 20.6 pixels per row and 10 data rows: a 45-pixel drag from row
                    // 1 moves 2 rows to row 3; a 70-pixel drag moves 3 rows and is clamped to the
                    // last start index 4.
                    int moveRow = (int)(moveY / m_basicMoveY);
                    if (m_scrollFirstPlayRow + moveRow + MAX_ROW_NUM + 1 >= routesDataGrid.RowCount)
                    {
                        // The thumb is shown only with more than MAX_ROW_NUM data rows, so this
                        // index is at least 1.
                        routesDataGrid.FirstDisplayedScrollingRowIndex = routesDataGrid.RowCount - MAX_ROW_NUM - 1;
                    }
                    else
                    {
                        routesDataGrid.FirstDisplayedScrollingRowIndex = m_scrollFirstPlayRow + moveRow;
                    }
                }
                else if (moveY < 0)
                {
                    int moveRow = (int)(Math.Abs(moveY) / m_basicMoveY);
                    if (m_scrollFirstPlayRow - moveRow < 0)
                    {
                        routesDataGrid.FirstDisplayedScrollingRowIndex = 0;
                    }
                    else
                    {
                        routesDataGrid.FirstDisplayedScrollingRowIndex = m_scrollFirstPlayRow - moveRow;
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drag and snaps the thumb to the row actually shown; a release outside the thumb
        /// also pages 2 rows toward it.
        /// </summary>
        private void scrollButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                

                m_isScrollButtonClicked = false;

                // Snapping first lets the hit test below use the thumb's final position.
                m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();

                // Releases within 5 pixels of the thumb count as on it and do not page.
                if (e.Location.Y < m_scrollCurrentHeight - 5 || e.Location.Y > m_scrollCurrentHeight + m_scorllTotalHeight + 5)
                {


                    if (e.Location.Y <= m_scrollCurrentHeight - 5)
                    {
                        if (routesDataGrid.FirstDisplayedScrollingRowIndex > 1)
                        {
                            routesDataGrid.FirstDisplayedScrollingRowIndex -= 2;
                        }
                        else
                        {
                            routesDataGrid.FirstDisplayedScrollingRowIndex = 0;
                        }
                    }
                    else
                    {
                        // Moves down 2 rows only while that stays within the last start index;
                        // otherwise it jumps to that index.
                        if (routesDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 < routesDataGrid.RowCount - 1)
                        {
                            routesDataGrid.FirstDisplayedScrollingRowIndex += 2;
                        }
                        else
                        {
                            routesDataGrid.FirstDisplayedScrollingRowIndex = routesDataGrid.RowCount - MAX_ROW_NUM - 1;
                        }
                    }
                    // Recomputed offsets are clamped so the thumb never extends past the track
                    // bottom.
                    m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                    if (m_scrollCurrentHeight > m_maxheight - m_scorllTotalHeight)
                    {
                        m_scrollCurrentHeight = m_maxheight - m_scorllTotalHeight;
                    }

                    scrollButton.Refresh();
                }


            }
        }

        /// <summary>
        /// Draws only the thumb: the button's back color equals the grid background, so the track
        /// itself is not visible.
        /// </summary>
        private void scrollButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Brush thumbBrush = null;
            if (m_isScrollButtonClicked)
            {
                thumbBrush = new SolidBrush(Color.White);
            }
            else
            {
                thumbBrush = new SolidBrush(NECommonUtil.s_controlScollButtonColor);
            }

            // A 4-pixel-wide bar centered in the button (x = 7 for the 18-pixel designer width),
            // starting at the thumb offset.
            using (GraphicsPath graphicsPath = NECommonUtil.GetRoundedRectangle(new Rectangle((scrollButton.Width - 4) / 2, m_scrollCurrentHeight, 4, m_scorllTotalHeight), 2, true, true, true, true))
            {
                e.Graphics.FillPath(thumbBrush, graphicsPath);
            }
        }

        /// <summary>
        /// Moves the view one row at a time and keeps the thumb in step; every key handled here is
        /// marked handled.
        /// </summary>
        private void routesDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                // At the last start index, Down and Return are swallowed without scrolling.
                if (routesDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1  >= routesDataGrid.RowCount)
                {
                    e.Handled = true;
                }
                else
                {
                    routesDataGrid.FirstDisplayedScrollingRowIndex += 1;
                    e.Handled = true;
                }

                m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                routesDataGrid.Refresh();
                scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.Next)
            {
                // Page Down moves one row like Down, except that at the end it re-pins to the last
                // start index when that index is positive.
                if (routesDataGrid.FirstDisplayedScrollingRowIndex + MAX_ROW_NUM + 1 >= routesDataGrid.RowCount)
                {
                    if (routesDataGrid.RowCount - MAX_ROW_NUM - 1 > 0)
                    {
                        routesDataGrid.FirstDisplayedScrollingRowIndex = routesDataGrid.RowCount - MAX_ROW_NUM - 1;
                    }
                    e.Handled = true;
                }
                else
                {
                    routesDataGrid.FirstDisplayedScrollingRowIndex += 1;
                    e.Handled = true;
                }

                m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Prior)
            {
                // Up and Page Up both move one row toward the top and stop at row 0.
                if (routesDataGrid.FirstDisplayedScrollingRowIndex == 0)
                {
                    e.Handled = true;
                }
                else
                {
                    routesDataGrid.FirstDisplayedScrollingRowIndex -= 1;
                    e.Handled = true;
                }

                m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.Home)
            {
                // Home jumps to the first row and resets the thumb to offset 0.
                routesDataGrid.FirstDisplayedScrollingRowIndex = 0;
                e.Handled = true;

                m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex * m_basicMoveY);
                scrollButton.Refresh();
            }
            else if (e.KeyCode == Keys.End)
            {
                // With MAX_ROW_NUM data rows or fewer there is nothing to scroll, so End leaves
                // the view unchanged.
                if (routesDataGrid.RowCount - MAX_ROW_NUM - 1 > 0)
                {
                    routesDataGrid.FirstDisplayedScrollingRowIndex = routesDataGrid.RowCount - MAX_ROW_NUM - 1;
                }
                e.Handled = true;

                m_scrollCurrentHeight = (int)(routesDataGrid.FirstDisplayedScrollingRowIndex* m_basicMoveY);
                scrollButton.Refresh();
            }
            else if(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Insert)
            {
                // Delete and Insert are marked handled and do nothing else.
                e.Handled = true;
            }
        }
    }
}
