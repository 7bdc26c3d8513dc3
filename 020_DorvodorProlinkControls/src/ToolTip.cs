using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A tip with a bold title over its text, shown in a ToolTipForm beside a control. The form is
    /// made on the first Show and takes the tip's colours, fonts and title each time it is shown.
    /// </summary>
    public class ToolTip : Component
    {
        private ToolTipForm form;
        private Color backColor = SystemColors.Info;
        private Font font;
        private Font titleFont;
        private string title;

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        public string Title
        {
            get { return title ?? string.Empty; }
            set { title = value; }
        }

        public Font TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; }
        }

        public void Hide()
        {
            if (form != null)
                form.Hide();
        }

        /// <summary>
        /// Shows the text at (x, y) from the control's top left; after duration milliseconds the
        /// tip hides itself, and a duration of 0 keeps it until it is tapped.
        /// </summary>
        public void Show(string text, Control control, int x, int y, int duration)
        {
            if (form == null)
                form = new ToolTipForm();

            form.BackColor = backColor;
            if (font != null)
                form.Font = font;
            if (titleFont != null)
                form.TitleFont = titleFont;
            form.Title = title;
            form.Show(text, control, x, y, duration);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && form != null)
            {
                form.Dispose();
                form = null;
            }
            base.Dispose(disposing);
        }
    }
}
