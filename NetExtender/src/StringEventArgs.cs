/*
 * Wraps one string as event data, set by the constructor.
 */
using System;

namespace NetExtender
{
    public class StringEventArgs:EventArgs
    {
        public string m_string { get; set; }

        public StringEventArgs(string data)
        {
            m_string = data;
        }
    }
}
