using System.Windows.Forms;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// The fault page's list of fault items; MainView empties it when a session ends.
    /// </summary>
    public class FaultListView : ProlinkView
    {
        public FaultListView()
        {
            AutoScroll = true;
        }

        /// <summary>
        /// Removes and disposes every fault item shown.
        /// </summary>
        public void RemoveFaultItems()
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                Control control = Controls[i];
                if (control is FaultItem)
                {
                    Controls.RemoveAt(i);
                    control.Dispose();
                }
            }
        }
    }
}
