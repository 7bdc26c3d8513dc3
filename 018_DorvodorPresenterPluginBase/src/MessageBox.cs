/*
 * Mirrors Windows Forms dialog results, buttons and icons in plug-in enums; the button and icon
 * members reuse the Forms values, so a plain cast converts either way.
 */
using System.Windows.Forms;


namespace Dorvodor.Presenter.Plugin.Base
{
    public enum DialogResult
    {
        None= 0x0,
        OK = 0x1,
        Cancel = 0x2,
        Abort = 0x3,
        Retry = 0x4,
        Ignore = 0x5,
        Yes = 0x6,
        No = 0x7,
    }

    public enum CommonMessageBoxButtons
    {
        OK = MessageBoxButtons.OK,
        OKCancel = MessageBoxButtons.OKCancel,
        AbortRetryIgnore = MessageBoxButtons.AbortRetryIgnore,
        YesNoCancel = MessageBoxButtons.YesNoCancel,
        YesNo = MessageBoxButtons.YesNo,
        RetryCancel = MessageBoxButtons.RetryCancel
    }

    public enum CommonMessageBoxIcon
    {
        None = MessageBoxIcon.None,
        /// <summary>
        /// Windows Forms gives Error the same value as Hand, so these two members compare equal.
        /// </summary>
        Hand = MessageBoxIcon.Hand,
        Question = MessageBoxIcon.Question,
        Exclamation = MessageBoxIcon.Exclamation,
        Asterisk = MessageBoxIcon.Asterisk,
        Error = MessageBoxIcon.Error
    }


}
