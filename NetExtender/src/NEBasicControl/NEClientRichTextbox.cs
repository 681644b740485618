/*
 * A RichTextBox that swallows three window messages without handing them to the base class, while
 * every other message goes through normal processing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NetExtender.NEBasicControl
{
    public class NEClientRichTextbox : RichTextBox
    {
        const Int32 WM_SETFOCUS = 0x7;
        const Int32 WM_ENABLE = 0xa;
        const Int32 WM_SETCURSOR = 0x20;

        private IContainer components;

        #region Overridden events

        #region WndProc()

        protected override void WndProc(ref Message m)
        {
            // Dropping these messages skips the base control's own handling of focus gain, enable
            // changes and cursor setting.
            if (m.Msg != WM_SETFOCUS && m.Msg != WM_ENABLE && m.Msg != WM_SETCURSOR)
                base.WndProc(ref m);
        }
        #endregion

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
