/*
 * Each format has its own bit (0, 4 or 8), so formats can be OR-ed.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum ExportFormat
    {
        Rp1210 = (1 << 0),
        Can = (1 << 4),
        Scaled = (1 << 8)
    }
}
