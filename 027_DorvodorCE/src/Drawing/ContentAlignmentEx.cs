namespace Dorvodor.CE.Drawing
{
    using Dorvodor.CE.Windows.Forms;

    /// <summary>
    /// Text alignment inside a rectangle; the values are those of System.Drawing.ContentAlignment.
    /// </summary>
    public enum ContentAlignmentEx
    {
        TopLeft = 0x1,
        TopCenter = 0x2,
        TopRight = 0x4,
        MiddleLeft = 0x10,
        MiddleCenter = 0x20,
        MiddleRight = 0x40,
        BottomLeft = 0x100,
        BottomCenter = 0x200,
        BottomRight = 0x400,
        Middle = MiddleCenter,
        Middle_Center = MiddleCenter,
        /// <summary>
        /// Centred vertically, left horizontally.
        /// </summary>
        CenterVertical = MiddleLeft,
    }

    internal static class ContentAlignmentExExtensions
    {
        /// <summary>
        /// The TextRenderer alignment flags for a content alignment.
        /// </summary>
        internal static TextFormatFlags ToTextFormatFlags(this ContentAlignmentEx alignment)
        {
            TextFormatFlags flags = TextFormatFlags.Default;
            int value = (int)alignment;
            if ((value & 0x222) != 0)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if ((value & 0x444) != 0)
            {
                flags |= TextFormatFlags.Right;
            }
            if ((value & 0x70) != 0)
            {
                flags |= TextFormatFlags.VerticalCenter;
            }
            else if ((value & 0x700) != 0)
            {
                flags |= TextFormatFlags.Bottom;
            }
            return flags;
        }
    }
}
