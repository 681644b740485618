/*
 * Settings panel for packet capture with three checkboxes: enable capture, clear on exit, and use
 * a capture cache. InitFromProperties loads their states from a PacketCaptureConfig. The two
 * sub-options can only be changed while capture is enabled. Each user change raises
 * ccPacketCaptureChangeEvent with the setting it touched and its new checked state.
 */
using NetExtender.Properties;
using System.ComponentModel;
using System.Windows.Forms;
using NetExtender.Settings;

namespace NetExtender
{
    public class NEPacketCaptureForm : UserControl
    {
        private IContainer components;

        private Label nameLabel;
        private NEClientCheckbox enableCheckbox;
        private NEClientCheckbox clearCheckbox;
        private NEClientCheckbox cacheCheckbox;

        /// <summary>
        /// Subscribers get a PropertiesEventArgs naming which of the three settings changed and its
        /// new value.
        /// </summary>
        public delegate void ccPacketCaptureChangeDel(object sender, PropertiesEventArgs e);
        public event ccPacketCaptureChangeDel ccPacketCaptureChangeEvent;

        /// <summary>
        /// Localized text replaces the designer defaults, so it must come after InitializeComponent
        /// creates the controls.
        /// </summary>
        public NEPacketCaptureForm()
        {
            InitializeComponent();
            this.nameLabel.Text = Localization.PacketCaptureTitle;
            this.enableCheckbox.userText = Localization.EnablePacketCapture;
            this.clearCheckbox.userText = Localization.ClearWhenExit;
            this.cacheCheckbox.userText = Localization.EnableCaptureCache;
        }

        /// <summary>
        /// Copies the three saved flags into the checkboxes and enables the two sub-options only
        /// when capture itself is enabled.
        /// </summary>
        internal void InitFromProperties(PacketCaptureConfig config)
        {
            this.enableCheckbox.userChecked = config.packetCaptureEnable;
            this.clearCheckbox.userChecked = config.clearWhenExit;
            this.cacheCheckbox.userChecked = config.enableCache;
            if (config.packetCaptureEnable)
            {
                this.clearCheckbox.userEnable = true;
                this.cacheCheckbox.userEnable = true;
            }
            else
            {
                this.clearCheckbox.userEnable = false;
                this.cacheCheckbox.userEnable = false;
            }
        }

        /// <summary>
        /// Follows the enable box: clearing it locks the two sub-options, and checking it unlocks
        /// them. It then reports the new enable state.
        /// </summary>
        private void enableCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            if (!e.m_checked)
            {
                this.clearCheckbox.userEnable = false;
                this.cacheCheckbox.userEnable = false;
            }
            else
            {
                this.clearCheckbox.userEnable = true;
                this.cacheCheckbox.userEnable = true;
            }
            // The event is raised only when it has at least one subscriber.
            if (ccPacketCaptureChangeEvent != null)
            {
                ccPacketCaptureChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.enablePacketCapture, e.m_checked, ""));
            }
        }

        private void clearCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            if (ccPacketCaptureChangeEvent != null)
            {
                ccPacketCaptureChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.clearWhenExit, e.m_checked, ""));
            }
        }

        private void cacheCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            if (ccPacketCaptureChangeEvent != null)
            {
                ccPacketCaptureChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.enableCaptureCache, e.m_checked, ""));
            }
        }

        /// <summary>
        /// Releases designer-owned components only on an explicit dispose, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 640 by 520 layout and wires each checkbox's select event to its
        /// handler; the title text set here is later overwritten by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.enableCheckbox = new NEClientCheckbox();
            this.clearCheckbox = new NEClientCheckbox();
            this.cacheCheckbox = new NEClientCheckbox();
            this.SuspendLayout();

            //nameLabel
            //
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F,
                System.Drawing.FontStyle.Bold);
            this.nameLabel.ForeColor = System.Drawing.Color.White;
            this.nameLabel.Location = new System.Drawing.Point(4, 4);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(243, 29);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "PACKET CAPTURE";

            //enableCheckbox
            //
            this.enableCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.enableCheckbox.Location = new System.Drawing.Point(48, 53);
            this.enableCheckbox.Name = "enableCheckbox";
            this.enableCheckbox.Size = new System.Drawing.Size(400, 22);
            this.enableCheckbox.TabIndex = 1;
            this.enableCheckbox.userChecked = false;
            this.enableCheckbox.userEnable = true;
            this.enableCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.enableCheckbox_ccCheckBoxSelectEvent);

            //clearCheckbox
            //
            this.clearCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.clearCheckbox.Location = new System.Drawing.Point(83, 97);
            this.clearCheckbox.Name = "clearCheckbox";
            this.clearCheckbox.Size = new System.Drawing.Size(280, 22);
            this.clearCheckbox.TabIndex = 2;
            this.clearCheckbox.userChecked = false;
            this.clearCheckbox.userEnable = true;
            this.clearCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.clearCheckbox_ccCheckBoxSelectEvent);

            //cacheCheckbox
            //
            this.cacheCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.cacheCheckbox.Location = new System.Drawing.Point(83, 141);
            this.cacheCheckbox.Name = "cacheCheckbox";
            this.cacheCheckbox.Size = new System.Drawing.Size(280, 22);
            this.cacheCheckbox.TabIndex = 3;
            this.cacheCheckbox.userChecked = false;
            this.cacheCheckbox.userEnable = true;
            this.cacheCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.cacheCheckbox_ccCheckBoxSelectEvent);

            //NEPacketCaptureForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cacheCheckbox);
            this.Controls.Add(this.clearCheckbox);
            this.Controls.Add(this.enableCheckbox);
            this.Controls.Add(this.nameLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(640, 520);
            this.MinimumSize = new System.Drawing.Size(640, 520);
            this.Name = "NEPacketCaptureForm";
            this.Size = new System.Drawing.Size(640, 520);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
