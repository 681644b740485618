/*
 * Event data that names one label from its own nested ControlType enum, which is separate from the
 * enum of the same name in ControlEventArgs; none is value zero.
 */
using System;

namespace NEUpgradeUI
{
    public class LabelEventArgs : EventArgs
    {
        public ControlType Data { get; set; }

        public LabelEventArgs(ControlType data)
        {
            Data = data;
        }

        public enum ControlType
        {
            none = 0,
            profiles,
            settings,
            scripts,
            proxy,
            log,
            advanced,
            capture,
            connectsettings
        }
    }
}
