/*
 * Builds a fixed-size page of six checkboxes under three headers and turns each checkbox's select
 * event into a settings-change event tagged with the setting that checkbox stands for.
 * InitializeComponent places every control through AddHeader and AddCheckbox and keeps each
 * checkbox in a field. InitFromProperties writes stored values into those fields, so it can only
 * run after the constructor has built them.
 */
using System.Drawing;
using System.Windows.Forms;
using NetExtender.Properties;
using NetExtender.Settings;

namespace NetExtender
{
    /// <summary>
    /// The general settings page: start-up, log-in and window behaviour, and auto-upgrade. Each
    /// checkbox change goes out through ccSettingsChangeEvent, and InitFromProperties loads the
    /// stored values back in.
    /// </summary>
    public class NESettingsForm : UserControl
    {
        private NEClientCheckbox autoConnectCheckbox;
        private NEClientCheckbox autoStartCheckbox;
        private NEClientCheckbox displayCheckbox;
        private NEClientCheckbox minimizeConnectedCheckbox;
        private NEClientCheckbox minimizeClosedCheckbox;
        private NEClientCheckbox disableUpgradeCheckbox;

        public delegate void ccSettingsChangeDel(object sender, PropertiesEventArgs e);
        public event ccSettingsChangeDel ccSettingsChangeEvent;

        public NESettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting a checkbox to a new value raises its event, which reports the same value back;
        /// the settings store sends nothing for an unchanged value.
        /// </summary>
        internal void InitFromProperties(PropertyArgs property)
        {
            autoConnectCheckbox.userChecked = property.autoConnectAtStartup;
            autoStartCheckbox.userChecked = property.autoStartUI;
            displayCheckbox.userChecked = property.autoDisplayUI;
            minimizeConnectedCheckbox.userChecked = property.minimizeAfterConnected;
            minimizeClosedCheckbox.userChecked = property.minimizeWhenClose;
            disableUpgradeCheckbox.userChecked = property.disableAutoUpgrade;
        }

        /// <summary>
        /// Draws the header's coloured marker as a 2 by 9 pixel bar at x 13, set 6 pixels below the
        /// header's top, just left of the text at x 21.
        /// </summary>
        private void AddHeader(string text, int y)
        {
            Controls.Add(new Label { BackColor = NECommonUtil.s_controlNormalFullColor, Location = new Point(13, y + 6), Size = new Size(2, 9) });
            Controls.Add(new Label { AutoSize = true, Font = NECommonUtil.m_nunitoBold14, ForeColor = NECommonUtil.s_controlPanelNormalForeColor, Location = new Point(21, y), Text = text });
        }

        private NEClientCheckbox AddCheckbox(string name, string text, int y, PropertiesEventArgs.ControlType type)
        {
            NEClientCheckbox checkbox = new NEClientCheckbox();
            checkbox.BackColor = Color.Transparent;
            checkbox.Location = new Point(48, y);
            checkbox.Name = name;
            checkbox.Size = new Size(480, 22);
            checkbox.userText = text;
            // The event field is read when the checkbox fires, not when the handler is attached.
            // Listeners added after the constructor therefore still get changes, and with no
            // listener the change is dropped.
            checkbox.ccCheckBoxSelectEvent += (sender, e) =>
            {
                if (ccSettingsChangeEvent != null)
                {
                    ccSettingsChangeEvent(sender, new PropertiesEventArgs(type, e.m_checked, ""));
                }
            };
            Controls.Add(checkbox);
            return checkbox;
        }

        /// <summary>
        /// Rows sit 37 pixels apart, with 42 to 46 pixels before each new header.
        /// AutoScaleMode.None and equal minimum and maximum sizes keep these absolute positions on
        /// a 640 by 520 page.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Label nameLabel = new Label { AutoSize = true, Font = NECommonUtil.m_nunitoBold28, ForeColor = NECommonUtil.s_controlPanelForeColor, Location = new Point(4, 4), Text = Localization.SettingsTitle };
            Controls.Add(nameLabel);

            AddHeader(Localization.StartupComputer, 63);
            autoConnectCheckbox = AddCheckbox("autoConnectCheckbox", Localization.AutomaticallyConnect, 100, PropertiesEventArgs.ControlType.autoConnect);
            Controls.Add(new Label { AutoSize = true, Font = NECommonUtil.m_nunitoRegular12, ForeColor = NECommonUtil.s_controlLableForeColor, Location = new Point(72, 128), Text = Localization.ConnectAutoWithDefault });

            AddHeader(Localization.LoginToComputer, 170);
            autoStartCheckbox = AddCheckbox("autoStartCheckbox", Localization.AutomaticallyStart, 207, PropertiesEventArgs.ControlType.autoStartUI);
            displayCheckbox = AddCheckbox("displayCheckbox", Localization.DisplayNetExtender, 244, PropertiesEventArgs.ControlType.displayUI);

            AddHeader(Localization.UsingNetExtender, 290);
            minimizeConnectedCheckbox = AddCheckbox("minimizeConnectedCheckbox", Localization.MinimizeWhenConnected, 327, PropertiesEventArgs.ControlType.minimizeAfterConnected);
            minimizeClosedCheckbox = AddCheckbox("minimizeClosedCheckbox", Localization.MinimizeWhenClosed, 364, PropertiesEventArgs.ControlType.minimizeWhenClose);
            disableUpgradeCheckbox = AddCheckbox("disableUpgradeCheckbox", Localization.DisableAutoUpgrade, 401, PropertiesEventArgs.ControlType.disableAutoUpgrade);

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            DoubleBuffered = true;
            MaximumSize = new Size(640, 520);
            MinimumSize = new Size(640, 520);
            Name = "NESettingsForm";
            Size = new Size(640, 520);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
