namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// Quick list entry. Two entries are equal when module and datapoint agree, so that a new
    /// instance finds and removes the one already on the list.
    /// </summary>
    public class QuickListItem : IQuickListItem
    {
        public QuickListItem(int moduleHandle, int vdsId)
        {
            ModuleHandle = moduleHandle;
            VdsId = vdsId;
        }

        public int ModuleHandle { get; private set; }

        public int VdsId { get; private set; }

        public override bool Equals(object obj)
        {
            return obj is IQuickListItem other && other.ModuleHandle == ModuleHandle && other.VdsId == VdsId;
        }

        public override int GetHashCode()
        {
            return (ModuleHandle * 397) ^ VdsId;
        }
    }
}
