/*
 * Event data carrying the hyperlink that was clicked.
 */
using System;

namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlHyperlinkClickedEventArgs : EventArgs
    {
        public HtmlHyperlinkClickedEventArgs(HtmlHyperlink hyperlink)
        {
            Hyperlink = hyperlink;
        }

        public HtmlHyperlink Hyperlink { get; private set; }
    }
}
