/*
 * Event data for a connection state change, with an optional user name and VPN protocol text.
 */
using System;

namespace NEUpgradeUI
{
    public class StatusEventArgs : EventArgs
    {
        public ConnectType data { get; set; }

        public string userName { get; set; }

        public string vpnProto { get; set; }

        /// <summary>
        /// The three constructors set the state alone, the state with a name, or all three fields;
        /// omitted strings become empty rather than null.
        /// </summary>
        public StatusEventArgs(ConnectType type)
        {
            data = type;
            userName = "";
            vpnProto = "";
        }

        public StatusEventArgs(ConnectType data, string name)
        {
            this.data = data;
            userName = name;
            vpnProto = "";
        }

        public StatusEventArgs(ConnectType data, string name, string vpn)
        {
            this.data = data;
            userName = name;
            vpnProto = vpn;
        }

        public enum ConnectType
        {
            Normal = 0,
            Connecting,
            Connected,
            Disconnecting,
            ConnectError
        }
    }
}
