namespace Dorvodor.Presenter.Plugin.Base.Views
{
    /// <summary>
    /// The kind of control a variable argument list test asks for each argument.
    /// </summary>
    public enum ControlType
    {
        Numeric,
        Enum,
        String
    }
}
