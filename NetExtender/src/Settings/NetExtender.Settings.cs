/*
 * Holds the program's settings in three mutable classes: PropertyArgs carries the top-level flags,
 * the MTU text and the connection version, and owns one ProxyConfig and one PacketCaptureConfig.
 * Each class has a clear method that sets its defaults, a copy constructor and an ObjectEqual that
 * compares every property by value. PropertyArgs passes each of these operations on to its two
 * nested objects, so a copy gets its own nested instances and equality compares their contents
 * rather than their references.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace NetExtender.Settings {
    internal class PropertyArgs {
        public bool autoConnectAtStartup { get; set; }

        public bool autoStartUI { get; set; }

        public bool autoDisplayUI { get; set; }

        public bool minimizeWhenClose { get; set; }

        public bool minimizeAfterConnected { get; set; }

        public bool domainScript { get; set; }

        public bool hideDomainScript { get; set; }

        public bool connectedScript { get; set; }

        public bool hideConnectedScript { get; set; }

        public bool disconnectedScript { get; set; }

        public bool hideDisconnectedScript { get; set; }

        public bool excludeLocalNetwork { get; set; }

        public bool disableAutoUpgrade { get; set; }

        /// <summary>
        /// Kept as text. clear sets it to an empty string, and ObjectEqual compares it as a string.
        /// </summary>
        public string mtu { get; set; }

        public bool useDefaultBrowserForSAML { get; set; }

        public bool allowConnectBeforeLogin { get; set; }

        public bool enableDebugLog { get; set; }

        /// <summary>
        /// clear sets this to 2, not 0.
        /// </summary>
        public int connectionVersion { get; set; }

        public ProxyConfig proxyConfig { get; set; }

        public PacketCaptureConfig packetCaptureConfig { get; set; }

        /// <summary>
        /// The nested objects must exist before clear runs, because clear calls their clear
        /// methods; with the order reversed this constructor would throw a NullReferenceException.
        /// </summary>
        public PropertyArgs() {
            proxyConfig = new ProxyConfig();
            packetCaptureConfig = new PacketCaptureConfig();
            clear();
        }

        /// <summary>
        /// Copies all twenty properties. args and both of its nested configs must be non-null, or
        /// the nested copy constructors throw. When a property is added, this constructor, clear
        /// and ObjectEqual all have to be updated together.
        /// </summary>
        public PropertyArgs(PropertyArgs args) {
            autoConnectAtStartup = args.autoConnectAtStartup;
            autoStartUI = args.autoStartUI;
            autoDisplayUI = args.autoDisplayUI;
            minimizeWhenClose = args.minimizeWhenClose;
            minimizeAfterConnected = args.minimizeAfterConnected;

            domainScript = args.domainScript;
            hideDomainScript = args.hideDomainScript;
            connectedScript = args.connectedScript;
            hideConnectedScript = args.hideConnectedScript;
            disconnectedScript = args.disconnectedScript;
            hideDisconnectedScript = args.hideDisconnectedScript;
            excludeLocalNetwork = args.excludeLocalNetwork;
            disableAutoUpgrade = args.disableAutoUpgrade;
            enableDebugLog = args.enableDebugLog;
            mtu = args.mtu;
            useDefaultBrowserForSAML = args.useDefaultBrowserForSAML;
            allowConnectBeforeLogin = args.allowConnectBeforeLogin;

            connectionVersion = args.connectionVersion;

            // Builds new nested instances so that later edits to this copy's proxy or capture
            // settings leave the source unchanged.
            proxyConfig = new ProxyConfig(args.proxyConfig);
            packetCaptureConfig = new PacketCaptureConfig(args.packetCaptureConfig);
        }

        /// <summary>
        /// Not every default is false: minimizeWhenClose and allowConnectBeforeLogin become true.
        /// The nested configs are reset in place, and each keeps its existing instance.
        /// </summary>
        public void clear() {
            autoConnectAtStartup = false;
            autoStartUI = false;
            autoDisplayUI = false;
            minimizeWhenClose = true;
            minimizeAfterConnected = false;
            domainScript = false;
            hideDomainScript = false;
            connectedScript = false;
            hideConnectedScript = false;
            disconnectedScript = false;
            hideDisconnectedScript = false;
            excludeLocalNetwork = false;
            disableAutoUpgrade = false;
            enableDebugLog = false;
            useDefaultBrowserForSAML = false;
            mtu = "";
            allowConnectBeforeLogin = true;

            connectionVersion = 2;

            proxyConfig.clear();
            packetCaptureConfig.clear();
        }

        /// <summary>
        /// Returns an independent copy through the copy constructor, including separate nested
        /// configs.
        /// </summary>
        public PropertyArgs DeepCopy() {
            return new PropertyArgs(this);
        }

        /// <summary>
        /// Compares value by value and stops at the first mismatch. Strings are compared by
        /// content, so null and "" count as different. A null args throws.
        /// </summary>
        public bool ObjectEqual(PropertyArgs args) {
            return autoConnectAtStartup == args.autoConnectAtStartup &&
                   autoStartUI == args.autoStartUI &&
                   autoDisplayUI == args.autoDisplayUI &&
                   minimizeWhenClose == args.minimizeWhenClose &&
                   minimizeAfterConnected == args.minimizeAfterConnected &&
                   domainScript == args.domainScript &&
                   hideDomainScript == args.hideDomainScript &&
                   connectedScript == args.connectedScript &&
                   hideConnectedScript == args.hideConnectedScript &&
                   disconnectedScript == args.disconnectedScript &&
                   hideDisconnectedScript == args.hideDisconnectedScript &&
                   excludeLocalNetwork == args.excludeLocalNetwork &&
                   disableAutoUpgrade == args.disableAutoUpgrade &&
                   enableDebugLog == args.enableDebugLog &&
                   mtu == args.mtu &&
                   useDefaultBrowserForSAML == args.useDefaultBrowserForSAML &&
                   allowConnectBeforeLogin == args.allowConnectBeforeLogin &&
                   connectionVersion == args.connectionVersion &&
                   proxyConfig.ObjectEqual(args.proxyConfig) &&
                   packetCaptureConfig.ObjectEqual(args.packetCaptureConfig);
        }
    }

    /// <summary>
    /// The parameterless constructor leaves all three flags false. clear instead sets clearWhenExit
    /// and enableCache to true, so an instance gets those defaults only after clear runs, as it
    /// does inside PropertyArgs' constructor.
    /// </summary>
    internal class PacketCaptureConfig {
        public bool packetCaptureEnable { get; set; }

        public bool clearWhenExit { get; set; }

        public bool enableCache { get; set; }

        /// <summary>
        /// Does not call clear.
        /// </summary>
        public PacketCaptureConfig() {
        }

        public PacketCaptureConfig(PacketCaptureConfig packet) {
            packetCaptureEnable = packet.packetCaptureEnable;
            clearWhenExit = packet.clearWhenExit;
            enableCache = packet.enableCache;
        }

        public void clear() {
            packetCaptureEnable = false;
            // clearWhenExit and enableCache default to on, while capture itself defaults to off.
            clearWhenExit = true;
            enableCache = true;
        }

        public bool ObjectEqual(PacketCaptureConfig packet) {
            return packetCaptureEnable == packet.packetCaptureEnable &&
                   clearWhenExit == packet.clearWhenExit &&
                   enableCache == packet.enableCache;
        }
    }

    /// <summary>
    /// Every setting is stored as a string, including port. A new instance has null strings until
    /// clear replaces them with "", and ObjectEqual treats those two states as unequal.
    /// </summary>
    internal class ProxyConfig {
        public bool proxyEnable { get; set; }

        public string type { get; set; }

        public string hostname { get; set; }

        public string port { get; set; }

        public string username { get; set; }

        public string password { get; set; }

        public string pacURL { get; set; }

        public string bypassString { get; set; }

        public string proxyFilePath { get; set; }

        /// <summary>
        /// Does not call clear, so the string properties stay null.
        /// </summary>
        public ProxyConfig() {
        }

        /// <summary>
        /// Copies string references, which is enough for independence because .NET strings are
        /// immutable.
        /// </summary>
        public ProxyConfig(ProxyConfig proxy) {
            proxyEnable = proxy.proxyEnable;
            type = proxy.type;
            hostname = proxy.hostname;
            port = proxy.port;
            username = proxy.username;
            password = proxy.password;
            pacURL = proxy.pacURL;
            bypassString = proxy.bypassString;
            proxyFilePath = proxy.proxyFilePath;
        }

        public void clear() {
            proxyEnable = false;
            type = "";
            hostname = "";
            port = "";
            username = "";
            password = "";
            pacURL = "";
            bypassString = "";
            proxyFilePath = "";
        }

        /// <summary>
        /// Includes username and password, so a change to either one makes two configs unequal.
        /// </summary>
        public bool ObjectEqual(ProxyConfig proxy) {
            return proxyEnable == proxy.proxyEnable &&
                   type == proxy.type &&
                   hostname == proxy.hostname &&
                   port == proxy.port &&
                   username == proxy.username &&
                   password == proxy.password &&
                   pacURL == proxy.pacURL &&
                   bypassString == proxy.bypassString &&
                   proxyFilePath == proxy.proxyFilePath;
        }
    }
}
