/*
 * Wraps the GDI and user32 calls for drawing text with a native font: creating it from a LOGFONT,
 * selecting it into a device context, setting text and background colour and mode, drawing or
 * measuring text, and deleting it. Each public method forwards to the desktop DLL import or to the
 * coredll.dll import of the same entry point, choosing by UsingWinCE.
 */
using System;
using System.Runtime.InteropServices;
namespace Dorvodor.IQ.Graph
{
	class NativeMethods
	{
		/// <summary>
		/// Set once by the static constructor; true selects the coredll.dll imports.
		/// </summary>
		internal static readonly bool UsingWinCE;

		static NativeMethods()
		{
			// Any platform other than Win32NT counts as CE; the static constructor runs before the
			// first wrapper call, so the flag stays fixed for the process.
			UsingWinCE = Environment.OSVersion.Platform != PlatformID.Win32NT;
		}

		#region Structs
		//LogFont Structure
		public struct LOGFONT
		{
			/// <summary>
			/// Negative values give the character height, positive the cell height, in logical
			/// units.
			/// </summary>
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			/// <summary>
			/// Marshalled inline as a fixed 32-character buffer including the terminating null, so
			/// longer face names are truncated.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string lfFaceName;
		}

		// RECT Structure
		public struct RECT
		{
			/// <summary>
			/// Edges, not sizes: a box 100 wide at x=10 has left 10 and right 110.
			/// </summary>
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		#endregion

		#region Enumerations

		// Used by the DrawText method
		[Flags]
		public enum DT : int
		{
			/// <summary>
			/// TOP and LEFT are zero, so they apply whenever no vertical or horizontal flag is set.
			/// </summary>
			TOP = 0x0000,
			LEFT = 0x0000,
			CENTER = 0x0001,
			RIGHT = 0x0002,
			VCENTER = 0x0004,
			BOTTOM = 0x0008,
			WORDBREAK = 0x0010,
			SINGLELINE = 0x0020,
			EXPANDTABS = 0x0040,
			TABSTOP = 0x0080,
			NOCLIP = 0x0100,
			EXTERNALLEADING = 0x0200,
			/// <summary>
			/// With CALCRECT nothing is drawn; the rect is resized to fit the text instead.
			/// </summary>
			CALCRECT = 0x0400,
			NOPREFIX = 0x0800,
			INTERNAL = 0x1000,
			EDITCONTROL = 0x2000,
			PATH_ELLIPSIS = 0x4000,
			END_ELLIPSIS = 0x8000,
			MODIFYSTRING = 0x10000,
			RTLREADING = 0x20000,
			WORD_ELLIPSIS = 0x40000,
			NOFULLWIDTHCHARBREAK = 0x80000,
		}

		// Used by the SetBkMode method
		public enum BackgroundMode : int
		{
			/// <summary>
			/// TRANSPARENT leaves pixels behind glyphs untouched; OPAQUE fills them with the
			/// SetBkColor colour.
			/// </summary>
			TRANSPARENT = 1,
			OPAQUE = 2,
		}

		#endregion


		#region Platform-invoked methods

		#region Font Methods
		[DllImport("gdi32.dll", EntryPoint="CreateFontIndirect")]
		private static extern IntPtr CreateFontIndirectWin(ref LOGFONT lplf);
		[DllImport("coredll.dll", EntryPoint="CreateFontIndirect")]
		private static extern IntPtr CreateFontIndirectCE(ref LOGFONT lplf);
		/// <summary>
		/// Returns a font handle, or zero on failure; the caller owns it and releases it through
		/// DeleteObject after selecting the previous font back.
		/// </summary>
		public static IntPtr CreateFontIndirect(ref LOGFONT lplf)
		{
			if (UsingWinCE)
			{
				return CreateFontIndirectCE(ref lplf);
			}
			else
			{
				return CreateFontIndirectWin(ref lplf);
			}
		}

		[DllImport("gdi32.dll", EntryPoint="DeleteObject", SetLastError=true)]
		private static extern IntPtr DeleteObjectWin(IntPtr hObject);
		[DllImport("coredll.dll", EntryPoint="DeleteObject", SetLastError=true)]
		private static extern IntPtr DeleteObjectCE(IntPtr hObject);
		public static IntPtr DeleteObject(IntPtr hObject)
		{
			if (UsingWinCE)
			{
				return DeleteObjectCE(hObject);
			}
			else
			{
				return DeleteObjectWin(hObject);
			}
		}
		#endregion

		#region Text Rendering
		[DllImport("user32.dll", EntryPoint="DrawText", SetLastError=true)]
		private static extern int DrawTextWin(IntPtr hDC, string Text, int nLen, ref RECT rect, DT uFormat);
		[DllImport("coredll.dll", EntryPoint="DrawText", SetLastError=true)]
		private static extern int DrawTextCE(IntPtr hDC, string Text, int nLen, ref RECT rect, DT uFormat);
		/// <summary>
		/// Returns the height of the drawn text; an nLen of -1 reads up to the first null
		/// character.
		/// </summary>
		public static int DrawText(IntPtr hDC, string Text, int nLen, ref RECT rect, DT uFormat)
		{
			if (UsingWinCE)
			{
				return DrawTextCE(hDC,Text, nLen, ref rect, uFormat);
			}
			else
			{
				return DrawTextWin(hDC,Text, nLen, ref rect, uFormat);
			}
		}
		#endregion

		#region DC Methods


		#region Text
		[DllImport("gdi32.dll", EntryPoint="SetTextColor", SetLastError=true)]
		private static extern int SetTextColorWin(IntPtr hDC, int cColor);
		[DllImport("coredll.dll", EntryPoint="SetTextColor", SetLastError=true)]
		private static extern int SetTextColorCE(IntPtr hDC, int cColor);
		/// <summary>
		/// cColor is a COLORREF laid out as 0x00BBGGRR, so pure red is 0x0000FF; the previous
		/// colour is returned.
		/// </summary>
		public static int SetTextColor(IntPtr hDC, int cColor)
		{
			if (UsingWinCE)
			{
				return SetTextColorCE(hDC,cColor);
			}
			else
			{
				return SetTextColorWin(hDC,cColor);
			}
		}


		[DllImport("gdi32.dll", EntryPoint="SelectObject", SetLastError=true)]
		private static extern IntPtr SelectObjectWin(IntPtr hDC, IntPtr hObject);
		[DllImport("coredll.dll", EntryPoint="SelectObject", SetLastError=true)]
		private static extern IntPtr SelectObjectWinCE(IntPtr hDC, IntPtr hObject);
		/// <summary>
		/// Returns the previously selected object, which should be kept and selected back before
		/// the new object is deleted.
		/// </summary>
		public static IntPtr SelectObject(IntPtr hDC, IntPtr hObject)
		{
			if (UsingWinCE)
			{
				return SelectObjectWinCE(hDC,hObject);
			}
			else
			{
				return SelectObjectWin(hDC,hObject);
			}
			
		}
		#endregion

		#region Background Text
		[DllImport("gdi32.dll", EntryPoint="SetBkMode", SetLastError=true)]
		private static extern int SetBkModeWin(IntPtr hDC, BackgroundMode nMode);
		[DllImport("coredll.dll", EntryPoint="SetBkMode", SetLastError=true)]
		private static extern int SetBkModeCE(IntPtr hDC, BackgroundMode nMode);
		public static int SetBkMode(IntPtr hDC, BackgroundMode nMode)
		{
			if (UsingWinCE)
			{
				return SetBkModeCE(hDC,nMode);
			}
			else
			{
				return SetBkModeWin(hDC,nMode);
			}
		}


		[DllImport("gdi32.dll", EntryPoint="SetBkColor", SetLastError=true)]
		private static extern int SetBkColorWin(IntPtr hDC, int cColor);
		[DllImport("coredll.dll", EntryPoint="SetBkColor", SetLastError=true)]
		private static extern int SetBkColorCE(IntPtr hDC, int cColor);
		public static int SetBkColor(IntPtr hDC, int cColor)
		{
			if (UsingWinCE)
			{
				return SetBkColorCE(hDC,cColor);
			}
			else
			{
				return SetBkColorWin(hDC,cColor);
			}
			
		}
		#endregion

		#endregion

		#endregion
	}
}
