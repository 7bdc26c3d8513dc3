using System;
using System.Runtime.InteropServices;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// The coredll.dll calls of the controls: window regions, frame controls, the input panel and
    /// keyboard messages.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Field order must stay left, top, right, bottom, because the struct is passed by
        /// reference to DrawFrameControl as a native RECT.
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// These are the combine modes CombineRgn takes, and the values are passed to it unchanged.
        /// </summary>
        public enum RGN : int
        {
            AND = 1,
            OR = 2,
            XOR = 3,
            DIFF = 4,
            COPY = 5
        }

        public enum DFC : uint
        {
            SCROLL = 3
        }

        /// <summary>
        /// The flags combine: SCROLLCOMBOBOX | INACTIVE draws a combo box arrow in its disabled
        /// look.
        /// </summary>
        [Flags]
        public enum DFCS : uint
        {
            SCROLLCOMBOBOX = 0x0005,
            INACTIVE = 0x0100
        }

        public enum SIP_AUTODEPLOY_STATE
        {
            INHERIT,
            DISABLE,
            ENABLE
        }

        [Flags]
        public enum KeyStateFlags : uint
        {
            KeyStateDownFlag = 0x00000080,
            KeyShiftNoCharacterFlag = 0x00010000,
            KeyShiftDeadFlag = 0x00020000,
            KeyShiftAnyCtrlFlag = 0x00040000,
            KeyShiftRightAltFlag = 0x00800000,
            KeyShiftAnyShiftFlag = 0x01000000
        }

        /// <summary>
        /// The caller owns the returned region and must delete it with DeleteObject. The exception
        /// is a region handed to SetWindowRgn, which then belongs to the window.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);

        [DllImport("coredll.dll")]
        public static extern int CombineRgn(IntPtr hrgnDest, IntPtr hrgnSrc1, IntPtr hrgnSrc2, RGN fnCombineMode);

        [DllImport("coredll.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("coredll.dll")]
        public static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

        [DllImport("coredll.dll")]
        public static extern bool DrawFrameControl(IntPtr hdc, ref RECT lprc, DFC uType, DFCS uState);

        [DllImport("coredll.dll")]
        public static extern int SHSipSetAutoDeploy(IntPtr hWnd, SIP_AUTODEPLOY_STATE state);

        /// <summary>
        /// Both arrays must hold at least cCharacters entries, one shift state for each character.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern bool PostKeybdMessage(IntPtr hwnd, int vKey, KeyStateFlags flags, int cCharacters, KeyStateFlags[] shiftStateBuffer, int[] characterBuffer);
    }
}
