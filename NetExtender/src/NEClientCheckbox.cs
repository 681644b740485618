/*
 * A custom check box built from a picture box and a label, whose image and label color follow two
 * flags: checked and enabled. Every state change goes through ResetEnable, which picks one of four
 * images and repaints. Clicks on the control, the picture or the label all go into one toggle
 * handler, which flips the state only while enabled and then raises ccCheckBoxSelectEvent. Setting
 * userChecked raises the same event only on a real change while enabled, and userRefresh re-raises
 * it for a checked, enabled box without changing state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetExtender.Properties;

namespace NetExtender
{
    public class NEClientCheckbox : UserControl
    {
        // Field(s).

        private bool m_checked;

        // Event(s).

        public delegate void ccCheckBoxSelectDel(object sender, CheckEventArgs e);
        public event ccCheckBoxSelectDel ccCheckBoxSelectEvent;

        // Constructor(s).

        public NEClientCheckbox()
        {
            this.InitializeComponent();

            // Replaces the font set in InitializeComponent, so it must run after that call, which
            // is also where label is created.
            label.Font = NECommonUtil.m_nunitoRegular14;
        }

        // Flag(s).

        private bool m_enable = true;
        /// <summary>
        /// Changes only the appearance and whether clicks toggle; it raises no event and leaves
        /// m_checked as it is.
        /// </summary>
        public bool userEnable
        {
            get { return m_enable; }
            set
            {
                m_enable = value;
                ResetEnable();
            }
        }

        public bool userChecked
        {
            get { return m_checked; }
            set 
            {
                // Assigning the current value does nothing: no repaint and no event. While
                // disabled the state still changes and the disabled image shows, but listeners are
                // not told.
                if (m_checked != value)
                {
                    m_checked = value;
                    ResetEnable();
                    if (m_enable && ccCheckBoxSelectEvent != null)
                    {
                        // The sender is a new object, not this control, so handlers cannot tell
                        // which box changed from sender.
                        ccCheckBoxSelectEvent(new object(), new CheckEventArgs(m_checked));
                    }
                }
            }
        }

        /// <summary>
        /// Write-only, and the assigned value is ignored: any assignment, true or false, raises the
        /// event only when the box is checked and enabled, so an unchecked box raises nothing.
        /// </summary>
        public bool userRefresh
        {
            set
            {
                if (m_checked == true &&
                    m_enable == true &&
                    ccCheckBoxSelectEvent != null)
                {
                    ccCheckBoxSelectEvent(new object(), new CheckEventArgs(m_checked));
                }
            }
        }

        public string userText
        {
            set 
            { 
                label.Text = value;
                label.Invalidate();
            }
        }

        public Font userFont
        {
            set 
            { 
                label.Font = value;
                label.Invalidate();
            }
        }

        // Event(s).

        private void NEClientCheckbox_Resize(object sender, EventArgs e)
        {
            // Keeps the picture square at the control's height and gives the label the rest of the
            // width; at the default 213x22 the picture becomes 22x22 and the label 191x22 at x=23.
            pictureBox.Size = new Size(Height, Height);

            label.Size = new Size(Width - Height, Height);
            label.Location = new Point(Height + 1, 1);
        }

        private void ResetEnable()
        {
            if (m_enable == true)
            {
                // Enable.

                if (m_checked == false)
                {
                    pictureBox.BackgroundImage = Resources.checkbox;
                }
                else
                {
                    pictureBox.BackgroundImage = Resources.checkboxSelect;
                }
                label.ForeColor = Color.White;

                Refresh();
            }
            else
            {
                // Disable.

                if (m_checked == false)
                {
                    pictureBox.BackgroundImage = Resources.checkbox_disable;
                }
                else
                {
                    pictureBox.BackgroundImage = Resources.checkboxSelect_disable;
                }
                label.ForeColor = NECommonUtil.s_controlLableForeColor;

                Refresh();
            }
        }

        /// <summary>
        /// Sender is whichever control was clicked (this control, the picture box or the label) and
        /// is passed on to the event unchanged.
        /// </summary>
        public void NEClientCheckbox_Click(object sender, EventArgs e)
        {
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }

            if (m_enable == true)
            {
                // Toggles the field directly, skipping userChecked's equal-value guard, so every
                // enabled left click raises the event.
                m_checked = !m_checked;
                ResetEnable();

                if (ccCheckBoxSelectEvent != null)
                {
                    ccCheckBoxSelectEvent(sender, new CheckEventArgs(m_checked));
                }
            }
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            NEClientCheckbox_Click(sender, e);
        }

        private void label_Click(object sender, EventArgs e)
        {
            NEClientCheckbox_Click(sender, e);
        }

        // Override(s).

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // InitializeComponent.
        private IContainer components;
        private PictureBox pictureBox;
        private Label label;

        private void InitializeComponent()
        {
            pictureBox = new PictureBox();
            label = new Label();
            ((ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();
            // 
            // pictureBox
            // 
            pictureBox.BackgroundImage = Properties.Resources.checkbox;
            pictureBox.BackgroundImageLayout = ImageLayout.None;
            pictureBox.Location = new Point(0, 1);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(20, 20);
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            pictureBox.Click += pictureBox_Click;
            // 
            // label
            // 
            label.Font = new Font("Nunito", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label.ForeColor = Color.White;
            label.Location = new Point(21, 1);
            label.Name = "label";
            label.Size = new Size(173, 20);
            label.TabIndex = 1;
            label.Click += label_Click;
            // 
            // NEClientCheckbox
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(label);
            Controls.Add(pictureBox);
            DoubleBuffered = true;
            Name = "NEClientCheckbox";
            Size = new Size(213, 22);
            Click += NEClientCheckbox_Click;
            Resize += NEClientCheckbox_Resize;
            ((ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
