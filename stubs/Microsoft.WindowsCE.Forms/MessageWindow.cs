// Stand-in for Microsoft.WindowsCE.Forms.MessageWindow: a hidden window whose messages reach WndProc.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class MessageWindow : IDisposable
    {
        private readonly Receiver receiver;

        public MessageWindow()
        {
            receiver = new Receiver(this);
            receiver.CreateHandle(new CreateParams { Caption = string.Empty });
        }

        public IntPtr Hwnd
        {
            get { return receiver.Handle; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public void Dispose()
        {
            receiver.DestroyHandle();
        }

        private class Receiver : NativeWindow
        {
            private readonly MessageWindow owner;

            public Receiver(MessageWindow owner)
            {
                this.owner = owner;
            }

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                Message message = new Message { HWnd = m.HWnd, Msg = m.Msg, WParam = m.WParam, LParam = m.LParam };
                owner.WndProc(ref message);
                m.Result = message.Result;
                base.WndProc(ref m);
            }
        }
    }
}
