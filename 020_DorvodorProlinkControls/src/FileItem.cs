/*
 * Wraps one file-system path with the shell's display name and system image list index, read once
 * at construction through the native SHGetFileInfo call in coredll.dll. When that call returns
 * zero, the name falls back to the file-name part of the path and the image index to -1. Icons are
 * not cached: each GetSmallIcon or GetLargeIcon call queries the shell again, copies the returned
 * icon into a managed Icon and destroys the native handle, returning null when the shell supplies
 * none.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Dorvodor.Prolink.Controls 
{
    public class FileItem
    {
        #region Fields

        string fullName;
        string displayName;
        bool isDirectory;
        int systemImageIndex;

        #endregion

        #region Structures and Enumerations
        /// <summary>
        /// P/Invoke declarations for the shell call and icon cleanup; the struct layout and flag
        /// values must match what SHGetFileInfo expects.
        /// </summary>
        private class NativeMethods
        {
            public const int MAX_PATH = 260;
            public const int MAX_TYPE = 80;


            [Flags]

            public enum SHGFI : int
            {
                Icon = 0x00000100,
                DisplayName = 0x00000200,
                TypeName = 0x00000400,
                Attributes = 0x00000800,
                SysIconIndex = 0x00004000,
                /// <summary>
                /// Zero, so combining it adds no bit; only the absence of SmallIcon marks a
                /// large-icon request.
                /// </summary>
                LargeIcon = 0x00000000, // 'Large icon
                SmallIcon = 0x00000001, // 'Small icon
                PIDL = 0x00000008, // 'pszPath is a pidl
                UseFileAttributes = 0x00000010, // 'Use passed dwFileAttribute
            }

            public struct SHFILEINFO
            {
                public IntPtr hIcon;
                public Int32 iIcon;
                public UInt32 dwAttributes;

                /// <summary>
                /// Marshaled as fixed inline character buffers of MAX_PATH and MAX_TYPE characters,
                /// so the struct has the fixed size passed as cbFileInfo.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
                public string szDisplayName;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_TYPE)]
                public string szTypeName;
            };

            [DllImport("coredll.dll", EntryPoint = "SHGetFileInfo")]
            public static extern IntPtr
                SHGetFileInfo(string pszPath, uint dwFileAttributes,
                ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

            [DllImport("coredll.dll", EntryPoint = "DestroyIcon")]
            public static extern int DestroyIcon(IntPtr hIcon);
        }

        #endregion

        #region Constructors
        
        public FileItem(string path, bool isDirectory)
        {
            this.fullName = path;
            this.isDirectory = isDirectory;

            NativeMethods.SHFILEINFO shInfo = new NativeMethods.SHFILEINFO();

            // Asks for the display name and the system image index in one call; no icon handle is
            // requested here, so nothing has to be destroyed.
            IntPtr result = NativeMethods.SHGetFileInfo(path, 0, ref shInfo, (uint)Marshal.SizeOf(shInfo), (uint)NativeMethods.SHGFI.SysIconIndex | (uint)NativeMethods.SHGFI.DisplayName);
            if (result != IntPtr.Zero)
            {
                this.displayName = shInfo.szDisplayName;
                this.systemImageIndex = shInfo.iIcon;
            }
            else
            {
                // Fallback when the shell call fails: for \Windows\readme.txt the name becomes
                // readme.txt, and -1 marks that no system image index is known.
                this.displayName = Path.GetFileName(path);
                this.systemImageIndex = -1;
            }
        }

        #endregion

        #region Properties

        public string FullName
        {
            get
            {
                return this.fullName;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        public bool IsDirectory
        {
            get
            {
                return this.isDirectory;
            }
        }

        public int SystemImageIndex
        {
            get
            {
                return this.systemImageIndex;
            }
        }

        #endregion

        #region Methods
        
        public Icon GetSmallIcon()
        {
            // Pass the original (Long) filename... could be more than 8 chars / 3 chars extn.            
            NativeMethods.SHFILEINFO shinfo = new NativeMethods.SHFILEINFO();

            IntPtr result = NativeMethods.SHGetFileInfo(this.fullName, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), (uint)NativeMethods.SHGFI.SmallIcon | (uint)NativeMethods.SHGFI.Icon);
            // A zero return or an empty icon handle both mean no icon, and the caller gets null.
            if (result == IntPtr.Zero || shinfo.hIcon == IntPtr.Zero) return null;

            // Cloning before DestroyIcon gives the returned Icon its own copy, so it stays usable
            // after the native handle is released; the caller owns the result.
            Icon icon = (Icon) Icon.FromHandle(shinfo.hIcon).Clone();

            // Destroy the original icon handle.
            NativeMethods.DestroyIcon(shinfo.hIcon);

            return icon;
        }

        public Icon GetLargeIcon()
        {
            // Pass the original (Long) filename... could be more than 8 chars / 3 chars extn.            
            NativeMethods.SHFILEINFO shinfo = new NativeMethods.SHFILEINFO();

            // Same sequence as GetSmallIcon with LargeIcon in place of SmallIcon; since LargeIcon
            // is zero, only the Icon bit is set.
            IntPtr result = NativeMethods.SHGetFileInfo(this.fullName, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), (uint)NativeMethods.SHGFI.LargeIcon | (uint)NativeMethods.SHGFI.Icon);
            if (result == IntPtr.Zero || shinfo.hIcon == IntPtr.Zero) return null;

            Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();

            // Destroy the original icon handle.
            NativeMethods.DestroyIcon(shinfo.hIcon);

            return icon;
        }

        #endregion
    }
}
