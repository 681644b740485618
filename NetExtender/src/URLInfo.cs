/*
 * Holds a URL to open, with the user name, password and user agent to use, an optional default
 * message and two flags. It is built empty or from one of three parsed VPN messages.
 */
namespace NetExtender
{
    public class URLInfo
    {
        public string url;
        public string userAgent;
        public string username;
        public string password;
        public bool enabled;
        public bool reconnect;
        public string defaultMessage;

        /// <summary>
        /// Resets each string to empty and both flags to false; the default constructor calls it so
        /// no field starts null.
        /// </summary>
        public void clear()
        {
            this.defaultMessage = "";
            this.url = "";
            this.username = "";
            this.password = "";
            this.userAgent = "";
            this.enabled = false;
            this.reconnect = false;
        }

        public URLInfo()
        {
            this.clear();
        }

        /// <summary>
        /// Copies only the URL, credentials and user agent. The flags stay false and defaultMessage
        /// stays null, as in the DUO overload.
        /// </summary>
        internal URLInfo(ParseVpnMessage.vpnCommonSAML saml)
        {
            this.url = saml.url;
            this.username = saml.username;
            this.password = saml.password;
            this.userAgent = saml.userAgent;
        }

        internal URLInfo(ParseVpnMessage.vpnNeedDUO duo)
        {
            this.url = duo.url;
            this.username = duo.username;
            this.password = duo.password;
            this.userAgent = duo.userAgent;
        }

        /// <summary>
        /// The only message constructor that also fills defaultMessage.
        /// </summary>
        internal URLInfo(ParseVpnMessage.vpnErrorData error)
        {
            this.defaultMessage = error.defaultMessage;
            this.url = error.url;
            this.username = error.username;
            this.password = error.password;
            this.userAgent = error.userAgent;
        }
    }
}
