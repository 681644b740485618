/*
 * Event data naming which main-view section raised the event, as one value of the nested
 * ControlType enum, which starts at none.
 */
using System;

namespace NetExtender
{
    public class ControlEventArgs : EventArgs
    {
        public enum ControlType
        {
            none,
            connection,
            status,
            routes,
            dns,
            logs,
            properties,
            about
        }

        public ControlType Data { get; set; }

        public ControlEventArgs(ControlType data)
        {
            Data = data;
        }
    }
}
