namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Win32 MessageBox style values (MB_*) that callers pass as numbers to MessageBoxEx.
    /// </summary>
    public static class Win32API
    {
        public const int MB_OK = 0x00000000;
        public const int MB_OKCANCEL = 0x00000001;
        public const int MB_ABORTRETRYIGNORE = 0x00000002;
        public const int MB_YESNOCANCEL = 0x00000003;
        public const int MB_YESNO = 0x00000004;
        public const int MB_RETRYCANCEL = 0x00000005;
        public const int MB_ICONERROR = 0x00000010;
        public const int MB_ICONQUESTION = 0x00000020;
        public const int MB_ICONWARNING = 0x00000030;
        public const int MB_ICONINFORMATION = 0x00000040;
    }
}
