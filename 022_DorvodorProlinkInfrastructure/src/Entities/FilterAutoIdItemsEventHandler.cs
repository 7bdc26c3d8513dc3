/*
 * Handler signature for events that pass an auto-ID item list for filtering.
 */
namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public delegate void FilterAutoIdItemsEventHandler(object sender, FilterAutoIdItemsEventArgs e);
}
