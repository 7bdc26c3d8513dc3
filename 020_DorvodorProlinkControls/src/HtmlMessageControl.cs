using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dorvodor.IQ.SimpleHtml;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A message shown as HTML: a header with the icon's caption and the header text, the page
    /// (from Html, or read from a file Url), and a footer with a "do not show again" check box and
    /// up to three buttons. A button sets DialogResult and raises its ButtonNClicked event.
    /// </summary>
    public class HtmlMessageControl : Control
    {
        private const int HeaderHeight = 50;
        private const int FooterHeight = 60;
        private const int Margin = 8;

        private Label header;
        private SimpleBrowser browser;
        private Panel footer;
        private CheckBox doNotShowAgain;
        private ProlinkButton[] buttonControls = new ProlinkButton[0];
        private MessageBoxButtons buttons = MessageBoxButtons.OK;
        private MessageBoxIcon icon = MessageBoxIcon.None;
        private DialogResult dialogResult = DialogResult.None;
        private string headerText;
        private Uri url;

        public event EventHandler Button1Clicked;
        public event EventHandler Button2Clicked;
        public event EventHandler Button3Clicked;

        public HtmlMessageControl()
        {
            header = new Label();
            header.Dock = DockStyle.Top;
            header.Height = HeaderHeight;
            header.TextAlign = ContentAlignment.MiddleLeft;
            header.BackColor = SystemColors.ActiveCaption;
            header.ForeColor = SystemColors.ActiveCaptionText;

            browser = new SimpleBrowser();
            browser.Dock = DockStyle.Fill;

            footer = new Panel();
            footer.Dock = DockStyle.Bottom;
            footer.Height = FooterHeight;
            // Buttons are placed from the footer's right edge, so they are laid out again whenever
            // the footer's width changes.
            footer.Resize += delegate { LayoutFooter(); };

            doNotShowAgain = new CheckBox();
            doNotShowAgain.Text = "Do not show this message again";
            doNotShowAgain.Visible = false;
            footer.Controls.Add(doNotShowAgain);

            // Docking goes in reverse order of addition, so the Fill browser, added first, takes
            // only the space the footer and header leave.
            Controls.Add(browser);
            Controls.Add(footer);
            Controls.Add(header);
            // Goes through the setter because the field already says OK but no button exists until
            // the setter creates it.
            Buttons = MessageBoxButtons.OK;
        }

        public MessageBoxButtons Buttons
        {
            get { return buttons; }
            set
            {
                buttons = value;
                // The old buttons are removed and disposed before the new set is created, so
                // changing Buttons never leaves stale buttons or their handlers.
                foreach (ProlinkButton button in buttonControls)
                {
                    footer.Controls.Remove(button);
                    button.Dispose();
                }
                buttonControls = MessageBoxExForm.CreateButtons(value);
                for (int i = 0; i < buttonControls.Length; i++)
                {
                    // A copy per pass: the lambda would otherwise capture the shared loop
                    // variable, and every button would report the final count.
                    int number = i + 1;
                    buttonControls[i].Click += delegate(object sender, EventArgs e) { OnButtonClicked(number, (ProlinkButton)sender); };
                    footer.Controls.Add(buttonControls[i]);
                }
                LayoutFooter();
            }
        }

        public DialogResult DialogResult
        {
            get { return dialogResult; }
        }

        public bool DoNotShowAgainChecked
        {
            get { return doNotShowAgain.Checked; }
            set { doNotShowAgain.Checked = value; }
        }

        public bool DoNotShowAgainVisible
        {
            get { return doNotShowAgain.Visible; }
            set { doNotShowAgain.Visible = value; LayoutFooter(); }
        }

        public Color FooterBackColor
        {
            get { return footer.BackColor; }
            set { footer.BackColor = value; }
        }

        public Color HeaderBackColor
        {
            get { return header.BackColor; }
            set { header.BackColor = value; }
        }

        public Font HeaderFont
        {
            get { return header.Font; }
            set { header.Font = value; }
        }

        public Color HeaderForeColor
        {
            get { return header.ForeColor; }
            set { header.ForeColor = value; }
        }

        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value; UpdateHeader(); }
        }

        public string Html
        {
            get { return browser.Html; }
            set { browser.Html = value; }
        }

        public MessageBoxIcon Icon
        {
            get { return icon; }
            set { icon = value; UpdateHeader(); }
        }

        /// <summary>
        /// A file Url is read into the page; any other address is kept but not fetched.
        /// </summary>
        public Uri Url
        {
            get { return url; }
            set
            {
                url = value;
                // Only an existing local file is read into the page. Other addresses, or a missing
                // file, keep the current Html, and the Uri is stored either way.
                if (value != null && value.IsFile && File.Exists(value.LocalPath))
                    browser.Html = File.ReadAllText(value.LocalPath);
            }
        }

        private void OnButtonClicked(int number, ProlinkButton button)
        {
            // Set before the event is raised so handlers can already read DialogResult.
            dialogResult = button.DialogResult;
            // Any number other than 1 or 2 raises Button3Clicked.
            EventHandler handler = number == 1 ? Button1Clicked : number == 2 ? Button2Clicked : Button3Clicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void UpdateHeader()
        {
            string caption = MessageBoxExForm.GetIconText(icon);
            // No caption gives the header text alone. A caption with empty text gives the caption
            // alone. Otherwise both, e.g. "Warning: Low battery".
            header.Text = caption == null ? headerText : (string.IsNullOrEmpty(headerText) ? caption : caption + ": " + headerText);
        }

        /// <summary>
        /// The buttons sit at the right of the footer, the check box takes the space left of them.
        /// </summary>
        private void LayoutFooter()
        {
            // Fixed 110-pixel buttons, right to left. Example: a 400-wide footer with two buttons
            // puts them at x 282 and 164, and the check box gets 156 - 8 = 148 pixels.
            int width = 110;
            int x = footer.ClientSize.Width - Margin;
            for (int i = buttonControls.Length - 1; i >= 0; i--)
            {
                x -= width;
                buttonControls[i].Bounds = new Rectangle(x, Margin, width, FooterHeight - 2 * Margin);
                x -= Margin;
            }
            // Kept at zero width or more when the buttons fill the footer.
            doNotShowAgain.Bounds = new Rectangle(Margin, Margin, Math.Max(0, x - Margin), FooterHeight - 2 * Margin);
        }
    }
}
