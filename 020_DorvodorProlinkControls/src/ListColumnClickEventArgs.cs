/*
 * Carries the index of a clicked list column to event handlers. The index is fixed at construction
 * and is read-only afterward.
 */
using System;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    public class ListColumnClickEventArgs : EventArgs
    {
        int column;
        public ListColumnClickEventArgs(int column)
        {
            this.column = column;
        }

        public int Column
        {
            get
            {
                return column;
            }
        }
    }
}
