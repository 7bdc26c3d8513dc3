namespace Dorvodor.IQ.AlphaControls
{
    /// <summary>
    /// A control whose alpha children show it through their transparent pixels while
    /// SupportTransparency is true.
    /// </summary>
    public interface IAlphaContainer
    {
        bool SupportTransparency { get; }
    }
}
