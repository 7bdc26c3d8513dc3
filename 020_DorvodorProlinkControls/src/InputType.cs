namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// None is 0, the value of an unset field.
    /// </summary>
    public enum InputType
    {
        None,
        Alpha,
        Numeric,
        Symbol,
        Hexadecimal,
        // Names the callers also use: AlphaNumeric and Full open the alpha keyboard, Number the numeric one.
        AlphaNumeric = Alpha,
        Full = Alpha,
        Number = Numeric
    }
}
