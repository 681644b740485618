/*
 * Event data for one settings change. m_type names the setting, while m_checked and m_value hold a
 * boolean or text value. The constructor defaults these to false and an empty string, so a caller
 * passes only the value its setting uses.
 */
using System;

namespace NEUpgradeUI
{

    public class PropertiesEventArgs : EventArgs
    {
        public ControlType m_type { get; set; }

        public bool m_checked { get; set; }

        public string m_value { get; set; }
        public PropertiesEventArgs(ControlType type, bool data = false, string value = "")
        {
            m_type = type;
            m_checked = data;
            m_value = value;
        }

        /// <summary>
        /// none is zero, so a default ControlType value names no setting.
        /// </summary>
        public enum ControlType
        {
            none = 0,
            autoStartUI,
            displayUI,
            minimizeWhenClose,
            minimizeAfterConnected,
            domainScript,
            hideDomainScript,
            connectedScript,
            hideConnectedScript,
            disconnectedScript,
            hideDisconnectedScript,
            autoConnect,
            autoConnectProfile,
            enablePacketCapture,
            clearWhenExit,
            enableCaptureCache,
            excludeLocalNetwork,
            mtu,
            disableAutoUpgrade,
        }
    }
}
