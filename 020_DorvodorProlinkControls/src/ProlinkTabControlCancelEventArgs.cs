/*
 * Tells handlers which tab page, at which index, an action is about to affect, and lets them veto
 * it through the inherited Cancel flag, whose starting value the caller supplies.
 */
using System;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkTabControlCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private ProlinkTabPage tabPage;
        private int tabPageIndex;
        private ProlinkTabControlAction action;

        public ProlinkTabControlCancelEventArgs(ProlinkTabPage sideTabPage, int sideTabPageIndex, bool cancel, ProlinkTabControlAction action)
            : base()
        {
            this.tabPage = sideTabPage;
            this.tabPageIndex = sideTabPageIndex;
            // Set after base() so the caller's initial value replaces the default of false.
            this.Cancel = cancel;
            this.action = action;
        }

        public ProlinkTabPage ProlinkTabPage
        {
            get { return tabPage; }
        }

        public int ProlinkTabPageIndex
        {
            get { return tabPageIndex; }
        }

        public ProlinkTabControlAction Action
        {
            get { return action; }
        }
    }
}
