/*
 * Event data naming one labelled page or tool as a nested ControlType value. The values cover
 * settings pages, capture and diagnostics tools, and ipv4, ipv6 and tcp views.
 */
using System;

namespace NetExtender
{
    public class LabelEventArgs: EventArgs
    {
        public enum ControlType
        {
            none,
            profiles,
            settings,
            scripts,
            proxy,
            log,
            advanced,
            capture,
            connectsettings,
            diagnostics,
            ping,
            traceroute,
            dnslookup,
            iperf,
            ipconfig,
            ipv4,
            ipv6,
            tcp
        }
        public ControlType Data { get; set; }
        public LabelEventArgs(ControlType data)
        {
            Data = data;
        }
    }
}
