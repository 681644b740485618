/*
 * Carries a single checked or unchecked flag as event data.
 */
using System;

namespace NetExtender
{
    public class CheckEventArgs:EventArgs
    {
        public bool m_checked { get; set; }

        public CheckEventArgs(bool data)
        {
            m_checked = data;
        }
    }
}
