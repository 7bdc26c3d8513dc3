namespace Dorvodor.Prolink.Main
{
    /// <summary>
    /// Names of the views that the shell's navigation opens.
    /// </summary>
    internal static class Names
    {
        internal static class Views
        {
            public const string CreateAccount = "CreateAccount";

            public const string DeviceNickname = "DeviceNickname";
        }
    }
}
