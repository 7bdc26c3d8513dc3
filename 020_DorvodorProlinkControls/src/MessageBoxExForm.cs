using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// The dialog behind MessageBoxEx: the icon's caption, the message and one button per
    /// MessageBoxButtons choice, each closing the dialog with its DialogResult.
    /// </summary>
    internal class MessageBoxExForm : ProlinkDialog
    {
        private const int ButtonHeight = 44;
        private const int Margin = 8;

        public MessageBoxExForm(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Rectangle display = this.DisplayRectangle;
            int top = display.Top + Margin;

            string caption = GetIconText(icon);
            if (caption != null)
            {
                Label captionLabel = new Label();
                captionLabel.Text = caption;
                captionLabel.Font = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold);
                captionLabel.Bounds = new Rectangle(display.Left + Margin, top, display.Width - 2 * Margin, 24);
                this.Controls.Add(captionLabel);
                // The caption takes a fixed 24 pixels with no gap before the message.
                top += 24;
            }

            Label textLabel = new Label();
            textLabel.Text = text;
            textLabel.TextAlign = ContentAlignment.MiddleCenter;
            // The message fills what is left between the caption (or top margin) and the button
            // row, less one margin above and one below that row.
            textLabel.Bounds = new Rectangle(display.Left + Margin, top, display.Width - 2 * Margin, display.Bottom - top - ButtonHeight - 2 * Margin);
            this.Controls.Add(textLabel);

            ProlinkButton[] buttonControls = CreateButtons(buttons);
            LayoutButtons(this, buttonControls, new Rectangle(display.Left + Margin, display.Bottom - ButtonHeight - Margin, display.Width - 2 * Margin, ButtonHeight));
            // The first button becomes acceptButton and the last cancelButton. With a single OK
            // button, both are that button.
            this.acceptButton = buttonControls[0];
            this.cancelButton = buttonControls[buttonControls.Length - 1];
        }

        /// <summary>
        /// One button per choice, in the order Windows shows them, labelled from Strings.
        /// </summary>
        internal static ProlinkButton[] CreateButtons(MessageBoxButtons buttons)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    results = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.YesNo:
                    results = new DialogResult[] { DialogResult.Yes, DialogResult.No };
                    break;
                case MessageBoxButtons.RetryCancel:
                    results = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                    break;
                // OK and any other value get a single OK button, so the array is never empty.
                default:
                    results = new DialogResult[] { DialogResult.OK };
                    break;
            }

            ProlinkButton[] controls = new ProlinkButton[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                controls[i] = new ProlinkButton();
                controls[i].DialogResult = results[i];
                controls[i].Text = GetButtonText(results[i]);
            }
            return controls;
        }

        /// <summary>
        /// Spreads the buttons evenly over the bounds, left to right.
        /// </summary>
        internal static void LayoutButtons(Control parent, ProlinkButton[] buttons, Rectangle bounds)
        {
            // Integer division: 300 pixels for 3 buttons gives (300 - 16) / 3 = 94 each, and the 2
            // leftover pixels stay at the right. An empty array throws here.
            int width = (bounds.Width - (buttons.Length - 1) * Margin) / buttons.Length;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Bounds = new Rectangle(bounds.Left + i * (width + Margin), bounds.Top, width, bounds.Height);
                parent.Controls.Add(buttons[i]);
            }
        }

        private static string GetButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Abort: return Strings.MessageBoxButtons_Abort;
                case DialogResult.Cancel: return Strings.MessageBoxButtons_Cancel;
                case DialogResult.Ignore: return Strings.MessageBoxButtons_Ignore;
                case DialogResult.No: return Strings.MessageBoxButtons_No;
                case DialogResult.Retry: return Strings.MessageBoxButtons_Retry;
                case DialogResult.Yes: return Strings.MessageBoxButtons_Yes;
                default: return Strings.MessageBoxButtons_OK;
            }
        }

        /// <summary>
        /// The caption for an icon, or null for MessageBoxIcon.None.
        /// </summary>
        internal static string GetIconText(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Asterisk: return Strings.MessageBoxIcon_Asterisk;
                case MessageBoxIcon.Exclamation: return Strings.MessageBoxIcon_Exclamation;
                case MessageBoxIcon.Hand: return Strings.MessageBoxIcon_Hand;
                case MessageBoxIcon.Question: return Strings.MessageBoxIcon_Question;
                // Error, Warning and Information share values with Hand, Exclamation and Asterisk,
                // so they get those captions too.
                default: return null;
            }
        }
    }
}
