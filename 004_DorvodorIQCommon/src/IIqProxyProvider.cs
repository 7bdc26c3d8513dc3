namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// Keeps the device's proxy setting; changes made to the proxy it returns are kept by Save.
    /// </summary>
    public interface IIqProxyProvider
    {
        IIqProxy GetProxy();

        void Save();
    }
}
