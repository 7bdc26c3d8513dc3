using System;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    /// <summary>
    /// Button values 0 to 7 and icon values in steps of 0x10 do not overlap, so one of each can be
    /// OR-ed into a single style value.
    /// </summary>
    public enum MessageDialogButtons
    {
        OK = 0x0000,
        OKCancel = 0x0001,
        AbortRetryIgnore = 0x0002,
        YesNoCancel = 0x0003,
        YesNo = 0x0004,
        RetryCancel = 0x0005,
        OKRenewLoaner = 0x0006,
        // No buttons: the message stays until it is closed by code.
        None = 0x0007,
        Ok = OK,
        OkCancel = OKCancel
    };

    public enum MessageDialogIcon
    {
        None = 0x0000,
        Hand = 0x0010,
        Question = 0x0020,
        Exclamation = 0x0030,
        Asterisk = 0x0040
    };

    /// <summary>
    /// None (0) stands for no answer. Results 1 to 8 name the button that was chosen.
    /// </summary>
    public enum MessageDialogResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7,
        Renew = 8
    };

    public delegate void MessageDialogResponse(MessageDialogResult result);
    public interface ITaskDialogService : IDisposable
    {
        void Hide();
        void Show(string message);
    }
}
