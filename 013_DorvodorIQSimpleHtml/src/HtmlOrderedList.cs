namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;

    /// <summary>
    /// A numbered list; the type attribute "a" or "A" numbers the items with letters.
    /// </summary>
    public class HtmlOrderedList : HtmlList
    {
        internal HtmlOrderedList(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
            // Matching is exact and case-sensitive; any other value, or no attribute, numbers with
            // digits.
            switch (node.GetAttributeValue("type", "1"))
            {
                case "a":
                    this.ListType = HtmlOrderedListType.AlphaLowerCase;
                    break;
                case "A":
                    this.ListType = HtmlOrderedListType.AlphaUpperCase;
                    break;
                default:
                    this.ListType = HtmlOrderedListType.Numeric;
                    break;
            }
        }

        public HtmlOrderedListType ListType { get; private set; }
    }
}
