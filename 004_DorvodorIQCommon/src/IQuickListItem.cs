namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// A parameter kept on the quick list: the module it belongs to and its datapoint id.
    /// </summary>
    public interface IQuickListItem
    {
        int ModuleHandle { get; }

        int VdsId { get; }
    }
}
