/*
 * Normalizes raw element text for display: trims it, turns line breaks and tabs into spaces,
 * collapses runs of spaces, then decodes a fixed set of entities. Decoding comes last, so the line
 * break produced from <br> survives the whitespace steps.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using System;
    using System.Text;

    internal class HtmlTextFormatter
    {
        public static string GetText(string text)
        {
            // Trim runs first, so breaks and tabs at the ends vanish instead of becoming spaces;
            // "a \r\n b" becomes "a   b" and then "a b".
            text = text.Trim();
            text = RemoveNewLines(text);
            text = RemoveTabs(text);
            text = RemoveExtraWhitespace(text);
            text = ReplaceNamedEntities(text);

            return text;
        }

        private static string RemoveExtraWhitespace(string text)
        {
            int index;

            // Deletes one space from the last double space, repeating until none is left, so any
            // run of spaces shrinks to one.
            while ((index = text.LastIndexOf("  ")) != -1)
            {
                text = text.Remove(index, 1);
            }

            return text;
        }

        private static string RemoveNewLines(string text)
        {
            int index;

            bool afterFirstNewLine = false;

            // The first match replaces every \r\n with a space at once. Only the two-character
            // pair is matched, so a lone \r or \n stays.
            while ((index = text.LastIndexOf("\r\n")) != -1)
            {
                if (!afterFirstNewLine)
                {
                    afterFirstNewLine = true;
                    text = text.Replace("\r\n", " ");
                }
                else
                {
                    text = text.Remove(index, 2);
                }
            }

            return text;
        }

        private static string RemoveTabs(string text)
        {
            int index;

            bool afterFirstTab = false;

            // Every tab becomes a space in the same way.
            while ((index = text.LastIndexOf("\t")) != -1)
            {
                if (!afterFirstTab)
                {
                    afterFirstTab = true;
                    text = text.Replace("\t", " ");
                }
                else
                {
                    text = text.Remove(index, 1);
                }
            }

            return text;
        }

        private static string ReplaceNamedEntities(string text)
        {
            StringBuilder convertedText = new StringBuilder(text);
            convertedText.Replace("&quot;", "\"");
            // &amp; is decoded second, so "&amp;lt;" turns into "<" rather than "&lt;".
            convertedText.Replace("&amp;", "&");
            convertedText.Replace("&apos;", "'");
            // &lt; and &gt; are decoded before the <br> replacement, so "&lt;br&gt;" also becomes
            // a line break.
            convertedText.Replace("&lt;", "<");
            convertedText.Replace("&gt;", ">");
            convertedText.Replace("&copy;", "\x00A9");
            convertedText.Replace("&reg;", "\x00AE");
            convertedText.Replace("&deg;", "\x00B0");
            convertedText.Replace("&#39;", "'");
            convertedText.Replace("<br>", "\r\n");

            return convertedText.ToString();
        }
    }
}
