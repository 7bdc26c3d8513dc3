using System;

namespace Dorvodor.Prolink.Controls {
    /// <summary>
    /// Provides data for events related to the SideTabControl.SideTabPages collection.
    /// </summary>
    public class SideTabControlEventArgs : EventArgs {

        /// <summary>
        /// Set once in the constructor and exposed read-only, so one handler cannot alter what
        /// later handlers see.
        /// </summary>
        private SideTabPage sideTabPage;
        private int sideTabPageIndex;
        private SideTabControlAction action;

        /// <summary>
        /// Initializes a new instance of the SideTabControlEventArgs class.
        /// </summary>
        /// <param name="sideTabPage"> The SideTabPage that this event affects.</param>
        /// <param name="sideTabPageIndex"> The zero-based index of the affected SideTabPage. </param>
        /// <param name="action"> Specifies the references how to change collections.(Add, Remove or Refresh) </param>
        public SideTabControlEventArgs(SideTabPage sideTabPage, int sideTabPageIndex, SideTabControlAction action) {
            // Arguments are stored unchecked. A null page or an out-of-range index reaches
            // handlers as given.
            this.sideTabPage = sideTabPage;
            this.sideTabPageIndex = sideTabPageIndex;
            this.action = action;
        }

        /// <summary>
        /// Gets the SideTabPage affected.
        /// </summary>
        public SideTabPage SideTabPage {
            get { return sideTabPage; }
        }

        /// <summary>
        /// Gets the zero-based index of the affected SideTabPage.
        /// </summary>
        public int SideTabPageIndex {
            get { return sideTabPageIndex; }
        }

        /// <summary>
        /// Gets the type of action you want to implement. Add, remove, or refesh.
        /// </summary>
        public SideTabControlAction Action {
            get { return action; }
        }
    }
}
