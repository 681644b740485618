/*
 * Event data that names one control from a fixed set, which the constructor stores as given; none
 * is the zero value and so the enum default.
 */
using System;

namespace NEUpgradeUI
{
    public class ControlEventArgs : EventArgs
    {
        public ControlType Data { get; set; }

        public ControlEventArgs(ControlType data)
        {
            Data = data;
        }

        public enum ControlType
        {
            none = 0,
            connection,
            status,
            routes,
            dns,
            logs,
            properties,
            about
        }
    }
}
