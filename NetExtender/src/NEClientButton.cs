/*
 * Draws a rounded, custom-painted button and reports clicks through ccMouseUpEvent.
 * ButtonPnl_Paint picks a fill and border from buttonType and the pressed flag, and adds a dashed
 * inner ring while the control has keyboard focus. The mouse handlers are wired by the designer to
 * the panel, the table layout and the label alike, so pressing anywhere on the button behaves the
 * same. Each handler updates m_mouseDown, fixes the label colour for redEmpty and invalidates the
 * panel. A left release over the button, or an Enter or Control key-up, raises ccMouseUpEvent,
 * provided buttonEvent is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D; 

namespace NetExtender
{
    public partial class NEClientButton : UserControl
    {
        /// <summary>
        /// Fill colour for normalEmpty, and for redEmpty while not pressed; the other styles paint
        /// with fixed NECommonUtil colours.
        /// </summary>
        private Color m_color = Color.FromArgb(74, 75, 84);

        /// <summary>
        /// When false, the dashed focus ring is not drawn, and a Return key-up is marked handled
        /// without raising ccMouseUpEvent.
        /// </summary>
        private bool m_focusEnable = true;
        /// <summary>
        /// Gates ccMouseUpEvent for both mouse release and key-up; the pressed look still changes
        /// when this is false.
        /// </summary>
        private bool m_buttonEvent = true;
        /// <summary>
        /// Set on a non-right press and cleared on release, on leave and on Enter or Control
        /// key-up; ButtonPnl_Paint reads it to choose the pressed colours.
        /// </summary>
        private bool m_mouseDown;
        private bool m_focus;
        private ButtonType m_type = ButtonType.normalFull;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public string buttonText
        {
            set
            {
                // Goes through NECommonUtil.UpdateControlText rather than assigning m_ccBtn.Text
                // directly; the getter reads back whatever text that helper left on the label.
                setBtnText(value);
                m_ccBtn.Invalidate();
            }
            get
            {
                return m_ccBtn.Text;
            }
        }
        public ButtonType buttonType
        {
            set
            {
                m_type = value;
                // Only redEmpty gets red label text here; while that style is pressed the mouse
                // handlers switch the text to white and back.
                if (m_type == ButtonType.redEmpty)
                {
                    m_ccBtn.ForeColor = NECommonUtil.s_controlRedBorderColor;
                }
                ButtonPnl.Invalidate();
            }
            get
            {
                return m_type;
            }
        }
        public Color buttonColor
        {
            set
            {
                m_color = value;
                // The colour is read only in ButtonPnl_Paint, so the panel must be repainted to
                // show it.
                ButtonPnl.Invalidate();
            }

            get
            {
                return m_color; 
            }
        }

        public Font buttonFont
        {
            set
            {
                m_ccBtn.Font = value;
                ButtonPnl.Invalidate();
            }
        }
        public bool buttonEvent
        {
            get
            {
                return m_buttonEvent;
            }
            set
            {
                m_buttonEvent = value;
            }
        }
        public bool buttonFocusEnable
        {
            get
            {
                return m_focusEnable;
            }
            set
            {
                m_focusEnable = value;
            }
        }

        /// <summary>
        /// The sender is whichever control got the mouse event (label, table layout or panel), or
        /// this control for a key-up.
        /// </summary>
        public event ccBtnMouseUpDel ccMouseUpEvent;
        public NEClientButton()
        {
            InitializeComponent();
            
            //Set button font
            m_ccBtn.Font = NECommonUtil.m_nunitoRegular14;   

            // The panel fills the control and is the only drawing surface, so every visual change
            // calls ButtonPnl.Invalidate.
            this.ButtonPnl.Paint += ButtonPnl_Paint;
        }

        public void setBtnText(String btnText)
        {
            NECommonUtil.UpdateControlText(btnText, m_ccBtn);
        }

        private void ButtonPnl_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // The shape is inset by 2 px on each side so the 2 px border pen stays inside the
            // panel: at 227x35 it becomes (2,2,223,31).
            Rectangle rect = new Rectangle(Point.Empty, ButtonPnl.Size);
            rect.X += 2;
            rect.Y += 2;
            rect.Width -= 4;
            rect.Height -= 4;

            Brush brush = null;
            Pen pen = null;
            Pen focusPen = null;
            if (m_type == ButtonType.normalFull)
            {
                if (!m_mouseDown)
                {
                    brush = new SolidBrush(NECommonUtil.s_controlNormalFullColor);
                }
                else
                {
                    brush = new SolidBrush(NECommonUtil.s_controlSelectFullColor);
                }
            }
            else if(m_type == ButtonType.normalEmpty)
            {
                brush = new SolidBrush(m_color);
                if (!m_mouseDown)
                {
                    pen = new Pen(NECommonUtil.s_controlNormalBorderColor, 2f);
                }
                else
                {
                    pen = new Pen(NECommonUtil.s_controlSelectBorderColor, 2f);
                }           
            }
            else if (m_type == ButtonType.redEmpty)
            {              
                if (!m_mouseDown)
                {
                    brush = new SolidBrush(m_color);
                    pen = new Pen(NECommonUtil.s_controlRedBorderColor, 2f);
                }
                else
                {
                    brush = new SolidBrush(NECommonUtil.s_controlRedBorderColor);
                }
            }
            else if(m_type == ButtonType.redFull)
            {
                if (!m_mouseDown)
                {
                    brush = new SolidBrush(NECommonUtil.s_controlRedBorderColor);
                }
                else
                {
                    brush = new SolidBrush(NECommonUtil.s_controlSelectRedColor);
                }
            }

            // All four corners are rounded with radius 15; a style may set only a brush, only a
            // pen or both, hence the null checks.
            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, 15, true, true, true, true))
            { 
                if (brush != null)
                {
                    g.FillPath(brush, path);
                }
                if (pen != null)
                {
                    pen.EndCap = pen.StartCap = LineCap.Round;
                    g.DrawPath(pen, path);
                }    
            }

            //focus border
            if (m_focus && m_focusEnable)
            {
                // The focus ring sits a further 4 px inside the shape: (6,6,215,23) at the default
                // size.
                rect.X += 4;
                rect.Y += 4;
                rect.Width -= 8;
                rect.Height -= 8;

                // The focus pen is created only while not pressed, so the ring disappears for as
                // long as the button is held.
                if (!m_mouseDown)
                {
                    focusPen = new Pen(NECommonUtil.s_controlNormalBorderColor, 1f);
                    focusPen.DashStyle = DashStyle.Dash;
                }

                using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, 15, true, true, true, true))
                {
                    if (focusPen != null)
                    {
                        g.DrawPath(focusPen, path);
                    }
                }
            }
        }      

        private void m_ccBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Right presses are filtered by NECommonUtil.CheckRightClick, while MouseUp tests
            // MouseButtons.Right directly.
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }

            m_mouseDown = true;

            if(m_type == ButtonType.redEmpty)
            {
                m_ccBtn.ForeColor = System.Drawing.Color.White;
            }
            ButtonPnl.Invalidate();
        }

        private bool MouseIsOverControl(Control control)
        {
            // Cursor.Position is in screen coordinates; PointToClient maps it into the control's
            // own client rectangle for the hit test.
            return control.ClientRectangle.Contains(control.PointToClient(Cursor.Position));
        }
        private void ccBtn_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }

            m_mouseDown = false;
            if (m_type == ButtonType.redEmpty)
            {
                m_ccBtn.ForeColor = NECommonUtil.s_controlRedBorderColor;              
            }
            ButtonPnl.Invalidate();

            // The table layout fills the panel, so dragging off the button before releasing clears
            // the pressed look but raises no event.
            if (ccMouseUpEvent != null && m_buttonEvent && MouseIsOverControl(this.tableLayoutPanel1))
            {
                ccMouseUpEvent(sender, e);
            }
        }

        private void m_ccBtn_MouseLeave(object sender, EventArgs e)
        {
            // Restores the unpressed look when the pointer leaves while a button is held.
            if (m_mouseDown)
            {
                m_mouseDown = false;

                if (m_type == ButtonType.redEmpty)
                {
                    m_ccBtn.ForeColor = NECommonUtil.s_controlRedBorderColor;
                }
                ButtonPnl.Invalidate();
            }      
        }

        private void NEClientButton_Enter(object sender, EventArgs e)
        {
            // Enter and Leave track keyboard focus only to show or hide the dashed ring.
            this.m_focus = true;
            ButtonPnl.Invalidate();
        }

        private void NEClientButton_Leave(object sender, EventArgs e)
        {
            this.m_focus = false;
            ButtonPnl.Invalidate();
        }

        private void NEClientButton_KeyUp(object sender, KeyEventArgs e)
        {
            if (!m_focusEnable && e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                return;
            }

            // Keys.Enter and Keys.Return share a key code, so this matches Return when focus
            // drawing is enabled, and also the Control key; there is no pointer-position check on
            // this path.
            if ((e.KeyCode == Keys.Control || e.KeyCode == Keys.Enter))
            {
                m_mouseDown = false;

                if (m_type == ButtonType.redEmpty)
                {
                    m_ccBtn.ForeColor = NECommonUtil.s_controlRedBorderColor;
                }
                ButtonPnl.Invalidate();


                if (ccMouseUpEvent != null && m_buttonEvent)
                {
                    ccMouseUpEvent(sender, e);
                }    
            }
        }

        /// <summary>
        /// The four paint styles handled by ButtonPnl_Paint.
        /// </summary>
        public enum ButtonType
        {
            normalFull,
            normalEmpty,
            redFull,
            redEmpty
        }
	    /// <summary>
	    /// Signature of ccMouseUpEvent; the EventArgs passed is a MouseEventArgs or a KeyEventArgs.
	    /// </summary>
	    public delegate void ccBtnMouseUpDel(object sender, EventArgs e);
    }
}
