/*
 * Hosts the property pages of the client: a column of six labels on the left selects which of six
 * page controls, all stacked at the same spot, is shown. Settings are loaded once through
 * InitProperties into the shared Properties store, and a snapshot of them (m_propertyArgs) fills
 * each page when it is shown. Changes raised by the pages are written back to the store and the
 * snapshot is read again. Only the packet-capture on/off change is passed on to the owner through
 * ccPropertiesChangeEvent. Showing this control sends a query-properties message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NetExtender.NEBasicControl;
using NetExtender.Settings;

namespace NetExtender
{
    public partial class NEProperties : UserControl
    {
        /// <summary>
        /// Both handlers come from static Instance members, so other code that uses the same
        /// members shares their state.
        /// </summary>
        private readonly MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
        private readonly NetExtender.Settings.Properties m_properties = NetExtender.Settings.Properties.Instance;
        /// <summary>
        /// Starts as an empty PropertyArgs, so GetCurrentProperties and the page refills have an
        /// object to use before InitProperties has run.
        /// </summary>
        private PropertyArgs m_propertyArgs = new PropertyArgs();

        private List<NEClientControlLabel> m_controlLabelList;
        private LabelEventArgs.ControlType m_controType;
        /// <summary>
        /// m_pageDictionary and m_pageAction must hold the same six keys; CommonDisplayPage looks
        /// up the action after checking only the page dictionary.
        /// </summary>
        private Dictionary<LabelEventArgs.ControlType, UserControl> m_pageDictionary;
        private Dictionary<LabelEventArgs.ControlType, Action> m_pageAction;

        public delegate void ccPropertiesChangeDel(object sender, PropertiesEventArgs e);

        public event ccPropertiesChangeDel ccPropertiesChangeEvent;

        public NEProperties()
        {
            // InitLabelList must come after InitializeComponent, because it stores references to
            // the designer-created labels and pages, which are null until then.
            InitializeComponent();

            InitLabelList();

            // All pages sit at the same location, so every page except the settings page is
            // hidden, making it the one shown at start.
            neProxyForm.Hide();

            neScriptsForm.Hide();

            nePacketCaptureForm.Hide();

            neConnectSettingsForm.Hide();

            neDiagnosticsForm.Hide();

            settingsLeftLabel.UserSelect = true;

            // Matches the shown page, so a later CommonDisplayPage(settings) only refills the page
            // instead of hiding and showing it.
            m_controType = LabelEventArgs.ControlType.settings;
        }

        private void InitLabelList()
        {
            m_controlLabelList = new List<NEClientControlLabel>();
            m_pageAction = new Dictionary<LabelEventArgs.ControlType, Action>();

            m_controlLabelList.Add(settingsLeftLabel);
            m_controlLabelList.Add(connectSettingsLabel);
            m_controlLabelList.Add(scriptLeftLabel);
            m_controlLabelList.Add(proxyLeftLabel);
            m_controlLabelList.Add(captureLabel);
            m_controlLabelList.Add(diagnosticsLabel);

            m_pageDictionary = new Dictionary<LabelEventArgs.ControlType, UserControl>();
            m_pageDictionary.Add(LabelEventArgs.ControlType.proxy, neProxyForm);
            m_pageDictionary.Add(LabelEventArgs.ControlType.settings, neSettingsForm);
            m_pageDictionary.Add(LabelEventArgs.ControlType.scripts, neScriptsForm);
            m_pageDictionary.Add(LabelEventArgs.ControlType.capture, nePacketCaptureForm);
            m_pageDictionary.Add(LabelEventArgs.ControlType.connectsettings, neConnectSettingsForm);
            m_pageDictionary.Add(LabelEventArgs.ControlType.diagnostics, neDiagnosticsForm);

            m_pageAction.Add(LabelEventArgs.ControlType.proxy, InitProxyControlForm);
            m_pageAction.Add(LabelEventArgs.ControlType.settings, InitSettingsForm);
            m_pageAction.Add(LabelEventArgs.ControlType.scripts, InitScriptsForm);
            m_pageAction.Add(LabelEventArgs.ControlType.capture, InitCaptureForm);
            m_pageAction.Add(LabelEventArgs.ControlType.connectsettings, InitConnectSettingsForm);
            m_pageAction.Add(LabelEventArgs.ControlType.diagnostics, InitDiagnosticsForm);
        }

        /// <summary>
        /// The string is handed to LoadProperties, and the snapshot taken afterwards fills every
        /// page, whether or not it is currently visible.
        /// </summary>
        public void InitProperties(string property)
        {
            m_properties.LoadProperties(property);
            m_propertyArgs = m_properties.GetProperties();

            InitProxyControlForm();
            InitSettingsForm();
            InitScriptsForm();
            InitCaptureForm();
            InitConnectSettingsForm();
            InitDiagnosticsForm();
        }

        private void InitProxyControlForm()
        {
            neProxyForm.InitFromProperties(m_propertyArgs.proxyConfig);
        }

        private void InitSettingsForm()
        {
            neSettingsForm.InitFromProperties(m_propertyArgs);
        }

        private void InitScriptsForm()
        {
            neScriptsForm.InitFromProperties(m_propertyArgs);
        }

        private void InitCaptureForm()
        {
            nePacketCaptureForm.InitFromProperties(m_propertyArgs.packetCaptureConfig);
        }

        private void InitConnectSettingsForm()
        {
            neConnectSettingsForm.InitFromProperties(m_propertyArgs);
        }

        /// <summary>
        /// The diagnostics page takes nothing from the snapshot, but it keeps an entry in
        /// m_pageAction so that page switching treats all six pages the same way.
        /// </summary>
        private void InitDiagnosticsForm()
        {
            return;
        }

        /// <summary>
        /// Returns the snapshot last read back from the store, which is refreshed after each page
        /// change and each proxy reload.
        /// </summary>
        internal PropertyArgs GetCurrentProperties()
        {
            return m_propertyArgs;
        }

        /// <summary>
        /// Switching pages hides all six, refills the chosen one from the snapshot and then shows
        /// it. For example, with settings showing, proxy hides every page, runs
        /// InitProxyControlForm, then shows neProxyForm. Choosing the page already shown only
        /// refills it.
        /// </summary>
        public void CommonDisplayPage(LabelEventArgs.ControlType type)
        {
            if (m_controType != type)
            {
                // Updated before the lookup, so a type with no page leaves every page hidden and
                // is still remembered as current.
                m_controType = type;

                foreach (KeyValuePair<LabelEventArgs.ControlType, UserControl> keyValuePair in m_pageDictionary)
                {
                    keyValuePair.Value.Hide();
                }

                if (m_pageDictionary.ContainsKey(type))
                {
                    m_pageAction[type]();
                    m_pageDictionary[type].Show();
                }
            }
            else
            {
                // Looks up the action directly, so the type must be one of the six keys here.
                m_pageAction[type]();
            }
        }

        private void LeftLabel_ccClickEvent(object sender, LabelEventArgs e)
        {
            // Clears the selection on every other label, leaving the clicked label's state
            // untouched, then switches the page.
            foreach (NEClientControlLabel ccControl in m_controlLabelList)
            {
                if (ccControl.UserControlType != e.Data)
                {
                    ccControl.UserSelect = false;
                }
            }

            CommonDisplayPage(e.Data);
        }

        private void LeftLabel_ccHoverEvent(object sender, LabelEventArgs e)
        {
            // Clears the hover state on every label except the one now hovered.
            foreach (NEClientControlLabel ccControl in m_controlLabelList)
            {
                if (ccControl.UserControlType != e.Data)
                {
                    ccControl.UserHover = false;
                }
            }
        }

        /// <summary>
        /// The proxy page reports its outcome as a string code: "true" saves the proxy and
        /// confirms; "port", "portrequire" and "serverrequire" show an error; any other string does
        /// nothing.
        /// </summary>
        private void neProxyForm_ccProxySaveEvent(object sender, StringEventArgs e)
        {
            if (e.m_string == "true")
            {
                // The snapshot's proxyConfig is set directly rather than by reading the store
                // again, so the snapshot and the store receive the same value.
                m_propertyArgs.proxyConfig = neProxyForm.GetCurrentProxy();
                m_properties.SetProxyConfig(m_propertyArgs.proxyConfig);

                MainForm.ShowMessageForm(Properties.Localization.ChangesSaved, NEFloatingMsg.FloatingType.Save);
            }
            else if (e.m_string == "port")
            {
                MainForm.ShowMessageForm(Properties.Localization.PortInvalid, NEFloatingMsg.FloatingType.Error);
            }
            else if (e.m_string == "portrequire")
            {
                MainForm.ShowMessageForm(Properties.Localization.PortRequire, NEFloatingMsg.FloatingType.Error);
            }
            else if (e.m_string == "serverrequire")
            {
                MainForm.ShowMessageForm(Properties.Localization.ServerRequire, NEFloatingMsg.FloatingType.Error);
            }
        }

        private void neProxyForm_ccProxyReloadEvent(object sender, EventArgs e)
        {
            // Reads the store again and refills four pages; the connect-settings page is not
            // refilled here, and the diagnostics page takes nothing from the snapshot.
            m_propertyArgs = m_properties.GetProperties();

            InitProxyControlForm();
            InitSettingsForm();
            InitScriptsForm();
            InitCaptureForm();
        }

        /// <summary>
        /// Each change is written to the stored settings at once, and m_propertyArgs is read back
        /// from them, so GetCurrentProperties and the page refills have the change.
        /// </summary>
        private void nePropertyForms_ccCommonChangeEvent(object sender, PropertiesEventArgs e)
        {
            // Each case writes one setting, with e.m_checked for switches and e.m_value for mtu. A
            // type with no case writes nothing, but the snapshot is still read again below.
            switch (e.m_type)
            {
                case PropertiesEventArgs.ControlType.autoConnect:
                    m_properties.SetAutoConnectAtStartup(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.autoStartUI:
                    m_properties.SetAutoStartUI(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.displayUI:
                    m_properties.SetAutoDisplayUI(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.minimizeAfterConnected:
                    m_properties.SetMinimizeAfterConnected(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.minimizeWhenClose:
                    m_properties.SetMinimizeWhenClose(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.domainScript:
                    m_properties.SetDomainScript(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.hideDomainScript:
                    m_properties.SetHideDomainScript(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.connectedScript:
                    m_properties.SetConnectedScript(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.hideConnectedScript:
                    m_properties.SetHideConnectedScript(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.disconnectedScript:
                    m_properties.SetDisconnectedScript(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.hideDisconnectedScript:
                    m_properties.SetHideDisconnectedScript(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.enablePacketCapture:
                    m_properties.SetPacketCaptureEnable(e.m_checked);

                    // Only this change is passed on to the owner, as a new PropertiesEventArgs
                    // that carries the same checked value and an empty string.
                    if (ccPropertiesChangeEvent != null)
                    {
                        ccPropertiesChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.enablePacketCapture, e.m_checked, ""));
                    }
                    break;

                case PropertiesEventArgs.ControlType.clearWhenExit:
                    m_properties.SetClearCaptureWhenExit(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.enableCaptureCache:
                    m_properties.SetCaptureCacheEnable(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.excludeLocalNetwork:
                    m_properties.SetExcludeLocalNetwork(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.mtu:
                    m_properties.SetMTU(e.m_value);
                    break;

                case PropertiesEventArgs.ControlType.disableAutoUpgrade:
                    m_properties.SetDisableAutoUpgrade(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.allowConnectBeforeLogin:
                    m_properties.SetAllowConnectBeforeLogin(e.m_checked);
                    break;

                case PropertiesEventArgs.ControlType.useDefaultBrowserForSAML:
                    m_properties.SetUseBrowserForSAML(e.m_checked);
                    break;
            }
            m_propertyArgs = m_properties.GetProperties();
        }

        private void NEProperties_MouseEnter(object sender, EventArgs e)
        {
            // When the pointer enters this control's own background, no label can be under it, so
            // the hover state is cleared on all of them.
            foreach (NEClientControlLabel ccControl in m_controlLabelList)
            {
                ccControl.UserHover = false;
            }
        }


        protected override CreateParams CreateParams
        {
            get
            {
                // Adds one extended-style bit to the parameters from the base class, keeping every
                // style the base already set.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        private void NEProperties_VisibleChanged(object sender, EventArgs e)
        {
            // Runs only when the control becomes visible, not when it is hidden, so each showing
            // sends one query.
            if (Visible)
            {
                m_vpnMsgHandler.GenerateQueryPropertiesMsg().SendVpnMessage(3000);
            }
        }
    }
}
