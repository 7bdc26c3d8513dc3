/*
 * Four orders: name or creation date, each ascending or descending.
 */
namespace Dorvodor.Prolink.Main.Entities
{
    public enum SortBy
    {
        NameAscending,
        NameDescending,
        CreationDateAscending,
        CreationDateDescending
    }
}
