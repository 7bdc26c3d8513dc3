/*
 * Numbering styles for an ordered list: digits, lowercase or uppercase letters.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using HtmlAgilityPack;

    public enum HtmlOrderedListType
    {
        Numeric,
        AlphaLowerCase,
        AlphaUpperCase
    }
}
