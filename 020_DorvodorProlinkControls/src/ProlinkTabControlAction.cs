/*
 * The four tab selection stages, with fixed numbers: deselected, deselecting, selected, selecting.
 */
namespace Dorvodor.Prolink.Controls
{
    using System.Windows;
    using System.Windows.Forms;

    public enum ProlinkTabControlAction
    {
        // Fields
        Deselected = 0,
        Deselecting = 1,
        Selected = 2,
        Selecting = 3
    }
}
