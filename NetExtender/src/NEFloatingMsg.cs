/*
 * Shows a banner that fades in, stays for a while and then fades away, with a close button in its
 * corner. FadeIn and FadeOut render the message once into a bitmap through CreateTipImage.
 * startFade then adds two picture boxes (the full-size message and a 40x40 close square) and
 * starts a 15 ms timer. Each tick moves m_blend by 0.02 in m_blendDir, and both paint handlers
 * draw their cached bitmaps with alpha scaled by m_blend. Once the banner is fully opaque, ticks
 * count down m_displayTime. Running out of display time, reaching zero opacity or clicking close
 * calls stopFade(true), which can dispose the control and so raise ccFadeOutEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using NetExtender.Properties;

namespace NetExtender
{
    public partial class NEFloatingMsg : UserControl
    {
        /// <summary>
        /// GetDC and ReleaseDC are declared as user32 imports but nothing in this class calls them.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Static, so a FloatingSize assignment changes the width for every instance;
        /// CreateTipImage also reads it for its bitmap and text width.
        /// </summary>
        private static int MESSAGE_BOX_WIDTH = 828;
        private const int MESSAGE_BOX_HEIGHT = 60;
        private const int ICON_WIDTH = 40;
        /// <summary>
        /// Used both as the timer interval in milliseconds and as the icon's left and top margin in
        /// pixels.
        /// </summary>
        private const int MESSAGE_GRAP = 15;
        private const int CLOSE_WITH = 40;
        private const int RADIUS = 5;

        private Font m_textFont;
        private PictureBox m_messagePictureBox;
        private PictureBox m_closePictureBox;
        private Timer m_fadeTimer;
        /// <summary>
        /// Either 1.0 (fading in) or -1.0 (fading out); it sets the sign of each 0.02 step in
        /// fadeTimer_Tick.
        /// </summary>
        private double m_blendDir = 1.0;
        /// <summary>
        /// Remaining ticks at full opacity. startFade sets it to 2000 for Display (about 30 s at 15
        /// ms) and to 400 otherwise (about 6 s).
        /// </summary>
        private int m_displayTime = 10;

        public enum FloatingType
        {
            Error = 1,
            Save,
            Display
        }

        private String m_message = "";
        private Bitmap m_messagebmp;
        private Bitmap m_closeBmp;
        private Bitmap m_closeHighLightBmp;
        private FloatingType m_type = FloatingType.Error;

        /// <summary>
        /// Opacity from 0 to 1, used as the alpha multiplier when painting both picture boxes.
        /// </summary>
        private float m_blend;
        private bool m_hover;
        /// <summary>
        /// FadeIn always sets this; FadeOut takes it from the caller. stopFade(true) disposes the
        /// whole control when it is set.
        /// </summary>
        private bool m_disposeOnComplete;

        public event ccFadeOutDel ccFadeOutEvent;
        public NEFloatingMsg()
        {
            //message picturebox
            m_messagePictureBox = new PictureBox();
            m_messagePictureBox.BorderStyle = BorderStyle.None;
            m_messagePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            m_messagePictureBox.Paint += new PaintEventHandler(pbox_Paint);
            m_messagePictureBox.DoubleClick += NEFloatingMsg_DoubleClick;

            //close picturebox
            m_closePictureBox = new PictureBox();
            m_closePictureBox.BorderStyle = BorderStyle.None;
            m_closePictureBox.SizeMode = PictureBoxSizeMode.Normal;
            m_closePictureBox.Click += new EventHandler(closePictureBox_Click);
            m_closePictureBox.MouseHover += new EventHandler(closePictureBox_MouseHover);
            m_closePictureBox.MouseLeave += new EventHandler(closePictureBox_MouseLeave);
            m_closePictureBox.Paint += new PaintEventHandler(closePictureBox_Paint);

            m_textFont = NECommonUtil.m_nunitoRegular14;
            // Changing Size from the default runs OnResize, which builds the close bitmaps that
            // the UserType setter later disposes and replaces.
            Size = new Size(MESSAGE_BOX_WIDTH, MESSAGE_BOX_HEIGHT);

            m_fadeTimer = new Timer();
            m_fadeTimer.Interval = MESSAGE_GRAP;
            m_fadeTimer.Tick += new EventHandler(fadeTimer_Tick);
        }      

        public FloatingType UserType
        {
            get
            {
                return m_type;
            }
            set
            {
                // The close square's background colour depends on the type, so both close bitmaps
                // are rebuilt; this relies on OnResize having created them first.
                m_type = value;
                m_closeBmp.Dispose();
                m_closeHighLightBmp.Dispose();

                m_closeBmp = CreateCloseImage(false);
                m_closeHighLightBmp = CreateCloseImage(true);
            }
        }
        public int FloatingSize
        {
            set
            {
                MESSAGE_BOX_WIDTH = value;
                Size = new Size(MESSAGE_BOX_WIDTH, MESSAGE_BOX_HEIGHT);
            }
        }

        private  Bitmap CreateCloseImage(bool bHighLight)
        {
            Bitmap closeImg;
            if (bHighLight)
            {
                closeImg = new Bitmap(Resources.closeHighlight);
            }
            else
            {
                closeImg = new Bitmap(Resources.close);
            }

            // The bitmap matches the close picture box, 40x40 after OnResize, so it can be drawn
            // 1:1 in closePictureBox_Paint.
            Size bitmapSize = new Size(m_closePictureBox.Width, m_closePictureBox.Height);
            Rectangle rect = new Rectangle(Point.Empty, bitmapSize);

            Bitmap closebmp = new Bitmap(bitmapSize.Width, bitmapSize.Height);  
            Graphics g = null;
            try
            {
                g = Graphics.FromImage(closebmp);
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                Brush brush;
                // Same colour per type as the banner background in CreateTipImage, so the close
                // square blends into the banner.
                switch (m_type)
                {
                    case FloatingType.Error:
                        brush = new SolidBrush(NECommonUtil.s_controlFloatingWarnColor);
                        break;
                    case FloatingType.Save:
                        brush = new SolidBrush(NECommonUtil.s_controlFloatingSaveColor);
                        break;
                    case FloatingType.Display:
                    default:
                        brush = new SolidBrush(NECommonUtil.s_controlFloatingDisplayColor);
                        break;
                }
                // Only one corner flag is set, to match the banner's rounded corner where the
                // square sits.
                using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, RADIUS, false, true, false, false))
                {
                    if (brush != null)
                    {
                        g.FillPath(brush, path);
                    }
                }

                if (closeImg != null)
                {
                    g.DrawImageUnscaled(closeImg, rect.Location);
                }
                                                                                                   
                //flush
                g.Flush(FlushIntention.Sync);

                return closebmp;
            }
            finally
            {
                if (g != null) 
                {                    
                    g.Dispose(); 
                }
                
            }
        }

        /// <summary>
        /// Renders the whole banner (coloured rounded background, status icon and text) into one
        /// MESSAGE_BOX_WIDTH x 60 bitmap; contentBounds is set to that full rectangle.
        /// </summary>
        private Bitmap CreateTipImage(string text, ref Rectangle contentBounds)
        {
            Bitmap successOrFailImg;
            switch (m_type)
            {
                case FloatingType.Error:
                default:
                    // Error uses the failed icon, and Save and Display use the succeed icon.
                    successOrFailImg = new Bitmap(Resources.iconFailed);
                    break;
                case FloatingType.Save:
                case FloatingType.Display:
                    successOrFailImg = new Bitmap(Resources.iconSucceed);
                    break;
            }
           
            //Calculate position & size
            Size bitmapSize = new Size(MESSAGE_BOX_WIDTH, MESSAGE_BOX_HEIGHT);
            Rectangle iconRect = new Rectangle(MESSAGE_GRAP, MESSAGE_GRAP, ICON_WIDTH, ICON_WIDTH);
            // The text starts at x=55, just past the 15 px margin and the 40 px icon; with the
            // default width of 828 it is 828-40-40-15 = 733 px wide and 45 px tall.
            Rectangle textRect = new Rectangle(55, 18, MESSAGE_BOX_WIDTH - ICON_WIDTH - CLOSE_WITH - MESSAGE_GRAP, 45);
            Bitmap bmp = new Bitmap(bitmapSize.Width, bitmapSize.Height);
            contentBounds = new Rectangle(Point.Empty, bitmapSize);
            
            // move the text up when it does not fit on one line
            SizeF textSize = TextRenderer.MeasureText(text, m_textFont);
            // Text wider than 733 px or taller than 30 px is taken to wrap, so its top moves from
            // 18 to 10 to keep two lines centred.
            if (textSize.Width > textRect.Width || textSize.Height > 30)
            {
                textRect.Y -= 8;
            }


            Graphics g = null;
            Brush brush = null;
            Brush textBrush = null;

            try
            {
                g = Graphics.FromImage(bmp);
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;                
                switch (m_type)
                {
                    case FloatingType.Error:
                        brush = new SolidBrush(NECommonUtil.s_controlFloatingWarnColor);
                        break;
                    case FloatingType.Save:
                        brush = new SolidBrush(NECommonUtil.s_controlFloatingSaveColor);
                        break;
                    case FloatingType.Display:
                    default:
                        brush = new SolidBrush(NECommonUtil.s_controlFloatingDisplayColor);
                        break;
                }

                using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(contentBounds, RADIUS, true, true, true, true))
                {
                    if (brush != null)
                    {
                        g.FillPath(brush, path);
                    }
                }

                //draw status image
                if (successOrFailImg != null)
                {
                    g.DrawImageUnscaled(successOrFailImg, iconRect.Location);
                }

                //draw text
                if (text.Length > 0)
                {
                    textBrush = new SolidBrush(Color.White);
                    // A Display message of the form "a|b|c" draws a in white, b in bold highlight
                    // colour right after a's measured width, and c on the next line. At least two
                    // '|' separators are needed, because parts 0 to 2 are read.
                    if ((m_type == FloatingType.Display) && text.Contains("|"))
                    {
                        SolidBrush highlightBrush = new SolidBrush(NECommonUtil.s_controlNormalFullColor);
                        String[] tempText = text.Split('|');

                        Size labelSize = System.Windows.Forms.TextRenderer.MeasureText(tempText[0], m_textFont, textRect.Size, TextFormatFlags.WordBreak);
                        g.DrawString(tempText[0], m_textFont, textBrush, textRect.X, textRect.Y);
                        g.DrawString(tempText[1], NECommonUtil.m_nunitoBold14, highlightBrush, textRect.X + labelSize.Width, textRect.Y);
                        g.DrawString(tempText[2], m_textFont, textBrush, textRect.X, textRect.Y + labelSize.Height);                     
                    }
                    else
                    {
                        // Plain messages are drawn wrapped inside textRect.
                        g.DrawString(text, m_textFont, textBrush, textRect);
                    }                  
                }

                //flush
                g.Flush(FlushIntention.Sync);

                return bmp;
            }
            finally
            {
                if (g != null) { g.Dispose(); }
                if (brush != null) { brush.Dispose(); }
                if (textBrush != null) { textBrush.Dispose(); }
            }



        }

        public bool Faded
        {
            get
            {
                // True below half opacity; stopFade(true) keeps the picture boxes in the control
                // in that case.
                return m_blend < .5f;
            }
        }

        public void FadeIn(string message)
        {
            m_message = message;
            // FadeIn always restarts from transparent, whereas FadeOut continues from the current
            // m_blend.
            m_blend = 0.0f;
            // Stops the timer and frees the previous message bitmap before a new one is built.
            stopFade(false);
            createBitmaps(message);
            m_disposeOnComplete = true;

            startFade(1.0);
        }

        public void FadeOut(string message, bool disposeWhenDone)
        {
            stopFade(false);
            createBitmaps(message);
            m_disposeOnComplete = disposeWhenDone;

            startFade(-1.0);
        }

        private void createBitmaps(string message)
        {
            // The bounds that CreateTipImage returns are not used here; only the bitmap is kept.
            Rectangle contentBounds = new Rectangle();
                     
            m_messagebmp = CreateTipImage(message, ref contentBounds);            
        }

        private void fadeTimer_Tick(object sender, EventArgs e)
        {
            // For example, 50 ticks of +0.02 take m_blend from 0 to 1, about 750 ms at the 15 ms
            // interval.
            m_blend += (float)m_blendDir * 0.02f;

            bool cleanUp = false;

            // Reaching zero ends a fade-out.
            if (m_blend < 0)
            {
                cleanUp = true;
                m_blend = 0;
            }

            // Overshoot past 1 is clamped, and each such tick uses up one unit of display time;
            // every type counts down the same way. The control closes when the count goes below
            // zero, one tick after it reaches 0.
            if (m_blend > 1.0f)
            {
                switch (m_type)
                {
                    case FloatingType.Error:
                        m_displayTime--;
                        break;
                    case FloatingType.Save:
                    default:
                        {
                            m_displayTime--;
                        }
                        break;
                }
                if (m_displayTime < 0)
                {
                    cleanUp = true;
                }
                m_blend = 1.0f;
            }

            if (cleanUp)
            {
                stopFade(true);
                return;
            }

            // The picture boxes are redrawn only on ticks that continue, so they repaint with the
            // new m_blend.
            m_messagePictureBox.Invalidate();
            m_closePictureBox.Invalidate();
        }


        private void closePictureBox_Click(object sender, EventArgs e)
        {
            // Closing ends the fade at once, and disposes the control if FadeIn or FadeOut asked
            // for that.
            stopFade(true);
        }


        /// <summary>
        /// MouseHover fires only after the pointer rests, so the highlighted image appears with a
        /// short delay, on the next timer repaint.
        /// </summary>
        private void closePictureBox_MouseHover(object sender, EventArgs e)
        {
            m_hover = true;
        }

        private void closePictureBox_MouseLeave(object sender, EventArgs e)
        {
            m_hover = false;
        }


        private void closePictureBox_Paint(object sender, PaintEventArgs e)
        {
            //do fade work
            Rectangle rect = new Rectangle(0, 0, m_closePictureBox.Width, m_closePictureBox.Height);

            ColorMatrix colorMatrix = new ColorMatrix();
            ImageAttributes imageAttributes = new ImageAttributes();


            // Matrix33 scales the alpha channel, so m_blend 0.5 draws the close square at half
            // opacity.
            colorMatrix.Matrix33 = m_blend;
            imageAttributes.SetColorMatrix(colorMatrix);

            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

            if (m_hover)
            {
                e.Graphics.DrawImage(m_closeHighLightBmp, rect, 0, 0, m_closePictureBox.Width, m_closePictureBox.Height, GraphicsUnit.Pixel, imageAttributes);
            }
            else
            {
                e.Graphics.DrawImage(m_closeBmp, rect, 0, 0, m_closePictureBox.Width, m_closePictureBox.Height, GraphicsUnit.Pixel, imageAttributes);
            }
        }

        private void pbox_Paint(object sender, PaintEventArgs e)
        {
            // Under mono, re-creating the main window (ShowInTaskbar) leaves a banner made while
            // the window was in the tray marked as re-creating; disposing it then gives the message
            // box a new window, which asks for a paint after stopFade has freed the bitmap.
            if (m_messagebmp == null) { return; }
            //do fade work
            Rectangle rect = new Rectangle(0, 0, m_messagePictureBox.Width, m_messagePictureBox.Height);

            ColorMatrix colorMatrix = new ColorMatrix();
            ImageAttributes imageAttributes = new ImageAttributes();


            // Same alpha scaling as the close square, so the banner and its close button fade
            // together.
            colorMatrix.Matrix33 = m_blend;
            imageAttributes.SetColorMatrix(colorMatrix);
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.DrawImage(m_messagebmp, rect, 0, 0, m_messagePictureBox.Width, m_messagePictureBox.Height, GraphicsUnit.Pixel, imageAttributes);
            colorMatrix.Matrix33 = 1 - m_blend;
        }


        private void stopFade(bool complete)
        {
            // Disabling the timer first stops any further ticks while the state below is torn
            // down.
            m_fadeTimer.Enabled = false;

            if (complete)
            {               
                //let everything be recreated on next fadein
                if (!Faded)
                {
                    // The picture boxes are removed only when opacity is at least 0.5, that is
                    // when display time runs out or close is clicked while visible; startFade adds
                    // them back on the next fade.
                    Controls.Remove(m_messagePictureBox);
                    Controls.Remove(m_closePictureBox);
                }

                if (m_disposeOnComplete)
                {
                    // Dispose calls stopFade(false), raises ccFadeOutEvent and disposes the
                    // picture boxes and the timer.
                    Dispose();
                }
            }
            
            // The message bitmap is freed on every stop, so each fade must call createBitmaps
            // again, as FadeIn and FadeOut do.
            if (m_messagebmp != null) { m_messagebmp.Dispose(); m_messagebmp = null; }
        }

        private void startFade(double dir)
        {
            Controls.Add(m_messagePictureBox);
            Controls.Add(m_closePictureBox);
            // Index 0 is the top of the z-order, so the close square is drawn over the message
            // picture box it overlaps.
            Controls.SetChildIndex(m_closePictureBox, 0);
            Controls.SetChildIndex(m_messagePictureBox, 1);
            m_blendDir = dir;
            m_fadeTimer.Enabled = true;
            if (m_type == FloatingType.Display)
            {
                m_displayTime = 2000;
            }
            else
            {
                m_displayTime = 400;
            } 
            // Running one tick right away makes the first step and repaint happen without waiting
            // 15 ms for the timer.
            fadeTimer_Tick(this, EventArgs.Empty);
        }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }
        protected override void OnResize(EventArgs eventargs)
        {
            // The message box fills the control, and the close square is pinned at 40x40 to the
            // top-right corner; both close bitmaps are rebuilt at the new size.
            m_messagePictureBox.Size = ClientSize;
            m_closePictureBox.Size = new Size(CLOSE_WITH, CLOSE_WITH);
            m_closePictureBox.Location = new Point(Width - m_closePictureBox.Width , 0);
            m_closeBmp = CreateCloseImage(false);
            m_closeHighLightBmp = CreateCloseImage(true);
            base.OnResize(eventargs);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                stopFade(false);

                if(ccFadeOutEvent != null)
                {
                    // A new object stands as the sender, so handlers cannot identify the banner
                    // from it.
                    ccFadeOutEvent(new object(), new EventArgs());
                }

                m_messagePictureBox.Dispose();             
                m_closePictureBox.Dispose();

                m_fadeTimer.Dispose();
            }

            base.Dispose(disposing);
        }

        private void NEFloatingMsg_DoubleClick(object sender, EventArgs e)
        {
            // Only Display banners copy, and only while NetExtenderUtil.GetNetLogonStatus() is
            // false. The middle '|' segment (the bold part) goes to the clipboard, and any failure
            // is logged instead of thrown.
            if ((m_type == FloatingType.Display) && (!NetExtenderUtil.GetNetLogonStatus()))
            {
                try
                {
                    Clipboard.SetText(m_message.Split('|')[1]);
                }
                catch (System.Exception ex)
                {
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEMain,
                            String.Format("Can not copy to clipboard:{0}", ex.ToString()));
                }
            }
        }
        /// <summary>
        /// Signature of ccFadeOutEvent, which is raised once the banner is disposed.
        /// </summary>
        public delegate void ccFadeOutDel(object sender, EventArgs e);
    }

}
