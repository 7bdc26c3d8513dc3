/*
 * Nullable style settings for an element, where null means not set. Merge layers one style over
 * another field by field. GetFont builds a font from the result, scaled by the owning document's
 * Scale.
 */
namespace Dorvodor.IQ.SimpleHtml
{
    using System;
    using System.Drawing;

    public enum HtmlUnorderedListType
    {
        Round,
        Square
    }

    public class HtmlStyle : ICloneable
    {
        /// <summary>
        /// Each field is nullable so Merge can tell an unset value from a set one and fall back to
        /// the other style.
        /// </summary>
        public Color? ForeColor;
        public Color? BackColor;
        public float? FontSize;
        public string FontFamily;
        public FontStyle? FontStyle;
        public HtmlUnorderedListType? ListStyle;
        public int? Padding;
        public int? Margin;

        private HtmlDocument document;

        public HtmlStyle(HtmlDocument document)
        {
            this.document = document;
        }

        public Font GetFont()
        {
            // FontSize and FontStyle must both be set, since .Value throws
            // InvalidOperationException on null. A size of 10 with Scale 1.5 gives a font of size
            // 15. Each call creates a new Font, which HtmlParagraph disposes with using.
            return new Font(this.FontFamily, this.FontSize.Value * document.Scale, this.FontStyle.Value);
        }

        /// <summary>
        /// style1 wins wherever its field is set, and style2 fills in the rest: style1 FontSize 12
        /// over style2 FontSize 10 and ForeColor red gives 12 and red. A null style2 returns style1
        /// itself, not a copy, and a null style1 throws.
        /// </summary>
        public static HtmlStyle Merge(HtmlStyle style1, HtmlStyle style2)
        {
            if (style1 == null)
            {
                throw new ArgumentNullException("style1");
            }

            if (style2 == null)
            {
                return style1;
            }

            HtmlStyle style3 = (HtmlStyle)style2.Clone();
            style3.BackColor = style1.BackColor == null ? style3.BackColor : style1.BackColor;
            style3.FontFamily = style1.FontFamily == null ? style3.FontFamily : style1.FontFamily;
            style3.FontSize = style1.FontSize == null ? style3.FontSize : style1.FontSize;
            style3.FontStyle = style1.FontStyle == null ? style3.FontStyle : style1.FontStyle;
            style3.ForeColor = style1.ForeColor == null ? style3.ForeColor : style1.ForeColor;
            style3.ListStyle = style1.ListStyle == null ? style3.ListStyle : style1.ListStyle;
            style3.Margin = style1.Margin == null ? style3.Margin : style1.Margin;
            style3.Padding = style1.Padding == null ? style3.Padding : style1.Padding;

            return style3;
        }

        public object Clone()
        {
            // The clone shares the same document, so its font scaling follows that document.
            HtmlStyle clone = new HtmlStyle(this.document);

            clone.BackColor = this.BackColor;
            clone.FontFamily = this.FontFamily;
            clone.FontSize = this.FontSize;
            clone.FontStyle = this.FontStyle;
            clone.ForeColor = this.ForeColor;
            clone.ListStyle = this.ListStyle;
            clone.Margin = this.Margin;
            clone.Padding = this.Padding;

            return clone;
        }
    }
}
