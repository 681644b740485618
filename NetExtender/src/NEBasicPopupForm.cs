/*
 * Shows a borderless dark dialog with a custom-painted rounded frame and title band, OK and Cancel
 * buttons, a close glyph and an optional pending strip, configured through setter properties or
 * subclassed through the virtual button handlers. The constructor applies fonts and localized
 * texts and records the two button slots; each Resize re-anchors the buttons to the bottom-right
 * corner and refreshes those slots, which HideOKButtonAndMoveCancel reads. Dragging stores cursor
 * and form positions on a mouse-down inside the top 28 pixels and offsets the form on each move.
 * The OK, Cancel and close paths set DialogResult before closing, and a timer started on Load
 * cancels the dialog if it is still open.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NetExtender
{
    public partial class NEBasicPopupForm: Form
    {
        #region ********************Properties
        /// <summary>
        /// Passes straight through to the title label, so the getter returns exactly what was last
        /// set.
        /// </summary>
        public string titleText
        {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        public string OKButtonText
        {
            get { return NeOKButton.buttonText; }
            set { NeOKButton.buttonText = value; }
        }

        public string CancelButtonText
        {
            get { return NeCancelButton.buttonText; }
            set { NeCancelButton.buttonText = value; }
        }

        /// <summary>
        /// Setter only; true hides OK but leaves Cancel in its own slot, unlike
        /// HideOKButtonAndMoveCancel.
        /// </summary>
        public bool OKButtonHide
        {
            set { NeOKButton.Visible = !value; }
        }

        /// <summary>
        /// True moves Cancel into the OK slot, so it sits at the right edge, and hides OK; false
        /// puts Cancel back in its own slot and shows OK. Set it after the form reaches its final
        /// size, because each Resize moves Cancel back to its own slot.
        /// </summary>
        public bool HideOKButtonAndMoveCancel
        {
            set
            {
                if (value)
                {
                    NeCancelButton.Location = OKLocation;
                }
                else
                {
                    NeCancelButton.Location = CancelLocation;
                }
                NeOKButton.Visible = !value;
            }
        }

        public Point OKButtonLocation
        {
            get
            {
                return NeOKButton.Location;
            }
        }


        /// <summary>
        /// With false, an OK click only logs and raises callBackEvent, leaving the subscriber to
        /// decide when the form closes.
        /// </summary>
        public bool OKButtonAutoClose
        {
            set { m_autoClose = value; }
        }

        public bool OKButtonEvent
        {
            set { NeOKButton.buttonEvent = value; }
        }

        /// <summary>
        /// The strip starts hidden from the constructor; Resize stretches it across the full width
        /// just under the title band.
        /// </summary>
        public bool ShowPending
        {
            set { pendingPictureBox.Visible = value; }
        }

        public bool HideCancelButton
        {
            set { NeCancelButton.Visible = !value; }
        }
        #endregion

        /// <summary>
        /// Raised by an OK click with the OK button's sender and arguments, before the auto-close
        /// check.
        /// </summary>
        public delegate void CallBackBtnClickedDel(object sender, EventArgs e);
        public event CallBackBtnClickedDel callBackEvent;

        #region ********************Privates
        /// <summary>
        /// Defaults to true, so OK closes the form with DialogResult.OK unless OKButtonAutoClose
        /// turns this off.
        /// </summary>
        private bool m_autoClose = true;
        private bool m_dragging;
        /// <summary>
        /// Screen coordinates captured on mouse-down; each move offsets the form by the cursor's
        /// distance from this point.
        /// </summary>
        private Point dragCursorPoint;
        private Point dragFormPoint;
        /// <summary>
        /// Button slots, first copied from the designer locations in the constructor, then
        /// recomputed on each Resize.
        /// </summary>
        private Point CancelLocation;
        private Point OKLocation;
        private bool m_notClose = false;
        public bool NotClose { get => m_notClose; set => m_notClose = value; }
        #endregion

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so its handler can close the form
        /// directly.
        /// </summary>
        System.Windows.Forms.Timer m_openTimer = new System.Windows.Forms.Timer();

        public NEBasicPopupForm()
        {
             // Set before InitializeComponent so the style is already in place when the designer
             // assigns transparent back colours.
             this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();

            // Hooked after InitializeComponent, so the handler can rely on the form's size.
            this.Paint += new System.Windows.Forms.PaintEventHandler(Basic_Paint);

            TitleLabel.Font = NECommonUtil.m_nunitoRegular16;
            // Replaces the designer placeholder "Default Button" with localized texts.
            NeOKButton.buttonText = NetExtender.Properties.Localization.OK;
            NeOKButton.buttonFont = NECommonUtil.m_nunitoRegular14;

            NeCancelButton.buttonText = NetExtender.Properties.Localization.Cancel;
            NeCancelButton.buttonColor = NECommonUtil.s_formPopupBackColor;
            // Cancel is drawn as an empty button in the popup back colour, so it differs from the
            // filled OK button.
            NeCancelButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            NeCancelButton.buttonFont = NECommonUtil.m_nunitoRegular14;

            // Taken from the designer positions (OK at 362,299, Cancel at 254,299) until a Resize
            // replaces them.
            OKLocation = new Point(NeOKButton.Location.X, NeOKButton.Location.Y);
            CancelLocation = new Point(NeCancelButton.Location.X, NeCancelButton.Location.Y);

            pendingPictureBox.Hide();
        }

        /// <summary>
        /// Sets quality before base.OnPaint raises Paint, so Basic_Paint inherits the compositing
        /// and interpolation settings and then sets smoothing and pixel offset itself.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

            base.OnPaint(e);
        }

        /// <summary>
        /// Paints in three layers: the whole form as a rounded rectangle with radius 10 in the
        /// popup colour, then a 28-pixel title band rounded with radius 8, then a plain rectangle
        /// from y=10 to y=28. That last rectangle squares off the lower part of the band, so it
        /// meets the body with straight edges whatever corners the helper rounded.
        /// </summary>
        public void Basic_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Brush brush = new SolidBrush(NECommonUtil.s_formPopupBackColor);
            Pen broadPen = new Pen(NECommonUtil.s_controlNormalFullColor, 1);

            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(new Rectangle(0, 0, this.Width, this.Height), 10, true, true, true, true))
            {
                if (brush != null)
                {
                    g.FillPath(brush, path);
                }

                // 28 pixels matches the title label height and the drag zone in
                // NEBasicPopupForm_MouseDown.
                Rectangle rectTop = new Rectangle(0, 0, this.Width, 28);

                Brush topBrush = new SolidBrush(Color.FromArgb(63, 62, 71));

                using (GraphicsPath pathTop = NECommonUtil.GetRoundedRectangle(rectTop, 8, true, true, false, false))
                {
                    if (topBrush != null)
                    {
                        g.FillPath(topBrush, pathTop);
                    }
                }

                Rectangle rect = new Rectangle(0, 10, this.Width, 18);
                g.FillRectangle(topBrush, rect);
            }
        }

        /// <summary>
        /// Anchors the controls to the bottom-right corner. For a 500x400 form, OK goes to
        /// (500-21-92, 400-25-27) = (387, 348), Cancel to (387-21-92, 348) = (274, 348), and the
        /// close glyph to x=460. Cancel's spacing uses the OK button's width.
        /// </summary>
        public void NEBasicPopupForm_Resize(object sender, EventArgs e)
        {
            CloseLable.Location = new Point(this.Width - 40, CloseLable.Location.Y);

            NeOKButton.Location = new Point(this.Width - 21 - NeOKButton.Width, this.Height - 25 - NeOKButton.Height);
            OKLocation = new Point(NeOKButton.Location.X, NeOKButton.Location.Y);

            NeCancelButton.Location = new Point(NeOKButton.Location.X - 21 - NeOKButton.Width, NeOKButton.Location.Y);
            CancelLocation = new Point(NeCancelButton.Location.X, NeCancelButton.Location.Y);

            // The strip spans the full width at y=26, overlapping the last two pixels of the title
            // band.
            pendingPictureBox.Size = new Size(this.Width, pendingPictureBox.Height);
            pendingPictureBox.Location = new Point(0, 26);

            // Clips the window region to the same radius of 10 used to paint the frame, so the
            // corners outside the rounded shape are cut away.
            NECommonUtil.SetFormRoundRectRgn(this, 10);
        }

        /// <summary>
        /// Runs in a fixed order: log, raise callBackEvent, then close only when auto-close is on.
        /// Subscribers therefore run while the form is still open.
        /// </summary>
        public virtual void OKButton_ccBtnEvent(object sender, EventArgs e)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEUnknown, "Basic popup form's OK button is clicked");

            if (callBackEvent != null)
            {
                callBackEvent(sender, e);
            }

            if (m_autoClose)
            { 
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        public virtual void CancelButton_ccBtnEvent(object sender, EventArgs e)
        {
            NETraceLogs.Write(NETraceLogs.LogLevel.Debug, NETraceLogs.FormType.NEUnknown, "Basic popup form's cancel button is clicked");

            // Shares the close glyph's path, so both end with DialogResult.Cancel.
            CloseLable_Click(sender, e);
        }

        private void CloseLable_MouseHover(object sender, EventArgs e)
        {
            CloseLable.Image = global::NetExtender.Properties.Resources.closeHighlight;
        }

        private void CloseLable_MouseLeave(object sender, EventArgs e)
        {
            CloseLable.Image = global::NetExtender.Properties.Resources.close;
        }

        private void CloseLable_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Only the buttons and the close glyph are affected; dragging and the auto-cancel timer
        /// keep working.
        /// </summary>
        public void BasicFormEnable(bool enable)
        {
            NeOKButton.Enabled = enable;
            NeCancelButton.Enabled = enable;
            CloseLable.Enabled = enable;
        }

        /// <summary>
        /// This handler is also wired to the title label, so it converts Cursor.Position to form
        /// coordinates instead of using e.Location, which would be relative to the label.
        /// </summary>
        private void NEBasicPopupForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, this.Width, 28);
            if (rect.Contains(this.PointToClient(Cursor.Position)))
            {
                m_dragging = true;
                dragCursorPoint = System.Windows.Forms.Cursor.Position;
                dragFormPoint = this.Location;
            }
        }

        private void NEBasicPopupForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_dragging)
            {
                // Example: a mouse-down at screen point (300,200) with the form at (100,50), then
                // the cursor at (310,195), gives a difference of (10,-5) and moves the form to
                // (110,45).
                Point dif = Point.Subtract(System.Windows.Forms.Cursor.Position, new Size(dragCursorPoint));
                this.Location = Point.Add(dragFormPoint, new Size(dif));
            }
        }

        private void NEBasicPopupForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any mouse-up ends the drag, including one outside the title band.
            m_dragging = false;
        }

        private void NEBasicPopupForm_Load(object sender, EventArgs e)
        {
            //打开定时器 6分钟自动退出
            m_openTimer.Interval = 1000 * 60 * 6;
            // The Tick handler is attached here rather than in the constructor, so the countdown
            // starts when the form loads.
            m_openTimer.Tick += new EventHandler(m_openTimer_Tick);
            m_openTimer.Enabled = true;
        }

        private void m_openTimer_Tick(object sender, EventArgs e)
        {
            // Closes the dialog the same way as Cancel, so callers see DialogResult.Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void NEBasicPopupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including the timer's own, so no later tick can fire on a
            // closed form.
            m_openTimer.Stop();
        }

        //显示error信息，统一风格
        public void ShowErrorMessage(string message)
        {
            // Opens a separate modeless error popup placed relative to the main form, 20 pixels
            // right and 66 down, not relative to this popup. Show returns immediately.
            PopupForms.NEErrorPopupForm error = new PopupForms.NEErrorPopupForm();
            Point pt = MainForm.GetMainFormPosition();
            pt.X += 20;
            pt.Y += 66;
            error.Location = pt;
            error.SetMessage(message, NEFloatingMsg.FloatingType.Error);
            error.Show();
        }
    }
}
