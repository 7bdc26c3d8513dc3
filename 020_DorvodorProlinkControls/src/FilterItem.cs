/*
 * Pairs a display description with a filter string, both read-only after construction; ToString
 * returns the description so a list or combo box showing the item displays the description, not
 * the filter.
 */
namespace Dorvodor.Prolink.Controls
{
    public class FilterItem
    {
        private string description;
        private string filter;

        public FilterItem(string description, string filter)
        {
            this.description = description;
            this.filter = filter;
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public string Filter
        {
            get
            {
                return filter;
            }
        }

        public override string ToString()
        {
            return description;
        }
    }
}
