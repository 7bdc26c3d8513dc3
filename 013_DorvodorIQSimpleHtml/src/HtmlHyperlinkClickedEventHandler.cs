/*
 * Delegate type for hyperlink-click handlers, taking the sender and the event args.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    public delegate void HtmlHyperlinkClickedEventHandler(object sender,
        HtmlHyperlinkClickedEventArgs e);
}
