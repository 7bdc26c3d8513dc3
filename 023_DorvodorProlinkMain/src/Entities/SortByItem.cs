/*
 * Pairs a SortBy value with its display text. ToString returns that text, so a list control that
 * shows items through ToString displays the description.
 */
namespace Dorvodor.Prolink.Main.Entities
{
    #region -- Using Directives --

    using Dorvodor.Prolink.Main;

    #endregion

    public class SortByItem
    {
        public SortByItem(SortBy sortBy, string description)
        {
            this.SortBy = sortBy;
            this.Description = description;
        }
        
        public SortBy SortBy { get; private set; }
        public string Description { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
