/*
 * Sort direction, with None meaning unsorted, numbered zero to two.
 */
namespace Dorvodor.Prolink.Controls
{
    public enum SortOrder
    {
        // Fields
        None = 0,
        Ascending = 1,
        Descending = 2
    }
}
