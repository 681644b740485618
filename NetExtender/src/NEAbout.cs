/*
 * Shows an about panel whose long notice text sits in a scrolling panel. The panel's native scroll
 * bars are hidden and replaced by a thin thumb painted on scrollButtonEx. The constructor sizes
 * the notice label to its wrapped text and derives the thumb length from the ratio of visible
 * height to total height. The wheel, drag and click handlers each move the panel's
 * AutoScrollPosition, pin scrollButtonEx back to the visible top, recompute m_scrollPosition.Y
 * from the scroll offset and repaint. Becoming visible resets the scroll offset and thumb to the
 * top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace NetExtender
{
    public partial class NEAbout : UserControl
    {
        /// <summary>
        /// True between a left press on the thumb and its release. While set, the thumb paints
        /// white and MouseMove drags the content.
        /// </summary>
        private bool m_isScrollButtonClicked = false;

        /// <summary>
        /// Thumb length in pixels, computed once in the constructor.
        /// </summary>
        private int m_scrollCurrentHeight = 0;

        /// <summary>
        /// Screen Y of the cursor at the moment of the press; drag deltas are measured from it.
        /// </summary>
        private int m_mouseY;

        /// <summary>
        /// Only Y is used: the thumb's top edge inside scrollButtonEx.
        /// </summary>
        private Point m_scrollPosition;

        /// <summary>
        /// Content offset in positive pixels at press time. A drag adds to this saved value rather
        /// than to the live offset.
        /// </summary>
        private int m_scrollFirstY;

        public NEAbout()
        {
            InitializeComponent();

            this.aboutLabel.Font = NECommonUtil.m_nunitoBold32;
            this.aboutContentLabel.Font = NECommonUtil.m_nunitoRegular16;
            this.copyRightLabel.Font = NECommonUtil.m_nunitoRegular11;
            this.appVersionText.Font = NECommonUtil.m_nunitoRegular18;
            this.copyRightText.Font = NECommonUtil.m_nunitoRegular18;
            this.appVersion.Font = NECommonUtil.m_nunitoRegular14;
            this.serviceVersion.Font = NECommonUtil.m_nunitoRegular14;

            this.aboutContentLabel.Text = Properties.Localization.AboutTipMessage;
            this.aboutLabel.Text = Properties.Localization.AboutTitle;
            this.appVersionText.Text = Properties.Localization.Version;
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string	version =	((AssemblyFileVersionAttribute)assembly.GetCustomAttribute(typeof(AssemblyFileVersionAttribute))).Version;
            this.copyRightText.Text = ((AssemblyCopyrightAttribute)assembly.GetCustomAttribute(typeof(AssemblyCopyrightAttribute))).Copyright;
            this.copyRightLabel.Text = m_copyRight;

            // Measuring with the label's width, zero height and WordBreak gives the height of the
            // wrapped text. The label grows to that height so the panel's scroll range covers the
            // whole notice.
            var newSize = TextRenderer.MeasureText(this.copyRightLabel.Text, copyRightLabel.Font,
                    new Size(this.copyRightLabel.Width, 0), TextFormatFlags.WordBreak);
            this.copyRightLabel.Height = newSize.Height;

            // Thumb length is visible height divided by content height, times track height. With
            // the panel and track both 126 px and a 504 px label: 126 / 504 × 126 = 31.5,
            // truncated to 31. The 1f makes the division floating point; integer division would
            // give 0 whenever the label is taller than the panel.
            m_scrollCurrentHeight = (int)(this.scrollPanel.Height * 1f/this.copyRightLabel.Height * this.scrollButtonEx.Height);
            // With the native bars hidden, the painted thumb is the only scroll indicator.
            // AutoScroll stays on, so AutoScrollPosition still works.
            this.scrollPanel.VerticalScroll.Visible = false;
            this.scrollPanel.HorizontalScroll.Visible = false;
            this.scrollPanel.MouseWheel += ScrollPanel_MouseWheel;
        }

        private void ScrollPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            // scrollButtonEx is a child of scrollPanel and scrolls with the content. Moving it
            // back to Y 0 of the visible area keeps the track in place.
            this.scrollButtonEx.Location = new Point(this.scrollButtonEx.Location.X, 0);
            // AutoScrollPosition.Y reads as zero or negative, so it is negated to get the offset
            // and then scaled to the track. For example, 252 px scrolled in a 504 px label with a
            // 126 px track puts the thumb at 63.
            m_scrollPosition.Y = (int)((-this.scrollPanel.AutoScrollPosition.Y) * 1f/copyRightLabel.Height * scrollButtonEx.Height);
        }

        public void SetServiceVersion(string version)
        {
            this.appVersion.Text = version;
        }

        private void scrollButtonEx_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Brush brush = null;
            if (m_isScrollButtonClicked)
            {
                brush = new SolidBrush(Color.White);
            }
            else
            {
                brush = new SolidBrush(NECommonUtil.s_controlScollButtonColor);
            }

            // Draws a 4 px wide bar with 2 px rounded corners, centred in the track. With the 20
            // px track, x = (20 − 4) / 2 = 8. The bar starts at m_scrollPosition.Y and is
            // m_scrollCurrentHeight long.
            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(new Rectangle((scrollButtonEx.Width - 4)/2, m_scrollPosition.Y, 4, m_scrollCurrentHeight), 2, true, true, true, true))
            {
                e.Graphics.FillPath(brush, path);
            }
        }

        private void scrollPanel_Scroll(object sender, ScrollEventArgs e)
        {
            Point location = this.scrollButtonEx.Location;
            location.Y = this.scrollPanel.AutoScrollPosition.Y;
            this.scrollButtonEx.Location = location;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Add WS_EX_COMPOSITED style
                CreateParams cp = base.CreateParams;
                // Composited painting of all child controls keeps the thumb and text from
                // flickering while they repaint during scrolling.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        private void scrollButtonEx_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (e.Button == MouseButtons.Left)
            {
                // Only a press on the thumb starts a drag, with 5 px of slack above and below.
                // Presses elsewhere are handled on release in MouseUp.
                if (e.Location.Y >= m_scrollPosition.Y -5 && e.Location.Y <= m_scrollPosition.Y + m_scrollCurrentHeight +5)
                {
                    // Cursor.Position is in screen coordinates, so the drag delta does not depend
                    // on where scrollButtonEx sits.
                    m_mouseY = Cursor.Position.Y;
                    m_scrollFirstY = -this.scrollPanel.AutoScrollPosition.Y;
                    m_isScrollButtonClicked = true;
                    scrollButtonEx.Refresh();
                    pb.Focus();
                }
            }
        }
        private void scrollButtonEx_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.m_isScrollButtonClicked = false;
                scrollButtonEx.Refresh();
                // A release over the thumb only ends the drag. A release above or below it pages
                // the content 100 px in that direction.
                if (e.Location.Y >= (m_scrollPosition.Y - 5) && e.Location.Y <= (m_scrollCurrentHeight + m_scrollPosition.Y + 5))
                {
                }
                else
                {
                    Point point = new Point();
                    if (e.Location.Y <= m_scrollPosition.Y - 5)
                    {
                        point = new Point(this.scrollPanel.AutoScrollPosition.X, this.scrollPanel.AutoScrollPosition.Y);
                        // The getter is negative but the setter takes a positive offset, so the
                        // value is negated before stepping. At offset 200, a click above sets 100
                        // and a click below sets 300.
                        point.Y = -point.Y - 100;
                    }
                    else
                    {
                        point = new Point(this.scrollPanel.AutoScrollPosition.X, this.scrollPanel.AutoScrollPosition.Y);
                        point.Y = -point.Y + 100;
                    }

                    this.scrollPanel.AutoScrollPosition = point;
                    point = new Point(this.scrollButtonEx.Location.X, 0);
                    this.scrollButtonEx.Location = point;
                    this.m_scrollPosition.Y = (int)((-this.scrollPanel.AutoScrollPosition.Y) * 1f/copyRightLabel.Height * scrollButtonEx.Height);
                    scrollButtonEx.Refresh();
                }
            }
        }

        private void scrollButtonEx_MouseMove(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Focus();
            if (m_isScrollButtonClicked)
            {
                int deltaY = Cursor.Position.Y - m_mouseY;
                Point point = new Point(this.scrollPanel.AutoScrollPosition.X, this.scrollPanel.AutoScrollPosition.Y);
                // Content moves four pixels for each pixel of mouse travel, counted from the
                // offset saved at the press. Moving the cursor 10 px down from offset 40 sets 80.
                point.Y = m_scrollFirstY + 4 * deltaY;
                scrollPanel.AutoScrollPosition = point;
                point = new Point(this.scrollButtonEx.Location.X, 0);
                this.scrollButtonEx.Location = point;
                this.m_scrollPosition.Y = (int)((-this.scrollPanel.AutoScrollPosition.Y) * 1f / copyRightLabel.Height * scrollButtonEx.Height);
                scrollButtonEx.Refresh();
            }
        }

        private void NEAbout_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Each time the panel is shown, the thumb, the drag origin and the scroll offset
                // return to the top, so an earlier position does not carry over.
                this.m_scrollPosition = new Point();
                this.m_scrollFirstY = 0;
                this.scrollPanel.AutoScrollPosition = new Point(0);
                this.scrollButtonEx.Location = new Point(this.scrollButtonEx.Location.X, 0);
            }
            Refresh();
        }

        private void copyRightLabel_MouseEnter(object sender, EventArgs e)
        {
            // Making the panel the active control lets wheel input go to it while the pointer is
            // over the notice, which drives ScrollPanel_MouseWheel.
            this.ActiveControl = this.scrollPanel;
        }
    }
}
