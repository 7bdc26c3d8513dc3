namespace Dorvodor.IQ.TouchControls
{
    using System;

    public delegate void TouchListItemSelectionChangedEventHandler(object sender, TouchListItemSelectionChangedEventArgs e);

    /// <summary>
    /// Carries the row whose selection changed and whether it is now selected.
    /// </summary>
    public class TouchListItemSelectionChangedEventArgs : EventArgs
    {
        public TouchListItemSelectionChangedEventArgs(TouchListItem item, bool isSelected)
        {
            Item = item;
            IsSelected = isSelected;
        }

        public TouchListItem Item { get; private set; }
        public bool IsSelected { get; private set; }
    }
}
