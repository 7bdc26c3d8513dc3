/*
 * Shows a modal input prompt and hands back both the button the user chose and the text they
 * entered. Each public Show overload fills in any arguments it omits and forwards to ShowCore.
 * ShowCore builds an InputMsgBoxForm, waits for it to close, reads its Input value and then
 * disposes it.
 */
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    public class InputMsgBox
    {
        #region Private Constructors

        // Only Static Method usage
        private InputMsgBox()
        {
        }

        #endregion


        #region Public Static Methods

        public static DialogResult Show(InputMsgBoxType type, 
                                        string text, 
                                        MessageBoxButtons buttons,
                                        MessageBoxIcon icon,
                                        MessageBoxDefaultButton defaultButton,
                                        out string input,
                                        char passwordChar,
                                        InputMsgBoxItem[] items)
        {
            return ShowCore(type, text, buttons, icon, defaultButton, out input, passwordChar, items);
        }

        /// <summary>
        /// Same as the full overload, with the first button as the default.
        /// </summary>
        public static DialogResult Show(InputMsgBoxType type, 
                                        string text, 
                                        MessageBoxButtons buttons,
                                        MessageBoxIcon icon,
                                        out string input,
                                        char passwordChar,
                                        InputMsgBoxItem[] items)
        {
            return ShowCore(type, text, buttons, icon, MessageBoxDefaultButton.Button1, out input, passwordChar, items);
        }

        /// <summary>
        /// Passes null for items, so the form gets no item list. Whatever InputMsgBoxForm does with
        /// null decides the result.
        /// </summary>
        public static DialogResult Show(InputMsgBoxType type,
                                        string text,
                                        MessageBoxButtons buttons,
                                        MessageBoxIcon icon,
                                        out string input,
                                        char passwordChar)
        {
            return ShowCore(type, text, buttons, icon, MessageBoxDefaultButton.Button1, out input, passwordChar, null);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Central path for every overload, so all dialogs are built, shown and cleaned up the same
        /// way.
        /// </summary>
        private static DialogResult ShowCore(InputMsgBoxType type,
                                             string text,
                                             MessageBoxButtons buttons,
                                             MessageBoxIcon icon,
                                             MessageBoxDefaultButton defaultButton,
                                             out string input,
                                             char passwordChar,
                                             InputMsgBoxItem[] items)
        {
            InputMsgBoxForm inputMsgBoxForm = new InputMsgBoxForm(type, text, buttons,
                                                                  icon, defaultButton, passwordChar, items);

            // ShowDialog blocks until the user closes the form, so result is final when the next
            // line runs.
            DialogResult result = inputMsgBoxForm.ShowDialog();
            // input is assigned whatever the result, even Cancel. Callers should check the
            // DialogResult before using the text.
            input = inputMsgBoxForm.Input;
            // Must come after Input is read. A form shown with ShowDialog is not disposed when it
            // closes, so it is released here.
            inputMsgBoxForm.Dispose();
            return result;
        }

        #endregion
    }
}
