/*
 * Holds a shared constant: the default font size, 10.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    internal class Constants
    {
        public const float DefaultFontSize = 10F;
    }
}
