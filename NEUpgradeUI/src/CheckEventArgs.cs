/*
 * Carries one boolean checked state as event data, which the constructor stores as given.
 */
using System;

namespace NEUpgradeUI
{

    public class CheckEventArgs : EventArgs
    {
        public bool m_checked { get; set; }

        public CheckEventArgs(bool data)
        {
            m_checked = data;
        }
    }
}
