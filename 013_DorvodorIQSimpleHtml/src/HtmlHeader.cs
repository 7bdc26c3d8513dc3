/*
 * Empty type with only a parameterless constructor. It carries no data.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    public class HtmlHeader
    {
        public HtmlHeader()
        {

        }
    }
}
