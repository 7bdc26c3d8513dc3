using System;
using System.Runtime.InteropServices;

namespace Dorvodor.CE.Windows.Win32
{
    public static class Win32Window
    {
        public const int WS_BORDER = 0x00800000;

        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;

        public enum WindowStyle
        {
            WS_BORDER = 0x00800000,
        }

        public enum WindowStyleExtended
        {
            WS_EX_CLIENTEDGE = 0x00000200,
        }

        /// <summary>
        /// Clears the bits of remove, then sets the bits of add in the window style.
        /// </summary>
        public static void UpdateWindowStyle(IntPtr hWnd, int remove, int add)
        {
            UpdateWindowLong(hWnd, GWL_STYLE, remove, add);
        }

        /// <summary>
        /// Clears the bits of remove, then sets the bits of add in the extended window style.
        /// </summary>
        public static void UpdateWindowStyleExtended(IntPtr hWnd, int remove, int add)
        {
            UpdateWindowLong(hWnd, GWL_EXSTYLE, remove, add);
        }

        private static void UpdateWindowLong(IntPtr hWnd, int index, int remove, int add)
        {
            int style = GetWindowLong(hWnd, index);
            SetWindowLong(hWnd, index, (style & ~remove) | add);
        }

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// The window in the given relation to hWnd, or IntPtr.Zero when there is none.
        /// </summary>
        public static IntPtr GetWindow(IntPtr hWnd, GW relation)
        {
            return GetWindow(hWnd, (int)relation);
        }

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);
    }
}
