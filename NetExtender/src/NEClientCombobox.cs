/*
 * A custom drop-down selector built from a label that paints the current text, an arrow picture
 * box, and a panel holding an owner-drawn list box beside a picture box that paints its own scroll
 * thumb. Clicking the label or arrow toggles the control between a 24-pixel collapsed height and a
 * height fitting the visible rows, and the height change runs the Resize handler, which lays out
 * the panel and computes the thumb size and per-row travel. Wheel, drag, click-to-page and
 * selection handlers all keep listBox.TopIndex and the thumb's top (m_scrollCurrentHeight) in step
 * through the shared m_basicMoveY factor. Picking an item copies its text into m_labelText,
 * collapses the list unless an arrow key caused the change, and raises ccSelectChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace NetExtender
{
    public class NEClientCombobox : UserControl
    {
        /// <summary>
        /// Rows shown at once; when the list holds more items than this, the custom scroll thumb is
        /// shown and TopIndex is limited to Items.Count minus this value.
        /// </summary>
        private int m_maxNumber = 3;
        /// <summary>
        /// Used only by the ItemHeight and MaxListNumber setters for sizing; the Resize and toggle
        /// code use a fixed 24-pixel row instead.
        /// </summary>
        private int m_itemHeight = 24;
        private bool IsDropedDown;
        /// <summary>
        /// Text painted by TextLabel_Paint; the label's own Text property is never set.
        /// </summary>
        private string m_labelText = string.Empty;
        /// <summary>
        /// Row under the mouse, or -1 for none; listBox_DrawItem gives this row the hover colour.
        /// </summary>
        private int m_profileListIndex = -1;
        private Color m_color = Color.White;
        /// <summary>
        /// True between a left press on the thumb and its release; the thumb paints white and
        /// MouseMove drags only while it is set.
        /// </summary>
        private bool m_isScrollButtonClicked;
        /// <summary>
        /// Pixels of thumb travel per row of TopIndex, set in Resize.
        /// </summary>
        private double m_basicMoveY;
        /// <summary>
        /// Drag anchor: the screen Y of the cursor, the thumb position and the TopIndex captured on
        /// mouse down, so each move is measured from the press rather than from the previous move.
        /// </summary>
        private int m_mouseY;
        private Point m_scrollPosition;
        private int m_scrollFirstPlayRow;
        /// <summary>
        /// Track length in pixels, the visible rows times 24 minus 10.
        /// </summary>
        private int m_maxheight;
        /// <summary>
        /// Thumb length in pixels.
        /// </summary>
        private int m_scorllTotalHeight;
        /// <summary>
        /// Y of the thumb's top inside scrollButtonEx, kept between listBox.Location.Y + 5 and the
        /// list's bottom minus 5 minus the thumb length.
        /// </summary>
        private int m_scrollCurrentHeight;
        /// <summary>
        /// Set by an Up or Down key so the selection change it causes leaves the drop-down open;
        /// cleared by the next selection change.
        /// </summary>
        private bool m_bUporDown;
        private IContainer components;
        private Label TextLabel;
        private PictureBox directionPicBox;
        private Panel panel;
        private ListBox listBox;
        private PictureBox scrollButtonEx;
        /// <summary>
        /// Raised after each committed selection, with the list box as sender.
        /// </summary>
        public event ccSelectChangedDel ccSelectChangedEvent;

        /// <summary>
        /// Starts collapsed with the list hidden; the wheel handler is attached here because
        /// InitializeComponent does not wire MouseWheel.
        /// </summary>
        public NEClientCombobox()
        {
            InitializeComponent();
            TextLabel.Font = NECommonUtil.m_nunitoRegular14;
            listBox.Font = NECommonUtil.m_nunitoRegular14;
            NEClientCombobox.SetDoubleBuffered(listBox);
            this.panel.Hide();
            this.listBox.Hide();
            this.panel.Visible = false;
            this.listBox.Visible = false;
            NECommonUtil.SetControlRoundRectRgn(TextLabel, 2);
            listBox.MouseWheel += new MouseEventHandler(this.ListBox_MouseWheel);
        }

        public int ItemHeight
        {
            get
            {
                return this.m_itemHeight;
            }
            set
            {
                m_itemHeight = value;
                listBox.ItemHeight = m_itemHeight;
                // Each row takes m_itemHeight + 10 pixels; with 24 and three rows the panel is 34
                // * 3 + 2 = 104 high, and the list is 16 pixels wider than the control, so the
                // panel clips its right edge.
                panel.Size = new Size(this.Size.Width, (m_itemHeight + 10) * m_maxNumber + 2);
                listBox.Size = new Size(this.Size.Width + 16, (m_itemHeight + 10) * m_maxNumber);
            }
        }

        public int MaxListNumber
        {
            get
            {
                return this.m_maxNumber;
            }
            set
            {
                this.m_maxNumber = value;
                panel.Size = new Size(this.Size.Width, (m_itemHeight + 10) * m_maxNumber + 2);
                listBox.Size = new Size(this.Size.Width + 16, (m_itemHeight + 10) * m_maxNumber);
            }
        }

        /// <summary>
        /// Replaces every list entry with this single text and shows it in the label.
        /// </summary>
        public string DefautText
        {
            set
            {
                this.m_labelText = value;
                TextLabel.Refresh();
                listBox.Items.Clear();
                listBox.Items.Add(value);
            }
        }

        /// <summary>
        /// Number of visible rows, the smaller of the item count and m_maxNumber; with 5 items and
        /// a maximum of 3 it gives 3.
        /// </summary>
        public int CurrentNumber
        {
            get
            {
                if(this.listBox.Items.Count <= this.m_maxNumber)
                {
                    return this.listBox.Items.Count;
                }
                else
                {
                    return this.m_maxNumber;
                }
            }
        }

        public string UserText
        {
            get { return this.m_labelText; }
            set
            {
                this.m_labelText = value;
                TextLabel.Refresh();
            }
        }

        public int UserSelect
        {
            get { return this.listBox.SelectedIndex; }
            set
            {
                this.listBox.SelectedIndex = value;
                TextLabel.Refresh();
            }
        }

        /// <summary>
        /// The DefautText setter clears the list again and leaves the prompt text as the only
        /// entry.
        /// </summary>
        public void Clear()
        {
            listBox.Items.Clear();
            this.DefautText = NetExtenderUtil.CHOOSE_DURING_LOGIN;
        }

        /// <summary>
        /// Scrolls one row per wheel event whatever the size of Delta, and never past the first row
        /// or past the point where the last m_maxNumber rows are shown.
        /// </summary>
        void ListBox_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0 && listBox.TopIndex > 0)
            {
                listBox.TopIndex--;
            }
            else if (e.Delta < 0 && listBox.TopIndex + m_maxNumber < listBox.Items.Count)
            {
                listBox.TopIndex++;
            }
            // Thumb top is 5 pixels below the list top plus TopIndex rows of travel, then clamped
            // into the track.
            Point currentPoint = new Point(scrollButtonEx.Location.X, listBox.Location.Y + 5);
            currentPoint.Y += (int)(listBox.TopIndex * m_basicMoveY);
            if (currentPoint.Y > listBox.Location.Y + listBox.Height - 5 - m_scorllTotalHeight)
            {
                currentPoint.Y = listBox.Location.Y + listBox.Height - 5 - m_scorllTotalHeight;
            }
            if (currentPoint.Y < listBox.Location.Y + 5)
            {
                currentPoint.Y = listBox.Location.Y + 5;
            }
            m_scrollCurrentHeight = currentPoint.Y;
            scrollButtonEx.Refresh();

            // Marking the event handled keeps the list box from also applying its own wheel
            // scrolling.
            if (e is HandledMouseEventArgs handled) { handled.Handled = true; }
        }

        public void AddList(String name)
        {
            listBox.Items.Add(name);
        }

        /// <summary>
        /// Removes only the first item whose text matches; the break leaves the loop at once
        /// because the collection has just been changed under the enumerator.
        /// </summary>
        public void DeleteFromList(String name)
        {
            foreach (var item in listBox.Items)
            {
                if (name == (item.ToString()))
                {
                    listBox.Items.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Lays out the label, arrow and panel for the current width and visible rows, and shows
        /// the scroll thumb only when the items exceed m_maxNumber.
        /// </summary>
        private void NEClientCombobox_Resize(object sender, EventArgs e)
        {
            TextLabel.Size = new Size(this.Size.Width, TextLabel.Size.Height);
            directionPicBox.Location = new Point(TextLabel.Size.Width - 3 - directionPicBox.Width, 3);
            panel.Size = new Size(this.Size.Width, 24 * (this.CurrentNumber) + 2);
            listBox.Size = new Size(this.Size.Width + 22, 24 * (this.CurrentNumber));
            if (listBox.Items.Count > m_maxNumber)
            {
                // Example with 5 items and 3 rows: track 62, travel 62 / 5 = 12.4 per row, thumb
                // 186 / 5 = 37, and the correction adds (int)(62 - 37 - 24.8) = 0, so the thumb
                // stays 37.
                m_maxheight = m_maxNumber * 24 - 10;
                m_basicMoveY = m_maxheight * 1.0 / listBox.Items.Count;
                int height = (m_maxheight * m_maxNumber / listBox.Items.Count);
                // Adds back what integer division lost, so that at the last TopIndex the thumb
                // ends near the bottom of the track.
                height = height + (int)(m_maxheight - height - m_basicMoveY * (listBox.Items.Count - m_maxNumber));
                // With many items the thumb becomes too small to grab; with 100 items and 3 rows
                // it computes 1, is raised to 5, and the travel becomes 57 / 99 per row.
                if (height < 5)
                {
                    height = 5;
                    m_basicMoveY = (m_maxheight - height) * 1.0 / (listBox.Items.Count - 1);
                }
                // The thumb's picture box covers the track plus a 5-pixel margin at each end and
                // lines up with the top of the list.
                scrollButtonEx.Size = new Size(scrollButtonEx.Width, m_maxheight + 10);
                scrollButtonEx.Location = new Point(scrollButtonEx.Location.X, listBox.Location.Y);
                m_scorllTotalHeight = height;
                Point currentPoint = new Point(scrollButtonEx.Location.X, listBox.Location.Y + 5);
                currentPoint.Y += (int)(listBox.TopIndex * m_basicMoveY);
                if (currentPoint.Y > listBox.Location.Y + listBox.Height - 5 - m_scorllTotalHeight)
                {
                    currentPoint.Y = listBox.Location.Y + listBox.Height - 5 - m_scorllTotalHeight;
                }
                if (currentPoint.Y < listBox.Location.Y + 5)
                {
                    currentPoint.Y = listBox.Location.Y + 5;
                }
                m_scrollCurrentHeight = currentPoint.Y;
                scrollButtonEx.Show();
            }
            else
            {
                scrollButtonEx.Hide();
            }
        }

        /// <summary>
        /// Owner-draws each row: plain background, a full-colour band for the selected row, a hover
        /// band for m_profileListIndex, and the text cut off with an ellipsis.
        /// </summary>
        private void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            Rectangle rect = new Rectangle(e.Bounds.Location, e.Bounds.Size);
            Rectangle rectBack = new Rectangle(e.Bounds.Location, e.Bounds.Size);
            // When the thumb is shown, the highlight band stops at the thumb's column so it does
            // not paint under it.
            if (listBox.Items.Count > m_maxNumber)
            {
                rect.Width = scrollButtonEx.Location.X - listBox.Location.X;
                rectBack.Width = scrollButtonEx.Location.X - listBox.Location.X;
            }
            if (e.Index >= 0)
            {
                Size textSize = TextRenderer.MeasureText(((ListBox)sender).Items[e.Index].ToString(), e.Font);
                rect.Height = textSize.Height;
                rect.Y = rect.Y + ((rect.Height - textSize.Height) / 2) + 2;

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    Brush bush = new SolidBrush(NECommonUtil.s_controlNormalFullColor);
                    // The arguments are rebuilt with the Selected flag toggled off and a dark back
                    // colour, so DrawBackground paints that colour rather than the system
                    // highlight.
                    e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, (e.State ^ DrawItemState.Selected), e.ForeColor, Color.FromArgb(42, 42, 42));
                    e.DrawBackground();
                    e.Graphics.FillRectangle(bush, rectBack);
                }
                else if (e.Index == m_profileListIndex)
                {
                    Brush bush = new SolidBrush(NECommonUtil.s_controlPanelHoverColor);
                    e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, (e.State ^ DrawItemState.Selected), e.ForeColor, Color.FromArgb(53, 54, 61));
                    e.DrawBackground();
                    Rectangle rectColor = new Rectangle(e.Bounds.Location, e.Bounds.Size);
                    e.Graphics.FillRectangle(new SolidBrush(NECommonUtil.s_controlComboboxBackColor), rectColor);
                    e.Graphics.FillRectangle(bush, rectBack);
                }
                Point textPosition = new Point(e.Bounds.Location.X, e.Bounds.Location.Y);
                TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
                // The text area is 15 pixels narrower than the row, and EndEllipsis shortens
                // longer text to fit.
                rect.Width -= 15;
                rect = new Rectangle(textPosition, rect.Size);
                TextRenderer.DrawText(e.Graphics, ((ListBox)sender).Items[e.Index].ToString(), e.Font, rect, e.ForeColor, flags);
            }
        }

        /// <summary>
        /// Right clicks are ignored; any other click toggles the drop-down the same way the arrow
        /// does.
        /// </summary>
        private void TextLabel_Click(object sender, EventArgs e)
        {
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }
            directionPicBox_Click(sender, e);
        }

        /// <summary>
        /// Collapses only when the list is open, so calling it on a closed control does nothing.
        /// </summary>
        public void AutoHide()
        {
            if (IsDropedDown)
            {
                this.Size = new Size(this.Size.Width, 24);
                directionPicBox.BackgroundImage = global::NetExtender.Properties.Resources.iconArrowDown;
                HiddenProfiles();
            }
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        public void HiddenProfiles()
        {
            IsDropedDown = false;
            panel.Hide();
            listBox.Hide();
            this.Refresh();
        }
        /// <summary>
        /// 展示
        /// </summary>
        public void DisplayProfiles()
        {
            // Selects the entry matching the label so the open list highlights the current value;
            // IsDropedDown is still false here, so the SelectedIndexChanged this may raise does
            // not close the list again.
            foreach (var item in listBox.Items)
            {
                if (m_labelText == item.ToString())
                {
                    listBox.SelectedItem = item;
                    break;
                }
            }
            IsDropedDown = true;
            panel.Show();
            listBox.Show();
            listBox.Focus();
            this.Refresh();
        }

        /// <summary>
        /// Shrinking to 24 pixels hides the panel area; opening uses one row for the label plus the
        /// visible rows, e.g. 24 * (3 + 1) + 2 = 98 with three rows. Either size change runs the
        /// Resize handler.
        /// </summary>
        private void directionPicBox_Click(object sender, EventArgs e)
        {
            if (IsDropedDown)
            {
                this.Size = new Size(this.Size.Width, 24);
                directionPicBox.BackgroundImage = global::NetExtender.Properties.Resources.iconArrowDown;
                HiddenProfiles();
            }
            else
            {
                this.Size = new Size(this.Size.Width, (24 * (this.CurrentNumber + 1) + 2));
                directionPicBox.BackgroundImage = global::NetExtender.Properties.Resources.iconArrowUp;
                DisplayProfiles();
            }
        }

        /// <summary>
        /// An index of -1, as after Items.Clear, changes nothing and raises no event.
        /// </summary>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox.SelectedIndex < 0)
            {
                return;
            }
            m_labelText = listBox.Items[listBox.SelectedIndex].ToString();
            TextLabel.Refresh();
            // A mouse pick closes the list; a change made with Up or Down leaves it open so the
            // user can keep moving.
            if (IsDropedDown && !m_bUporDown)
            {
                directionPicBox_Click(sender, e);
            }
            m_bUporDown = false;
            // Brings the thumb back in step with TopIndex, which the selection may have scrolled.
            Point currentPoint = new Point(scrollButtonEx.Location.X, listBox.Location.Y + 5);
            currentPoint.Y += (int)(listBox.TopIndex * m_basicMoveY);
            m_scrollCurrentHeight = currentPoint.Y;
            scrollButtonEx.Refresh();

            if (ccSelectChangedEvent != null)
            {
                ccSelectChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Showing or hiding the control always leaves it collapsed.
        /// </summary>
        private void NEClientCombobox_VisibleChanged(object sender, EventArgs e)
        {
            this.Size = new Size(this.Size.Width, 24);
            directionPicBox.BackgroundImage = global::NetExtender.Properties.Resources.iconArrowDown;
            HiddenProfiles();
        }

        private void scrollButtonEx_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Brush bush = null;
            if (m_isScrollButtonClicked)
            {
                bush = new SolidBrush(Color.White);
            }
            else
            {
                bush = new SolidBrush(NECommonUtil.s_controlScollButtonColor);
            }
            // The thumb is a 4-pixel-wide bar with radius-2 corners, centred in the picture box,
            // from m_scrollCurrentHeight down m_scorllTotalHeight pixels.
            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(new Rectangle((scrollButtonEx.Width - 4) / 2, m_scrollCurrentHeight, 4, m_scorllTotalHeight)
                ,2,true,true,true,true))
            {
                e.Graphics.FillPath(bush, path);
            }
        }

        /// <summary>
        /// Starts a drag only for a left press within 5 pixels of the thumb; presses elsewhere in
        /// the track are handled on mouse up.
        /// </summary>
        private void scrollButtonEx_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox currentObject = sender as PictureBox;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (e.Location.Y < m_scrollCurrentHeight - 5 || e.Location.Y > m_scrollCurrentHeight + m_scorllTotalHeight + 5)
            {
                return;
            }

            m_mouseY = Cursor.Position.Y;
            m_scrollPosition = new Point(scrollButtonEx.Location.X, m_scrollCurrentHeight);
            m_scrollFirstPlayRow = listBox.TopIndex;
            m_isScrollButtonClicked = true;
            scrollButtonEx.Refresh();
            currentObject.Focus();
        }

        /// <summary>
        /// Ends any drag; if the release point is more than 5 pixels above or below the thumb it
        /// pages two rows that way. Example with 10 items, 3 rows and TopIndex 6, releasing below:
        /// 6 + 3 &lt; 9 fails, so TopIndex becomes 10 - 3 = 7.
        /// </summary>
        private void scrollButtonEx_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            m_isScrollButtonClicked = false;
            scrollButtonEx.Refresh();
            if (e.Location.Y < m_scrollCurrentHeight - 5 || e.Location.Y > m_scrollCurrentHeight + m_scorllTotalHeight + 5)
            {
                if (e.Location.Y <= m_scrollCurrentHeight - 5)
                {
                    if (listBox.TopIndex > 1)
                        listBox.TopIndex -= 2;
                    else
                        listBox.TopIndex = 0;
                }
                else
                {
                    if (listBox.TopIndex + m_maxNumber < listBox.Items.Count - 1)
                        listBox.TopIndex += 2;
                    else
                        listBox.TopIndex = listBox.Items.Count - m_maxNumber;
                }
                Point currentPoint = new Point(scrollButtonEx.Location.X, listBox.Location.Y + 5);
                currentPoint.Y += (int)(listBox.TopIndex * m_basicMoveY);
                m_scrollCurrentHeight = currentPoint.Y;
                scrollButtonEx.Refresh();
            }
        }

        /// <summary>
        /// Drags using the cursor's screen Y measured from the press; rows moved are the distance
        /// divided by m_basicMoveY and truncated, so with 12.4 a 30-pixel drag moves 2 rows from
        /// the starting TopIndex.
        /// </summary>
        private void scrollButtonEx_MouseMove(object sender, MouseEventArgs e)
        {
            PictureBox currentObject = sender as PictureBox;
            currentObject.Focus();
            if (m_isScrollButtonClicked == false)
            {
                return;
            }
            int moveY = Cursor.Position.Y - m_mouseY;
            Point currentPoint = new Point(scrollButtonEx.Location.X, m_scrollPosition.Y + moveY);
            if (currentPoint.Y > listBox.Location.Y + listBox.Height - 5 - m_scorllTotalHeight)
            {
                currentPoint.Y = listBox.Location.Y + listBox.Height - 5 - m_scorllTotalHeight;
            }
            if (currentPoint.Y < listBox.Location.Y + 5)
            {
                currentPoint.Y = listBox.Location.Y + 5;
            }
            m_scrollCurrentHeight = currentPoint.Y;
            scrollButtonEx.Refresh();
            if (moveY > 0)  //向下滑动
            {
                int rowsMoved;
                rowsMoved = (int)(moveY / m_basicMoveY);
                // At the bottom TopIndex is pinned to the last full page, so the final rows stay
                // visible instead of scrolling past.
                if (m_scrollFirstPlayRow + rowsMoved + m_maxNumber >= listBox.Items.Count)
                {
                    listBox.TopIndex = listBox.Items.Count - m_maxNumber;
                    return;
                }
                listBox.TopIndex = m_scrollFirstPlayRow + rowsMoved;
            }
            else if (moveY < 0)
            {
                int rowsMoved;
                rowsMoved = (int)(Math.Abs(moveY) / m_basicMoveY);
                if (m_scrollFirstPlayRow - rowsMoved < 0)
                {
                    listBox.TopIndex = 0;
                    return;
                }
                listBox.TopIndex = m_scrollFirstPlayRow - rowsMoved;
            }
        }

        /// <summary>
        /// Draws m_labelText in the list's font and in m_color, which the enabled state sets,
        /// leaving room for the arrow on the right.
        /// </summary>
        private void TextLabel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(TextLabel.Location, TextLabel.Size);
            rect.Width = rect.Width - directionPicBox.Width;
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, m_labelText, listBox.Font, rect, m_color, flags);
        }

        /// <summary>
        /// DoubleBuffered is protected on Control, so it is set through reflection; nothing is
        /// changed in a Terminal Services session.
        /// </summary>
        public static void SetDoubleBuffered(Control c)
        {
            if (SystemInformation.TerminalServerSession)
            {
                return;
            }

            System.Reflection.PropertyInfo aProp = typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            aProp.SetValue(c, true, null);
        }

        protected override CreateParams CreateParams 
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ORs one more extended window style into those the base class supplies.
                cp.ExStyle = cp.ExStyle | 0x02000000;
                return cp;
            } 
        }

        /// <summary>
        /// Tracks the hovered row and repaints only when it changes; positions outside any row are
        /// ignored.
        /// </summary>
        private void listBox_MouseHover(object sender, EventArgs e)
        {
            Point mousePosition = listBox.PointToClient(Cursor.Position);
            int index = listBox.IndexFromPoint(mousePosition);
            if (index < 0)
            {
                return;
            }
            if (m_profileListIndex != index)
            {
                m_profileListIndex = index;
                listBox.Invalidate();
            }
        }

        /// <summary>
        /// Clears the hover highlight once the mouse leaves the list.
        /// </summary>
        private void listBox_MouseLeave(object sender, EventArgs e)
        {
            m_profileListIndex = -1;
            listBox.Invalidate();
        }

        /// <summary>
        /// Updates the hover row on every move and repaints each time.
        /// </summary>
        private void listBox_MouseMove(object sender, MouseEventArgs e)
        {
            Point mousePosition = listBox.PointToClient(Cursor.Position);
            int index = listBox.IndexFromPoint(mousePosition);
            if (index < 0)
            {
                return;
            }
            m_profileListIndex = index;
            listBox.Invalidate();
        }

        /// <summary>
        /// Disabled shows the grey arrow and dims the label text; enabled restores the white text
        /// and normal arrow.
        /// </summary>
        private void NEClientCombobox_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled == false)
            {
                directionPicBox.BackgroundImage = Properties.Resources.iconArrowDownDisable;
                m_color = NECommonUtil.s_controlLableForeColor;
            }
            else
            {
                directionPicBox.BackgroundImage = Properties.Resources.iconArrowDown;
                m_color = Color.White;
            }
            this.Refresh();
        }

        /// <summary>
        /// Wired to both the list and the control. Up or Down only sets the flag that keeps the
        /// list open; Return opens a closed list; any other key, including Return while open, runs
        /// the selection handler, which updates the label, closes the list and raises
        /// ccSelectChangedEvent.
        /// </summary>
        private void listBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                m_bUporDown = true;
                scrollButtonEx.Invalidate();
                return;
            }
            if (e.KeyCode == Keys.Return && IsDropedDown == false)
            {
                directionPicBox_Click(sender, e);
                return;
            }
            m_bUporDown = false;
            listBox_SelectedIndexChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls: the label and arrow across the top, and below them the panel
        /// clipping the list box and the scroll picture box.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextLabel = new System.Windows.Forms.Label();
            this.directionPicBox = new System.Windows.Forms.PictureBox();
            this.panel = new System.Windows.Forms.Panel();
            this.scrollButtonEx = new System.Windows.Forms.PictureBox();
            this.listBox = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.directionPicBox)).BeginInit();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollButtonEx)).BeginInit();
            this.SuspendLayout();
            // 
            // TextLabel
            // 
            this.TextLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.TextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.TextLabel.ForeColor = System.Drawing.Color.White;
            this.TextLabel.Location = new System.Drawing.Point(0, 0);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new System.Drawing.Size(190, 22);
            this.TextLabel.TabIndex = 0;
            this.TextLabel.Click += new System.EventHandler(this.TextLabel_Click);
            this.TextLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.TextLabel_Paint);
            // 
            // directionPicBox
            // 
            this.directionPicBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.directionPicBox.BackgroundImage = global::NetExtender.Properties.Resources.iconArrowDown;
            this.directionPicBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.directionPicBox.Location = new System.Drawing.Point(169, 3);
            this.directionPicBox.Name = "directionPicBox";
            this.directionPicBox.Size = new System.Drawing.Size(18, 18);
            this.directionPicBox.TabIndex = 1;
            this.directionPicBox.TabStop = false;
            this.directionPicBox.Click += new System.EventHandler(this.directionPicBox_Click);
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.panel.Controls.Add(this.scrollButtonEx);
            this.panel.Controls.Add(this.listBox);
            this.panel.Location = new System.Drawing.Point(0, 22);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(190, 68);
            this.panel.TabIndex = 2;
            // 
            // scrollButtonEx
            // 
            this.scrollButtonEx.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.scrollButtonEx.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.scrollButtonEx.Location = new System.Drawing.Point(167, 2);
            this.scrollButtonEx.Name = "scrollButtonEx";
            this.scrollButtonEx.Size = new System.Drawing.Size(20, 63);
            this.scrollButtonEx.TabIndex = 34;
            this.scrollButtonEx.TabStop = false;
            this.scrollButtonEx.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollButtonEx_Paint);
            this.scrollButtonEx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseDown);
            this.scrollButtonEx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseMove);
            this.scrollButtonEx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollButtonEx_MouseUp);
            // 
            // listBox
            // 
            this.listBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(42)))), ((int)(((byte)(42)))));
            this.listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.listBox.ForeColor = System.Drawing.Color.White;
            this.listBox.FormattingEnabled = true;
            this.listBox.ItemHeight = 24;
            this.listBox.Location = new System.Drawing.Point(0, 2);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(225, 66);
            this.listBox.TabIndex = 0;
            this.listBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
            this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            this.listBox.MouseLeave += new System.EventHandler(this.listBox_MouseLeave);
            this.listBox.MouseHover += new System.EventHandler(this.listBox_MouseHover);
            this.listBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseMove);
            this.listBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.listBox_PreviewKeyDown);
            // 
            // NEClientCombobox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.directionPicBox);
            this.Controls.Add(this.TextLabel);
            this.DoubleBuffered = true;
            this.Name = "NEClientCombobox";
            this.Size = new System.Drawing.Size(190, 92);
            this.EnabledChanged += new System.EventHandler(this.NEClientCombobox_EnabledChanged);
            this.VisibleChanged += new System.EventHandler(this.NEClientCombobox_VisibleChanged);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.listBox_PreviewKeyDown);
            this.Resize += new System.EventHandler(this.NEClientCombobox_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.directionPicBox)).EndInit();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scrollButtonEx)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Signature of ccSelectChangedEvent.
        /// </summary>
        public delegate void ccSelectChangedDel(object sender, EventArgs e); 
    }
}
