namespace Dorvodor.CE.Windows.Forms
{
    using System;

    /// <summary>
    /// How TextRenderer lays out text; the values are those of the desktop TextFormatFlags.
    /// </summary>
    [Flags]
    public enum TextFormatFlags
    {
        Default = 0,
        Top = 0,
        Left = 0,
        HorizontalCenter = 0x1,
        Right = 0x2,
        VerticalCenter = 0x4,
        Bottom = 0x8,
        WordBreak = 0x10,
        SingleLine = 0x20,
        ExpandTabs = 0x40,
        NoPrefix = 0x800,
        EndEllipsis = 0x8000,
        WordEllipsis = 0x40000,
    }
}
