/*
 * Carries one string as event data, which the constructor stores as given.
 */
using System;

namespace NEUpgradeUI
{

    public class StringEventArgs : EventArgs
    {
        public string m_string { get; set; }

        public StringEventArgs(string data)
        {
            m_string = data;
        }
    }
}
