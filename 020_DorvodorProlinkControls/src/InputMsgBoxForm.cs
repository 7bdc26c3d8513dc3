using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// The dialog behind InputMsgBox: the prompt, one input (a text box, a drop-down list or a set
    /// of radio buttons, by InputMsgBoxType) and the buttons. Input holds the entered text or the
    /// value of the chosen item.
    /// </summary>
    internal class InputMsgBoxForm : ProlinkDialog
    {
        private const int ButtonHeight = 44;
        private const int InputHeight = 32;
        private const int Margin = 8;

        private InputMsgBoxType type;
        private InputMsgBoxItem[] items;
        private ProlinkTextBox textBox;
        private ComboBox comboBox;
        private RadioButton[] radioButtons;

        public InputMsgBoxForm(InputMsgBoxType type, string text, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, char passwordChar, InputMsgBoxItem[] items)
        {
            this.type = type;
            // Null items count as none. A drop-down or radio type with no items then falls back to
            // a text box.
            this.items = items ?? new InputMsgBoxItem[0];

            // All three drop-down spellings give the same list.
            bool dropDown = type == InputMsgBoxType.DropDown || type == InputMsgBoxType.Dropdown || type == InputMsgBoxType.WarningDropdown;
            bool choice = (dropDown || type == InputMsgBoxType.Radio) && this.items.Length > 0;
            // Radio buttons take one row per item, everything else one row. Example: three radio
            // items give a client height of 160 + 3 * 40 = 280.
            int inputRows = (type == InputMsgBoxType.Radio && choice) ? this.items.Length : 1;
            this.ClientSize = new Size(360, 160 + inputRows * (InputHeight + Margin));

            Rectangle display = this.DisplayRectangle;
            int top = display.Top + Margin;

            string caption = MessageBoxExForm.GetIconText(icon);
            if (caption != null)
            {
                Label captionLabel = new Label();
                captionLabel.Text = caption;
                captionLabel.Font = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold);
                captionLabel.Bounds = new Rectangle(display.Left + Margin, top, display.Width - 2 * Margin, 24);
                this.Controls.Add(captionLabel);
                top += 24;
            }

            // Inputs are placed up from the buttons, and the prompt label takes whatever height is
            // left above them.
            int inputTop = display.Bottom - ButtonHeight - 2 * Margin - inputRows * (InputHeight + Margin);
            Label textLabel = new Label();
            textLabel.Text = text;
            textLabel.Bounds = new Rectangle(display.Left + Margin, top, display.Width - 2 * Margin, inputTop - top);
            this.Controls.Add(textLabel);

            Rectangle inputBounds = new Rectangle(display.Left + Margin, inputTop, display.Width - 2 * Margin, InputHeight);
            if (choice && dropDown)
            {
                comboBox = new ComboBox();
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.Items.AddRange(this.items);
                // Index 0 always exists here, because choice requires at least one item.
                comboBox.SelectedIndex = 0;
                comboBox.Bounds = inputBounds;
                this.Controls.Add(comboBox);
            }
            else if (choice)
            {
                radioButtons = new RadioButton[this.items.Length];
                for (int i = 0; i < this.items.Length; i++)
                {
                    radioButtons[i] = new RadioButton();
                    radioButtons[i].Text = this.items[i].Text;
                    // The first item starts checked. All the buttons sit on the form, so they form
                    // one exclusive group.
                    radioButtons[i].Checked = i == 0;
                    radioButtons[i].Bounds = inputBounds;
                    this.Controls.Add(radioButtons[i]);
                    inputBounds.Y += InputHeight + Margin;
                }
            }
            else
            {
                textBox = new ProlinkTextBox();
                // Only Numeric gets numeric input; every other type, including an empty-choice
                // fallback, is alphanumeric.
                textBox.InputType = type == InputMsgBoxType.Numeric ? InputType.Numeric : InputType.Alpha;
                textBox.PasswordChar = passwordChar;
                textBox.Bounds = inputBounds;
                this.Controls.Add(textBox);
            }

            ProlinkButton[] buttonControls = MessageBoxExForm.CreateButtons(buttons);
            MessageBoxExForm.LayoutButtons(this, buttonControls, new Rectangle(display.Left + Margin, display.Bottom - ButtonHeight - Margin, display.Width - 2 * Margin, ButtonHeight));
            // Maps the default button to an index and clamps it to the last button, so Button3 on
            // a two-button set picks the second.
            int accept = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            this.acceptButton = buttonControls[Math.Min(accept, buttonControls.Length - 1)];
            // The last button is the cancel button.
            this.cancelButton = buttonControls[buttonControls.Length - 1];
        }

        /// <summary>
        /// The entered text, or the value of the chosen item; null when nothing is chosen.
        /// </summary>
        public string Input
        {
            get
            {
                if (textBox != null)
                    return textBox.Text;
                if (comboBox != null)
                    return comboBox.SelectedItem == null ? null : ((InputMsgBoxItem)comboBox.SelectedItem).Value;
                // Reached only in the radio case, the only one left when neither a text box nor a
                // combo box was made.
                for (int i = 0; i < radioButtons.Length; i++)
                {
                    if (radioButtons[i].Checked)
                        return items[i].Value;
                }
                return null;
            }
        }
    }
}
