namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// The selection passed with a message response; plain answers use 0.
    /// </summary>
    public enum MessageResponseStatus : short
    {
        Normal = 0
    }
}
