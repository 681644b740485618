/*
 * A label that paints its own text when Text splits on '|' into exactly three segments, using a
 * layout chosen by labelType; any other text, or the normal type, gets standard label painting.
 * TunnelAll draws the three segments on one line with the middle one bold italic. OTP and
 * Diagnostics stack the segments vertically, drawing the middle one in
 * NECommonUtil.s_controlNormalFullColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NetExtender.NEBasicControl
{
    class NEClientLabel : Label
    {
        /// <summary>
        /// Only the first three values have a custom layout; normal, the default, always uses base
        /// painting.
        /// </summary>
        public enum LabelType
        {
            TunnelAll = 0,
            OTP = 1,
            Diagnostics = 2,
            normal = 20
        }

        private LabelType m_type = LabelType.normal;

        public LabelType labelType
        {

            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
                // Invalidate schedules a repaint so the new layout shows up.
                this.Invalidate();
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            Point paintPoint = new Point(0, 0);
            // For example "a|b|c" gives three segments and is custom-painted, while "a|b",
            // "a|b|c|d" or text with no '|' falls back to base painting.
            string[] strText = this.Text.Split('|');
            if (strText.Length == 3)
            {
                if (m_type == LabelType.TunnelAll)
                {
                    Font font1 = new Font(this.Font, FontStyle.Italic);
                    Font font2 = new Font(this.Font, FontStyle.Bold | FontStyle.Italic);
                    Size size1 = TextRenderer.MeasureText(strText[0], font1);
                    Size size2 = TextRenderer.MeasureText(strText[1], font2);
                    Size size3 = TextRenderer.MeasureText(strText[2], font1);
                    Rectangle rect1 = new Rectangle(paintPoint, size1);
                    // Each following segment starts 8 px before the previous segment's measured
                    // right edge, which pulls the pieces together. For example, a first segment
                    // 100 px wide puts the second at x=92.
                    Rectangle rect2 = new Rectangle(rect1.Right - 8, rect1.Top, size2.Width, size2.Height);
                    Rectangle rect3 = new Rectangle(rect2.Right - 8, rect2.Top, size3.Width, size3.Height);

                    TextRenderer.DrawText(e.Graphics, strText[0], font1, rect1, this.ForeColor);
                    TextRenderer.DrawText(e.Graphics, strText[1], font2, rect2, this.ForeColor);
                    TextRenderer.DrawText(e.Graphics, strText[2], font1, rect3, this.ForeColor);
                }
                else if (m_type == LabelType.OTP)
                {
                    // The first segment is measured against the label's size with WordBreak, so it
                    // may wrap, and its height sets where the next segment starts.
                    Size size1 = TextRenderer.MeasureText(strText[0], this.Font, this.Size, TextFormatFlags.WordBreak);
                    Size size2 = TextRenderer.MeasureText(strText[1], this.Font);
                    Size size3 = TextRenderer.MeasureText(strText[2], this.Font);
                    Rectangle rect1 = new Rectangle(paintPoint, size1);
                    // Segments stack at y=0, y=rect1.Height and y=rect1.Height+rect2.Height. For
                    // example, heights of 30 and 15 put the third segment at y=45.
                    Rectangle rect2 = new Rectangle(rect1.Left, rect1.Height, size2.Width, size2.Height);
                    Rectangle rect3 = new Rectangle(rect2.Left, rect1.Height + rect2.Height, size3.Width, size3.Height);

                    TextRenderer.DrawText(e.Graphics, strText[0], this.Font, rect1, this.ForeColor, TextFormatFlags.WordBreak);
                    // The middle segment is drawn in s_controlNormalFullColor on an
                    // s_controlPanelBackColor background.
                    TextRenderer.DrawText(e.Graphics, strText[1], this.Font, rect2, NECommonUtil.s_controlNormalFullColor, NECommonUtil.s_controlPanelBackColor);
                    TextRenderer.DrawText(e.Graphics, strText[2], this.Font, rect3, this.ForeColor);
                }
                else if (m_type == LabelType.Diagnostics)
                {
                    Size size1 = TextRenderer.MeasureText(strText[0], this.Font, this.Size, TextFormatFlags.WordBreak);
                    // The middle segment wraps within the label's size and ends with an ellipsis
                    // if it still does not fit; the same flags are used when it is drawn.
                    Size size2 = TextRenderer.MeasureText(strText[1], this.Font, this.Size, TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak);
                    Size size3 = TextRenderer.MeasureText(strText[2], this.Font);
                    Rectangle rect1 = new Rectangle(paintPoint, size1);
                    Rectangle rect2 = new Rectangle(rect1.Left, rect1.Height, size2.Width, size2.Height);
                    Rectangle rect3 = new Rectangle(rect2.Left, rect1.Height + rect2.Height, size3.Width, size3.Height);

                    TextRenderer.DrawText(e.Graphics, strText[0], this.Font, rect1, this.ForeColor, TextFormatFlags.WordBreak);
                    TextRenderer.DrawText(e.Graphics, strText[1], this.Font, rect2, NECommonUtil.s_controlNormalFullColor, TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak);
                    TextRenderer.DrawText(e.Graphics, strText[2], this.Font, rect3, this.ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak);
                }
                else
                    base.OnPaint(e);
            }
            else
                base.OnPaint(e);
        }
    }
}
