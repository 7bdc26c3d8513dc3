namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Not marked [Flags]. IsLoaner is 0, which is also the default value of this enum.
    /// </summary>
    public enum ProductBits
    {
        // When set, IsLoaner indicates the product is a loaner.
        IsLoaner = 0x0,

        // When set, IsMilitaryKit indicates the product is a military kit.
        IsMilitaryKit = 0x1
    }
}
