/*
 * Picks which description text is wanted: short, long or alternate.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum DescriptionType
    {
        Short       = 0,
        Long        = 1,
        Alternate   = 2,
    };
}
