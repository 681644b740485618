/*
 * A custom radio button built from a picture box and a label, with the image and label color
 * chosen by ResetEnable from the checked and enabled flags. A click on the control, the picture or
 * the label can only select: while enabled it sets checked to true and raises
 * ccRadioBoxSelectEvent, so clicking a selected radio raises the event again. Deselecting is left
 * to the caller through userReset or userChecked, since the control holds no link to other radios.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetExtender.Properties;

namespace NetExtender
{
    public class NEClientRadiobox : UserControl
    {
        // Field(s).

        private bool m_checked;

        // Event(s).

        public delegate void ccRadioBoxSelectDel(object sender, CheckEventArgs e);
        public event ccRadioBoxSelectDel ccRadioBoxSelectEvent;

        // Constructor(s).

        public NEClientRadiobox()
        {
            this.InitializeComponent();

            label.Font = NECommonUtil.m_nunitoRegular14;
        }

        // Flag(s).

        private bool m_enable = true;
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
                // No equal-value guard: every assignment repaints and, while enabled, raises the
                // event even if the value is unchanged, with a new object as sender.
                m_checked = value;
                ResetEnable();
                if (m_enable == true && ccRadioBoxSelectEvent != null)
                {
                    ccRadioBoxSelectEvent(new object(), new CheckEventArgs(m_checked));
                }
            }
        }

        /// <summary>
        /// Write-only, and the assigned value is ignored: any assignment unchecks the radio and
        /// repaints without raising the event.
        /// </summary>
        public bool userReset
        {
            set
            {
                m_checked = false;
                ResetEnable();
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

        private void ResetEnable()
        {
            if (m_enable == true)
            {
                // Enable.

                if (m_checked == false)
                {
                    pictureBox.BackgroundImage = Resources.radioBig;
                }
                else
                {
                    pictureBox.BackgroundImage = Resources.radioBigSelect;
                }
                label.ForeColor = Color.White;

                Refresh();
            }
            else 
            {
                // Disable.

                if (m_checked == false)
                {
                    pictureBox.BackgroundImage = Resources.radioBig_disable;
                }
                else
                {
                    pictureBox.BackgroundImage = Resources.radioBigSelect_disable;
                }
                label.ForeColor = NECommonUtil.s_controlLableForeColor;

                Refresh();
            }
        }

        /// <summary>
        /// Right clicks are ignored, and a disabled radio ignores every click.
        /// </summary>
        private void NEClientRadiobox_Click(object sender, EventArgs e)
        {
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }

            if (m_enable == true)
            {
                // Sets true rather than toggling, so a second click keeps it selected and raises
                // the event again.
                m_checked = true;
                ResetEnable();
                if (ccRadioBoxSelectEvent != null)
                {
                    ccRadioBoxSelectEvent(sender, new CheckEventArgs(m_checked));
                }
            }
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            NEClientRadiobox_Click(sender, e);
        }

        private void label_Click(object sender, EventArgs e)
        {
            NEClientRadiobox_Click(sender, e);
        }

        private void NEClientRadiobox_Resize(object sender, EventArgs e)
        {
            // The picture is 7 pixels smaller than the height; at the default 22 high it is 15x15,
            // and the label becomes 191x22 at x=21.
            pictureBox.Size = new Size(Height - 7, Height - 7);

            label.Size = new Size(Width - Height, Height);
            label.Location = new Point(Height - 1, 1);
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
        private Label label;
        private PictureBox pictureBox;

        private void InitializeComponent()
        {
            label = new Label();
            pictureBox = new PictureBox();
            ((ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();
            // 
            // label
            // 
            label.Font = new Font("Nunito", 11F);
            label.ForeColor = Color.White;
            label.Location = new Point(21, 1);
            label.Name = "label";
            label.Size = new Size(189, 20);
            label.TabIndex = 1;
            label.Click += label_Click;
            // 
            // pictureBox
            // 
            pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox.BackgroundImage = Properties.Resources.radioBig;
            pictureBox.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBox.Location = new Point(0, 0);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(15, 15);
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            pictureBox.Click += pictureBox_Click;
            // 
            // NEClientRadiobox
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(label);
            Controls.Add(pictureBox);
            DoubleBuffered = true;
            Name = "NEClientRadiobox";
            Size = new Size(213, 22);
            Click += NEClientRadiobox_Click;
            Resize += NEClientRadiobox_Resize;
            ((ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
