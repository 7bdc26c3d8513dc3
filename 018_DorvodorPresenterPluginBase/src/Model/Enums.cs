/*
 * Declares small enums for plug-in tests: trigger kinds, button captions, allowed key input and
 * message box options; several members are aliases that share a value with an earlier member.
 */
namespace Dorvodor.Presenter.Plugin.Base.Model
{
    public enum TriggerType
    {
        None,
        Minimum,
        Maximum,
        Equal,
        NotEqual,
        InRange,
        // Names the generic test plug-in uses. The code gives no values for them: each stands for
        // the member above whose meaning it shares.
        GreaterEqual = Minimum,
        Less = Maximum,
    }

    public enum ButtonTextIds
    {
        TextStart,
        TextQuit,
        TextAbort,
        TextContinue,
        TextStop
    }

    public enum KeyPressType
    {
        AllCharacters, 
        AlphaNumeric, 
        Alpha, 
        Numeric, 
        NoSpaces,
        HexicaDecimal,
        /// <summary>
        /// These are aliases: None and AllCharacters are both 0, and Number and Numeric are both 3,
        /// so one switch cannot use both names of a pair as case labels.
        /// </summary>
        None = AllCharacters,
        Number = Numeric,
        Alphanumeric = AlphaNumeric
    }

    /// <summary>
    /// Numbered like CommonMessageBoxButtons, so the int values agree.
    /// </summary>
    public enum MessageButtons
    {
        OK = 0,
        OKCancel = 1,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5
    }

    public enum MessageIcon
    {
        None = 0,
        Hand = 16,
        Question = 32,
        Exclamation = 48,
        Asterisk = 64
    }

    public enum MessageResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }
}
