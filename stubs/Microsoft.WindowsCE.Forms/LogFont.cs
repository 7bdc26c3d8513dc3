// Stand-in for Microsoft.WindowsCE.Forms.LogFont and its enums: the Win32 LOGFONT fields.
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public class LogFont
    {
        public int Height;
        public int Width;
        public int Escapement;
        public int Orientation;
        public LogFontWeight Weight;
        public byte Italic;
        public byte Underline;
        public byte StrikeOut;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public LogFontPitchAndFamily PitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string FaceName;
    }

    /// <summary>
    /// Only Normal is declared; the real enum names every weight.
    /// </summary>
    public enum LogFontWeight
    {
        Normal = 400,
    }

    public enum LogFontCharSet : byte
    {
        Default = 1,
    }

    public enum LogFontPrecision : byte
    {
        Default = 0,
    }

    public enum LogFontClipPrecision : byte
    {
        Default = 0,
    }

    public enum LogFontQuality : byte
    {
        ClearType = 5,
    }

    public enum LogFontPitchAndFamily : byte
    {
        Default = 0,
    }
}
