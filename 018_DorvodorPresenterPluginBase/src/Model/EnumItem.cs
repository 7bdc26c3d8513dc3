/*
 * Pairs an integer id with display text; formatting an item yields only its text.
 */
namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>Ennum item</summary>
    public class EnumItem
    {
        private int id;
        private string value;
        /// <summary>Constructor</summary>
        public EnumItem(int id, string value)
        {
            this.id = id;
            this.value = value;
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Returns the text alone, so anything that formats the item shows Value and not Id.
        /// </summary>
        public override string ToString()
        {
            return value;
        }
    }
}
