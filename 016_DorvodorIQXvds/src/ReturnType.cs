/*
 * Raw is 3, which equals Formatted | Value combined.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum ReturnType
    {
        Formatted = (1 << 0),
        Value = (1 << 1),
        Raw = 3,
    }
}
