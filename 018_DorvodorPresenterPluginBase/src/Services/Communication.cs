namespace Dorvodor.Presenter.Plugin.Base.Services
{
    /// <summary>
    /// Message response selections and command codes of the lamp test; an answer uses the plain
    /// selection 0.
    /// </summary>
    public static class Communication
    {
        public enum Command : short
        {
            Answer = 0
        }
    }
}
