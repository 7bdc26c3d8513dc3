/*
 * Vertical alignment choices: top, middle or bottom.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    public enum HtmlVAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
