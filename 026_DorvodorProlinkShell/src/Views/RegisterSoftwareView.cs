/*
 * Collects a registration key typed into three text boxes and passes user actions on as events.
 * Key presses are filtered and focus moves between the boxes as each one fills or empties.
 * TextChanged keeps the register button enabled only while all three boxes are full. The Key
 * property joins or splits the three parts. Register and no-CD clicks are only raised as events,
 * and the handler can report a problem back through ShowErrorMessage.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Microsoft.Win32;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class RegisterSoftwareView : ProlinkView, IRegisterSoftwareView
    {
        #region Public Events

        public event EventHandler HandleNoCdCase;
        public event EventHandler RegisterSoftware;

        #endregion

        #region Public Properties

        /// <summary>
        /// The getter joins the three boxes with no separator, and the setter splits the value at
        /// fixed offsets of 4, 5 and 4 characters.
        /// </summary>
        public string Key
        {
            get { return textBoxKey1.Text + textBoxKey2.Text + textBoxKey3.Text; }
            set
            {
                // Focus goes back to the first box before the parts are replaced. Each assignment
                // raises TextChanged, so the register button is re-evaluated.
                textBoxKey1.Focus();
                // A part is filled only if the value holds all of it, otherwise it is cleared. For
                // a 10-character value the first box gets characters 0-3, the second gets 4-8 and
                // the third stays empty. Characters past the 13th are dropped.
                if (value != null && value.Length > 3)
                {
                    textBoxKey1.Text = value.Substring(0, 4);
                }
                else
                {
                    textBoxKey1.Text = string.Empty;
                }
                
                if (value != null && value.Length > 8)
                {
                    textBoxKey2.Text = value.Substring(4, 5);
                }
                else
                {
                    textBoxKey2.Text = string.Empty;
                }

                if (value != null && value.Length > 12)
                {
                    textBoxKey3.Text = value.Substring(9, 4);
                }
                else
                {
                    textBoxKey3.Text = string.Empty;
                }
            }
        }

        #endregion

        #region Public Constructor(s)

        public RegisterSoftwareView()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Event Handling Methods

        private void buttonBack_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        private void buttonRegisterSoftware_Click(object sender, EventArgs e)
        {
            if (RegisterSoftware != null)
                RegisterSoftware(this, EventArgs.Empty);
        }

        private void linkLabelNoCd_Click(object sender, EventArgs e)
        {
            if (HandleNoCdCase != null)
            {
                HandleNoCdCase(this, EventArgs.Empty);
            }
        }
        private void textBoxKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            var textBox = (ProlinkTextBox)sender;

            switch (e.KeyChar)
            {
                case (char)(int)Keys.Back:
                    // Backspace in an empty box other than the first moves focus to the previous
                    // box, so deleting can continue across the parts.
                    if (textBox.TextLength == 0 && textBox != textBoxKey1)
                    {
                        SelectNextControl(textBox, false, true, true, true);
                    }
                    return;

                default:

                    // Matches one letter or digit, excluding I, O, 0 and 1 in either case.
                    // Lowercase is let through here because the designer sets upper casing on each
                    // box.
                    Regex validCharacters = new Regex(
                        "[ABCDEFGHJKLMNPQRSTUVWXYZabcdefghjklmnpqrstuvwxyz23456789]{1}");

                    if (!validCharacters.IsMatch(e.KeyChar.ToString()))
                    {
                        // Marking the event handled discards the character. This includes control
                        // characters other than backspace, which the pattern does not match.
                        e.Handled = true;
                        return;
                    }

                    // A valid character typed into a box one short of its MaxLength completes it,
                    // so focus moves on to the next box. The last box keeps focus.
                    if (textBox.TextLength == textBox.MaxLength - 1 && textBox != textBoxKey3)
                    {
                        SelectNextControl(textBox, true, true, true, true);
                    }

                    break;
            }
        }

        private void textBoxKey_TextChanged(object sender, EventArgs e)
        {
            // Register stays disabled until every box holds exactly its MaxLength characters.
            buttonRegisterSoftware.Enabled =
                textBoxKey1.TextLength == textBoxKey1.MaxLength
                && textBoxKey2.TextLength == textBoxKey2.MaxLength
                && textBoxKey3.TextLength == textBoxKey3.MaxLength;
        }

        #endregion

        #region Public Methods

        public void ShowErrorMessage(string message)
        {
            this.labelError.Text = message;
        }

        #endregion
    }
}
