using System;
using Newtonsoft.Json;

namespace NetExtender.Settings
{
    /// <summary>
    /// The settings the service keeps. LoadProperties takes them from the queryProperties reply;
    /// each setter changes one value and saves the whole set back with saveProperties. Readers get
    /// a copy, so any thread may read, even before the first reply (then the defaults).
    /// </summary>
    internal class Properties
    {
        private static readonly Properties s_instance = new Properties();
        private readonly object m_lock = new object();
        private PropertyArgs m_propertyArgs = new PropertyArgs();

        private Properties()
        {
        }

        public static Properties Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// property is the data member of the reply: the PropertyArgs members, flat, with proxyConfig
        /// and packetCaptureConfig as objects. Missing members keep their defaults; text that does
        /// not parse leaves the current settings unchanged.
        /// </summary>
        public void LoadProperties(string property)
        {
            PropertyArgs args;
            try
            {
                args = JsonConvert.DeserializeObject<PropertyArgs>(property, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            }
            catch (Exception e)
            {
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NEProperties, "Cannot parse properties:" + e.Message);
                return;
            }

            if (args != null)
            {
                lock (m_lock)
                {
                    m_propertyArgs = args;
                }
            }
        }

        public PropertyArgs GetProperties()
        {
            lock (m_lock)
            {
                return m_propertyArgs.DeepCopy();
            }
        }

        public void SetAutoConnectAtStartup(bool value) => Save(args => args.autoConnectAtStartup = value);
        public void SetAutoStartUI(bool value) => Save(args => args.autoStartUI = value);
        public void SetAutoDisplayUI(bool value) => Save(args => args.autoDisplayUI = value);
        public void SetMinimizeAfterConnected(bool value) => Save(args => args.minimizeAfterConnected = value);
        public void SetMinimizeWhenClose(bool value) => Save(args => args.minimizeWhenClose = value);
        public void SetDisableAutoUpgrade(bool value) => Save(args => args.disableAutoUpgrade = value);
        public void SetDomainScript(bool value) => Save(args => args.domainScript = value);
        public void SetHideDomainScript(bool value) => Save(args => args.hideDomainScript = value);
        public void SetConnectedScript(bool value) => Save(args => args.connectedScript = value);
        public void SetHideConnectedScript(bool value) => Save(args => args.hideConnectedScript = value);
        public void SetDisconnectedScript(bool value) => Save(args => args.disconnectedScript = value);
        public void SetHideDisconnectedScript(bool value) => Save(args => args.hideDisconnectedScript = value);
        public void SetExcludeLocalNetwork(bool value) => Save(args => args.excludeLocalNetwork = value);
        public void SetMTU(string value) => Save(args => args.mtu = value);
        public void SetAllowConnectBeforeLogin(bool value) => Save(args => args.allowConnectBeforeLogin = value);
        public void SetUseBrowserForSAML(bool value) => Save(args => args.useDefaultBrowserForSAML = value);
        public void SetEnableDebugLog(bool value) => Save(args => args.enableDebugLog = value);
        public void SetPacketCaptureEnable(bool value) => Save(args => args.packetCaptureConfig.packetCaptureEnable = value);
        public void SetClearCaptureWhenExit(bool value) => Save(args => args.packetCaptureConfig.clearWhenExit = value);
        public void SetCaptureCacheEnable(bool value) => Save(args => args.packetCaptureConfig.enableCache = value);
        public void SetProxyConfig(ProxyConfig value) => Save(args => args.proxyConfig = new ProxyConfig(value));

        /// <summary>
        /// An unchanged value sends nothing, so pages that report a value on refill cause no save.
        /// </summary>
        private void Save(Action<PropertyArgs> change)
        {
            PropertyArgs args;
            lock (m_lock)
            {
                args = m_propertyArgs.DeepCopy();
                change(args);
                if (args.ObjectEqual(m_propertyArgs))
                {
                    return;
                }
                m_propertyArgs = args;
            }

            MessageHandler.Instance.GenerateSavePropertiesMsg(JsonConvert.SerializeObject(args)).SendVpnMessage(3000);
        }
    }
}
