namespace Dorvodor.Prolink.Controls
{
    using System;

    /// <summary>
    /// Generic is 0, so an unset field reads as Generic.
    /// </summary>
    public enum InputMsgBoxType
    {
        Generic,
        String,
        DropDown,
        Numeric,
        ChangePassword,
        EnterPassword,
        Radio,
        // The prompt kinds the vehicle application asks for (MainForm of the shell).
        Text,
        WarningText,
        InvalidPasswordText,
        Signature,
        SignatureWithLookup,
        Dropdown,
        WarningDropdown
    }
}
