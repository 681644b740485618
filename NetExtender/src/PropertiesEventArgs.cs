/*
 * Event data for a settings change: which setting changed, its checkbox state and a text value.
 * Toggles can leave out the text, and text settings such as mtu can leave out the flag.
 */
using System;

namespace NetExtender
{
    public class PropertiesEventArgs:EventArgs
    {
        public enum ControlType
        {
            none,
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
            allowConnectBeforeLogin,
            useDefaultBrowserForSAML
        }

        public ControlType m_type { get; set; }
        public bool m_checked { get; set; }
        public string m_value { get; set; }

        /// <summary>
        /// The defaults false and "" mean an omitted field is never null.
        /// </summary>
        public PropertiesEventArgs(ControlType type, bool data = false, string value="")
        {
            m_type = type;
            m_checked = data;
            m_value = value;
        }
    }
}
