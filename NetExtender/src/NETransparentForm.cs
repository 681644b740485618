/*
 * A borderless dimming overlay form with rounded bottom corners that can draw one centred white
 * message. Callers show it with ShowTransparentForm. SaveLastShowStatus paired with
 * ShowLastTransparentForm remembers whether the overlay was visible and later restores that state.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NetExtender
{
    public partial class NETransparentForm : Form
    {
        private string m_string = "";
        private bool m_showString = false;
        private bool m_lastShowStatus;
        private bool m_lastShowStatusSaved = false;
        public NETransparentForm()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            this.DoubleBuffered = true;
            this.BackColor = Color.FromArgb(230, 0, 0, 0);
            TransparencyKey = Color.FromArgb(230, 0, 0, 0);
            SetFormRoundRectRgn(this, 16);
        }

        public void SetFormOpacity(double opacity)
        {
            Opacity = opacity;
        }

        public static void SetFormRoundRectRgn(Form form, int rgnRadius)
        {
            int hRgn = 0;
            // The region starts rgnRadius above the form, so the top corner arcs fall outside the
            // window and only the bottom corners look rounded. With 16, each corner ellipse is
            // 16×16 and the top arcs lie between y −16 and −8.
            hRgn = NECommonUtil.CreateRoundRectRgn(0, -rgnRadius, form.Width, form.Height, rgnRadius, rgnRadius);
            NECommonUtil.SetWindowRgn(form.Handle, hRgn, true);
            NECommonUtil.DeleteObject(hRgn);
        }

        public void SaveLastShowStatus()
        {
            this.m_lastShowStatus = this.Visible;
            this.m_lastShowStatusSaved = true;
        }

        public void ShowLastTransparentForm()
        {
            // Does something only after a save. The flag is cleared afterwards, so a second call
            // without a new save changes nothing.
            if (this.m_lastShowStatus && this.m_lastShowStatusSaved)
            {
                Refresh();
                this.Show();
            }
            else if (!this.m_lastShowStatus && this.m_lastShowStatusSaved)
            {
                Hide();
            }
            this.m_lastShowStatusSaved = false;
        }

        public void ShowTransparentForm(string showString = "")
        {
            if (string.IsNullOrEmpty(showString))
            {
                // An empty or null string only turns the text off; the previous m_string is kept
                // but not drawn.
                m_showString = false;
            }
            else
            {
                m_showString = true;
                m_string = showString;
            }

            Refresh();
            this.Show();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.m_showString)
            {
                Size size = TextRenderer.MeasureText(this.m_string, NECommonUtil.m_nunitoBold28);
                // Text wider than the form minus 100 px is drawn into a box half its width plus 60
                // and twice its height, so DrawString wraps it onto two lines. On a 1000 px form,
                // text 1100 px wide gets a box 610 px wide at x = 195.
                if (size.Width > this.Width - 100)
                {
                    Rectangle rectangle = new Rectangle(Point.Empty, size);
                    rectangle.Width = rectangle.Width / 2 + 60;
                    rectangle.Height = rectangle.Height * 2;
                    rectangle.Location = new Point((Width - rectangle.Width) / 2, (Height - rectangle.Height) / 2);
                    e.Graphics.DrawString(this.m_string, NECommonUtil.m_nunitoBold28, new SolidBrush(Color.White), rectangle);
                }
                else
                {
                    // Shorter text is centred on one line: 400 px of text on a 1000 px form starts
                    // at x = 300.
                    e.Graphics.DrawString(this.m_string, NECommonUtil.m_nunitoBold28, new SolidBrush(Color.White), (Width - size.Width)/2, (Height - size.Height) / 2);
                }
            }
            base.OnPaint(e);
        }
    }
}
