using Microsoft.WindowsCE.Forms;
using System;

namespace Jalvirix.eSVG
{
    // Message helper class
    /// <summary>
    /// Class to get the callback from the control
    /// </summary>
    public class CallbackHelper : MessageWindow
    {
        private const int WM_USER = 0x400;
        /// <summary>
        /// Private message number the native engine posts to Hwnd. It must match the value used on
        /// the native side, or function callbacks are never delivered.
        /// </summary>
        private const int WM_CALLBACKRECEIVED = WM_USER + 0x25A;
        private ESVGControl eSVGControl;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eSVGControl"></param>
        public CallbackHelper(ESVGControl eSVGControl)
        {
            this.eSVGControl = eSVGControl;
        }

        /// <summary>
        /// Received the message
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            string name;
            int cbType = m.Msg;
            if (cbType == WM_CALLBACKRECEIVED)
            {
                // WParam points to the function name in native memory; LParam is passed through as
                // the event handle, and data is always IntPtr.Zero on this path.
                name = eSVGInterface.GetMarshString(m.WParam);
                eSVGControl.FCallBackFunction(name, m.LParam, IntPtr.Zero);
            }
            base.WndProc(ref m);
        }
    }
}
