/*
 * Event data for a connection state change, with an optional user name and VPN protocol. The
 * shorter constructors fill the missing strings with empty strings rather than null.
 */
using System;

namespace NetExtender
{
    public class StatusEventArgs : EventArgs
    {
        public enum ConnectType
        {
            /// <summary>
            /// Normal is 0, the default value; Connecting through ConnectError take 1 to 4 in
            /// order.
            /// </summary>
            Normal = 0,
            Connecting,
            Connected,
            Disconnecting,
            ConnectError,
        }
        public ConnectType data { get; set; }
        public string userName { get; set; }
        public string vpnProto { get; set; }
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
            this.vpnProto = "";
        }

        public StatusEventArgs(ConnectType data, string name, string vpn)
        {
            this.data = data;
            userName = name;
            this.vpnProto = vpn;
        }
    }
}
