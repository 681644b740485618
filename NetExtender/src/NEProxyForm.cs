using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NetExtender.Properties;
using NetExtender.Settings;

namespace NetExtender
{
    /// <summary>
    /// The proxy page. The fields are edited freely; Save reports "true" or the first problem
    /// ("serverrequire", "portrequire", "port") through ccProxySaveEvent, and the caller then
    /// takes GetCurrentProxy. Cancel asks the caller to reload the stored settings.
    /// </summary>
    public class NEProxyForm : UserControl
    {
        private const string TYPE_SYSTEM = "system";
        private const string TYPE_PAC = "pacurl";
        private const string TYPE_MANUAL = "manual";

        /// <summary>
        /// Starts as an empty config, so GetCurrentProxy has a base even before InitFromProperties
        /// has run.
        /// </summary>
        private ProxyConfig m_proxy = new ProxyConfig();
        private string m_type = TYPE_SYSTEM;
        /// <summary>
        /// Every radio must be added through AddRadio, because SelectType and UpdateEnable reach
        /// radios only through this map.
        /// </summary>
        private Dictionary<NEClientRadiobox, string> m_radioType = new Dictionary<NEClientRadiobox, string>();
        /// <summary>
        /// The Paint handler draws a border only around the boxes listed here, so each textbox must
        /// come from AddTextbox.
        /// </summary>
        private List<NEClientTextbox> m_textboxes = new List<NEClientTextbox>();

        private NEClientCheckbox enableCheckbox;
        private NEClientTextbox pacTextbox;
        private NEClientTextbox serverTextbox;
        private NEClientTextbox portTextbox;
        private NEClientTextbox userNameTextbox;
        private NEClientTextbox passwordTextbox;
        private NEClientTextbox bypassTextbox;

        public delegate void ccProxySaveDel(object sender, StringEventArgs e);
        public event ccProxySaveDel ccProxySaveEvent;
        public delegate void ccProxyReloadDel(object sender, EventArgs e);
        public event ccProxyReloadDel ccProxyReloadEvent;

        public NEProxyForm()
        {
            InitializeComponent();
        }

        internal void InitFromProperties(ProxyConfig proxy)
        {
            // Kept as the base for GetCurrentProxy, so members this page does not show are saved
            // unchanged.
            m_proxy = proxy;
            enableCheckbox.userChecked = proxy.proxyEnable;
            pacTextbox.UserText = proxy.pacURL ?? "";
            serverTextbox.UserText = proxy.hostname ?? "";
            portTextbox.UserText = proxy.port ?? "";
            userNameTextbox.UserText = proxy.username ?? "";
            passwordTextbox.UserText = proxy.password ?? "";
            bypassTextbox.UserText = proxy.bypassString ?? "";
            // A stored type other than pacurl or manual, including null, is shown as system.
            SelectType(proxy.type == TYPE_PAC || proxy.type == TYPE_MANUAL ? proxy.type : TYPE_SYSTEM);
        }

        /// <summary>
        /// The shown values over the loaded config, so members the page does not show (the proxy
        /// file path) are kept.
        /// </summary>
        internal ProxyConfig GetCurrentProxy()
        {
            ProxyConfig proxy = new ProxyConfig(m_proxy);
            proxy.proxyEnable = enableCheckbox.userChecked;
            proxy.type = m_type;
            proxy.pacURL = pacTextbox.UserText.Trim();
            proxy.hostname = serverTextbox.UserText.Trim();
            proxy.port = portTextbox.UserText.Trim();
            // User name and password are not trimmed, unlike the other fields, so spaces at either
            // end are saved as typed.
            proxy.username = userNameTextbox.UserText;
            proxy.password = passwordTextbox.UserText;
            proxy.bypassString = bypassTextbox.UserText.Trim();
            return proxy;
        }

        /// <summary>
        /// Only an enabled manual proxy needs a server and a port from 1 to 65535.
        /// </summary>
        private string CheckProxy()
        {
            ProxyConfig proxy = GetCurrentProxy();
            // A disabled proxy, or the system or PAC type, passes with no checks at all, even with
            // an empty PAC URL.
            if (proxy.proxyEnable && proxy.type == TYPE_MANUAL)
            {
                // The fields were trimmed in GetCurrentProxy, so a server made only of spaces
                // counts as missing.
                if (proxy.hostname == "")
                {
                    return "serverrequire";
                }
                if (proxy.port == "")
                {
                    return "portrequire";
                }
                int port;
                // A value that is not a number, or is out of range ("0" or "70000", for example),
                // gives "port".
                if (!int.TryParse(proxy.port, out port) || port < 1 || port > 65535)
                {
                    return "port";
                }
            }
            return "true";
        }

        private void SelectType(string type)
        {
            // m_type is set before the radios change, so if checking a radio raises its select
            // event, the handler in AddRadio finds the type already equal and does not call
            // SelectType again.
            m_type = type;
            foreach (KeyValuePair<NEClientRadiobox, string> kvp in m_radioType)
            {
                if (kvp.Value != type)
                {
                    kvp.Key.userReset = true;
                }
                else if (!kvp.Key.userChecked)
                {
                    kvp.Key.userChecked = true;
                }
            }
            UpdateEnable();
        }

        private void UpdateEnable()
        {
            bool enable = enableCheckbox.userChecked;
            foreach (NEClientRadiobox radio in m_radioType.Keys)
            {
                radio.userEnable = enable;
            }
            // The PAC box is enabled only for the PAC type, and the five manual boxes only for the
            // manual type, and both only while the proxy is enabled.
            pacTextbox.Enabled = enable && m_type == TYPE_PAC;
            serverTextbox.Enabled = portTextbox.Enabled = userNameTextbox.Enabled = passwordTextbox.Enabled = bypassTextbox.Enabled = enable && m_type == TYPE_MANUAL;
            Invalidate();
        }

        private void saveButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            if (ccProxySaveEvent != null)
            {
                // The page never stores anything itself. A subscriber must act on "true" and treat
                // any other value as an error key.
                ccProxySaveEvent(this, new StringEventArgs(CheckProxy()));
            }
        }

        private void cancelButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            if (ccProxyReloadEvent != null)
            {
                ccProxyReloadEvent(this, EventArgs.Empty);
            }
        }

        private void NEProxyForm_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            using (Pen pen = new Pen(NECommonUtil.s_controlNormalBorderColor, 1))
            {
                foreach (NEClientTextbox textbox in m_textboxes)
                {
                    // The border sits one pixel outside the box. For example, a 308×23 box at
                    // (220,229) gets a 310×25 rectangle at (219,228).
                    Rectangle rect = new Rectangle(textbox.Left - 1, textbox.Top - 1, textbox.Width + 2, textbox.Height + 2);
                    using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, 2, true, true, true, true))
                    {
                        e.Graphics.DrawPath(pen, path);
                    }
                }
            }
        }

        private void AddLabel(string text, int x, int y, Font font, Color color)
        {
            Controls.Add(new Label { AutoSize = true, Font = font, ForeColor = color, Location = new Point(x, y), Text = text });
        }

        private void AddRadio(string name, string text, int y, string type)
        {
            NEClientRadiobox radio = new NEClientRadiobox { BackColor = Color.Transparent, Location = new Point(48, y), Name = name, Size = new Size(480, 22) };
            radio.userText = text;
            radio.ccRadioBoxSelectEvent += (sender, e) =>
            {
                // Only a radio turning on changes the type. An uncheck, or a check of the current
                // type, is ignored.
                if (e.m_checked && m_type != type)
                {
                    SelectType(type);
                }
            };
            m_radioType.Add(radio, type);
            Controls.Add(radio);
        }

        /// <summary>
        /// A label at x=83 and its box at x=220, or the box alone at x=83 when text is null.
        /// </summary>
        private NEClientTextbox AddTextbox(string name, string text, int y, int width)
        {
            if (text != null)
            {
                AddLabel(text, 83, y + 2, NECommonUtil.m_nunitoRegular14, NECommonUtil.s_controlPanelForeColor);
            }
            NEClientTextbox textbox = new NEClientTextbox { AutoScaleMode = AutoScaleMode.None, BackColor = NECommonUtil.s_controlPropertyBackColor, Location = new Point(text != null ? 220 : 83, y), Name = name, Size = new Size(width, 23) };
            m_textboxes.Add(textbox);
            Controls.Add(textbox);
            return textbox;
        }

        private void AddButton(string name, string text, int x, NEClientButton.ccBtnMouseUpDel handler)
        {
            // Buttons sit at y=440, below the last box, which ends at 385+23=408.
            NEClientButton button = new NEClientButton { AutoScaleMode = AutoScaleMode.None, BackColor = Color.Transparent, buttonColor = NECommonUtil.s_formTopBackColor, buttonEvent = true, buttonFocusEnable = false, buttonType = NEClientButton.ButtonType.normalEmpty, Location = new Point(x, 440), Margin = new Padding(0), Name = name, Size = new Size(120, 35), TabStop = false };
            button.buttonText = text;
            button.buttonFont = NECommonUtil.m_nunitoRegular14;
            button.ccMouseUpEvent += handler;
            Controls.Add(button);
        }

        /// <summary>
        /// Controls use fixed pixel positions, and auto-scaling is off, so the page must stay at
        /// its fixed size of 640×520.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AddLabel(Localization.ProxyTitle, 4, 4, NECommonUtil.m_nunitoBold28, NECommonUtil.s_controlPanelForeColor);
            enableCheckbox = new NEClientCheckbox { BackColor = Color.Transparent, Location = new Point(48, 53), Name = "proxyEnableCheckbox", Size = new Size(480, 22) };
            enableCheckbox.userText = Localization.EnableProxy;
            enableCheckbox.ccCheckBoxSelectEvent += (sender, e) => UpdateEnable();
            Controls.Add(enableCheckbox);

            AddRadio("systemRadio", Localization.GetSysProxy, 95, TYPE_SYSTEM);
            AddRadio("pacRadio", Localization.ConfigurationProxy, 129, TYPE_PAC);
            pacTextbox = AddTextbox("pacTextbox", null, 159, 445);
            AddRadio("manualRadio", Localization.UseProxyServer, 197, TYPE_MANUAL);
            serverTextbox = AddTextbox("serverTextbox", Localization.Server, 229, 308);
            portTextbox = AddTextbox("portTextbox", Localization.Port, 261, 80);
            userNameTextbox = AddTextbox("userNameTextbox", Localization.Username, 293, 190);
            passwordTextbox = AddTextbox("passwordTextbox", Localization.Password, 325, 190);
            AddLabel(Localization.BypassProxy, 83, 361, NECommonUtil.m_nunitoRegular14, NECommonUtil.s_controlPanelForeColor);
            bypassTextbox = AddTextbox("bypassTextbox", null, 385, 445);
            portTextbox.UserNumber = true;
            passwordTextbox.UserPassword = true;

            AddButton("saveButton", Localization.Save, 48, saveButton_ccMouseUpEvent);
            AddButton("cancelButton", Localization.Cancel, 188, cancelButton_ccMouseUpEvent);

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            DoubleBuffered = true;
            MaximumSize = new Size(640, 520);
            MinimumSize = new Size(640, 520);
            Name = "NEProxyForm";
            Size = new Size(640, 520);
            Paint += NEProxyForm_Paint;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
