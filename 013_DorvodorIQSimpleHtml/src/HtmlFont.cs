/*
 * Font element that reads its color attribute into the element's foreground color and ignores its
 * other attributes.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;

    public class HtmlFont : HtmlDrawableElement
    {
        public HtmlFont(HtmlDocument document, HtmlElement parent, HtmlNode node)
            : base(document, parent, node)
        {
            foreach (HtmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name.ToLower())
                {
                    case "color":
                        // Takes a name or the hex form; an unknown name throws from HtmlColor, and
                        // an empty value sets Color.Empty.
                        this.Style.ForeColor = HtmlColor.GetColorByValue(attribute.Value);
                        break;
                }
            }
        }
    }
}
