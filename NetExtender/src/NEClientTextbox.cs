/*
 * A text input made of a TextBox and a Label laid over it: the label mirrors the text, as
 * asterisks in password mode, and replaces the box once UserFixed is set, giving a read-only
 * display. Text, mouse-down and key events from the inner controls are forwarded through the cc
 * events, with right clicks dropped. In number mode the KeyPress handler rejects non-digits and a
 * leading zero before forwarding. Both child controls are resized to the whole control on every
 * resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NetExtender
{
    public class NEClientTextbox : UserControl
    {
        // Event(s).

        public delegate void ccTextChangedDel(object sender, EventArgs e);
        public event ccTextChangedDel ccTextEvent;
        public delegate void ccMouseDownDel(object sender, MouseEventArgs e);
        public event ccMouseDownDel ccMouseDownEvent;
        public delegate void ccKeyUpDel(object sender, KeyEventArgs e);
        public event ccKeyUpDel ccKeyUpEvent;
        public delegate void ccKeyPressDel(object sender, KeyPressEventArgs e);
        public event ccKeyPressDel ccKeyPressEvent;

        // Constructor(s).

        public NEClientTextbox()
        {
            this.InitializeComponent();

            TextLabel.Font = NECommonUtil.m_nunitoRegular14;
            TextBox.Font = NECommonUtil.m_nunitoRegular14;

            NECommonUtil.SetControlRoundRectRgn(TextBox, 2);
            NECommonUtil.SetControlRoundRectRgn(TextLabel, 2);

            // The label starts hidden, so only the editable box shows until UserFixed is set.
            TextLabel.TabIndex = 0;
            TextLabel.Hide();
        }

        // Flag(s).

        private bool m_password;

        // Properties.

        public string UserText
        {
            get { return TextBox.Text; }
            set 
            { 
                // When the text differs, this raises TextChanged, which updates the label and
                // raises ccTextEvent before the lines below run.
                TextBox.Text = value;

                if (m_password == true)
                {
                    TextLabel.Text = "";
                    foreach (char c in value)
                    {
                        TextLabel.Text += '*';
                    }
                }
                else
                {
                    TextLabel.Text = value;   
                }
            }
        }

        // Flag(s).

        private bool m_number;

        // Properties.

        public bool UserFixed
        {
            // The value only sets TabStop: any assignment, even false, hides the box and shows the
            // label, and nothing here shows the box again.
            set 
            { 
                TabStop = !value;
                TextBox.Hide();
                TextBox.TabStop = !value;
                TextLabel.Show();
            }
        }

        /// <summary>
        /// Masks the box with '*' or, for false, with '\0', meaning no mask. Setting false leaves
        /// the label masked until the text next changes.
        /// </summary>
        public bool UserPassword
        {
            set 
            { 
               TextBox.PasswordChar = value ? '*' : '\0'; 
               m_password = value;

               if (m_password == true)
               {
                   string stringValue = TextLabel.Text;
                   TextLabel.Text = "";
                   foreach (char c in stringValue)
                   {
                       TextLabel.Text += '*';
                   }
               }
            }
        }

        /// <summary>
        /// Read only in TextBox_KeyPress, so pasted text or UserText can still put non-digits in
        /// the box.
        /// </summary>
        public bool UserNumber
        {
            set { m_number = value; }
        }

        public void NEDeselect()
        {
            TextBox.DeselectAll();
            Refresh();
        }

        // Override(s).

        private void NEClientTextbox_Resize(object sender, EventArgs e)
        {
            // TextLabel has fixed 190x25 minimum and maximum sizes, so only the box follows the
            // new size.
            TextBox.Size = Size;
            TextLabel.Size = Size;
        }

        // Event(s).

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Mirrors the box into the label; in password mode "abc" becomes "***".
            TextLabel.Text = m_password ? new string('*', TextBox.Text.Length) : TextBox.Text;

            if (ccTextEvent != null)
            {
                ccTextEvent(sender, e);
            }
        }

        /// <summary>
        /// All three mouse-down handlers share this logic; sender is whichever control was pressed.
        /// </summary>
        private void NEClientTextbox_MouseDown(object sender, MouseEventArgs e)
        {
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }
            
            if (ccMouseDownEvent != null)
            {
                ccMouseDownEvent(sender, e);
            }
        }

        private void TextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }
            
            if (ccMouseDownEvent != null)
            {
                ccMouseDownEvent(sender, e);
            }
        }

        private void TextLabel_MouseDown(object sender, MouseEventArgs e)
        {
            if (NECommonUtil.CheckRightClick(e))
            {
                return;
            }
            
            if (ccMouseDownEvent != null)
            {
                ccMouseDownEvent(sender, e);
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (ccKeyUpEvent != null)
            {
                ccKeyUpEvent(sender, e);
            }
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // In number mode only digits and control keys pass: "a" is blocked, "5" and Backspace
            // are not.
            if (m_number == true && !Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '\r' && e.KeyChar != '\n')
            {
                e.Handled = true;
            }

            // Blocks a '0' typed at caret position 0, so "0" or "07" cannot be typed as a leading
            // zero, while "10" can.
            if (m_number == true && (TextBox.SelectionStart == 0 && e.KeyChar == '0'))
            {
                e.Handled = true;
            }

            // Forwarded even when Handled is set, so listeners also see rejected keys and can
            // check e.Handled.
            if (ccKeyPressEvent != null)
            {
                ccKeyPressEvent(sender, e);
            }
        }

        private void NEClientTextbox_Leave(object sender, EventArgs e)
        {
            // Leaving the control moves the caret back to the start of the text.
            TextBox.SelectionStart = 0;
        }

        // Override (s).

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
        private Label TextLabel;
        private TextBox TextBox;

        private void InitializeComponent()
        {
            TextLabel = new Label();
            TextBox = new TextBox();
            SuspendLayout();
            // 
            // TextLabel
            // 
            TextLabel.AutoSize = true;
            TextLabel.BackColor = Color.FromArgb(60, 60, 60);
            TextLabel.Font = new Font("Microsoft Sans Serif", 10F);
            TextLabel.ForeColor = Color.FromArgb(146, 146, 146);
            TextLabel.Location = new Point(0, 0);
            TextLabel.MaximumSize = new Size(190, 25);
            TextLabel.MinimumSize = new Size(190, 25);
            TextLabel.Name = "TextLabel";
            TextLabel.Size = new Size(190, 25);
            TextLabel.TabIndex = 1;
            TextLabel.MouseDown += TextLabel_MouseDown;
            // 
            // TextBox
            // 
            TextBox.BackColor = Color.FromArgb(42, 42, 42);
            TextBox.BorderStyle = BorderStyle.None;
            TextBox.Font = new Font("Microsoft Sans Serif", 10F);
            TextBox.ForeColor = Color.White;
            TextBox.Location = new Point(0, 2);
            TextBox.Name = "TextBox";
            TextBox.Size = new Size(190, 16);
            TextBox.TabIndex = 2;
            TextBox.TextChanged += TextBox_TextChanged;
            TextBox.KeyPress += TextBox_KeyPress;
            TextBox.KeyUp += TextBox_KeyUp;
            TextBox.MouseDown += TextBox_MouseDown;
            // 
            // NEClientTextbox
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(42, 42, 42);
            Controls.Add(TextBox);
            Controls.Add(TextLabel);
            DoubleBuffered = true;
            Name = "NEClientTextbox";
            Size = new Size(190, 23);
            Leave += NEClientTextbox_Leave;
            MouseDown += NEClientTextbox_MouseDown;
            Resize += NEClientTextbox_Resize;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
