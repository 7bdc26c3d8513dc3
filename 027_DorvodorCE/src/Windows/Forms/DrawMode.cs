namespace Dorvodor.CE.Windows.Forms
{
    public enum DrawMode
    {
        Normal,
        OwnerDrawFixed,
        OwnerDrawVariable,
        /// <summary>
        /// Items are drawn by the owner; same as OwnerDrawFixed.
        /// </summary>
        OwnerDraw = OwnerDrawFixed,
    }
}
