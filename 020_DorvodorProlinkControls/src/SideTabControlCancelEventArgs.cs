/*
 * Event data for a side tab action that handlers may cancel. It names the page, its index and the
 * action, and seeds the inherited Cancel flag from the caller.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;

    public class SideTabControlCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private SideTabPage sideTabPage;
        private int sideTabPageIndex;
        private SideTabControlAction action;

        public SideTabControlCancelEventArgs(SideTabPage sideTabPage, int sideTabPageIndex, bool cancel, SideTabControlAction action)
        {
            this.sideTabPage = sideTabPage;
            this.sideTabPageIndex = sideTabPageIndex;
            // Cancel is the settable CancelEventArgs property, so handlers can change this initial
            // value.
            this.Cancel = cancel;
            this.action = action;
        }

        public SideTabPage SideTabPage
        {
            get { return sideTabPage; }
        }

        public int SideTabPageIndex
        {
            get { return sideTabPageIndex; }
        }

        public SideTabControlAction Action
        {
            get { return action; }
        }
    }
}
