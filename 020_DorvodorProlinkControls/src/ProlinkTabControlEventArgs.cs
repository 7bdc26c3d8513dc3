/*
 * Event data naming a tab page, its index and the action performed on it, captured once when the
 * event is raised.
 */
using System;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkTabControlEventArgs : EventArgs
    {
        private ProlinkTabPage tabPage;
        private int tabPageIndex;
        private ProlinkTabControlAction action;

        /// <summary>
        /// The values are set only here and exposed through getters alone, so a handler cannot
        /// alter what the raiser passed.
        /// </summary>
        public ProlinkTabControlEventArgs(
            ProlinkTabPage tabPage, int tabPageIndex, ProlinkTabControlAction action)
        {
            this.tabPage = tabPage;
            this.tabPageIndex = tabPageIndex;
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
