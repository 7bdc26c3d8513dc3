using System;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls {

    /// <summary> Represents a MessageBox for PROLINK UX. </summary>
    public class MessageBoxEx {
        /// <summary>
        /// Only static Show methods are used, so no instances are created.
        /// </summary>
        private MessageBoxEx() {
        }

        /// <summary>
        /// Shows an OK button and no icon.
        /// </summary>
        public static DialogResult Show(String text) {
            return ShowCore(text, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Displays a message with specific buttons and icon appearance.
        /// </summary>
        /// <param name="text"> The text to display in the message box. </param>
        /// <param name="buttons"> One of the MessageBoxButtons values that specifies which buttons to display in the message box. </param>
        /// <param name="icon"> One of the MessageBoxIcon values that specifies which icon to display in the message box. </param>
        /// <returns> One of the DialogResult values indicating which button is clicked by a user. </returns>
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon) {
            return ShowCore(text, buttons, icon);
        }

        /// <summary>
        /// Displays a message with specific buttons and icon appearance as defined using a win32 constant.
        /// </summary>
        /// <param name="text"> The text to display in the message box. </param>
        /// <param name="buttonType"> The button definition from win32 constants (MB_*). </param>
        /// <param name="iconType"> The icon definition from win32 constants (MB_*). </param>
        /// <returns> One of the DialogResult values indicating which button is clicked by a user. </returns>
        public static DialogResult Show(string text, string buttonType, string iconType) {
            // int.Parse throws on null or non-numeric text. Numbers it does not recognise fall
            // back to the defaults in the mapping methods.
            MessageBoxButtons buttons = Win32ToMessageBoxButtons(int.Parse(buttonType));
            MessageBoxIcon icon = Win32ToMessageBoxIcon(int.Parse(iconType));
            return ShowCore(text, buttons, icon);
        }


        private static DialogResult ShowCore(string text, MessageBoxButtons buttons, MessageBoxIcon icon) {
            // ShowDialog does not dispose the form, so it is disposed here after the result has
            // been read.
            MessageBoxExForm exForm = new MessageBoxExForm(text, buttons, icon);
            DialogResult result = exForm.ShowDialog();
            exForm.Dispose();
            return result;
        }

        /// <summary>
        /// Matches by exact value, not as bit flags. Any unlisted number, including a button code
        /// combined with other bits, yields OK.
        /// </summary>
        private static MessageBoxButtons Win32ToMessageBoxButtons(int value) {
            MessageBoxButtons buttons;

            switch (value) {
                case Win32API.MB_ABORTRETRYIGNORE:
                    buttons = MessageBoxButtons.AbortRetryIgnore;
                    break;

                case Win32API.MB_OK:
                    buttons = MessageBoxButtons.OK;
                    break;

                case Win32API.MB_OKCANCEL:
                    buttons = MessageBoxButtons.OKCancel;
                    break;

                case Win32API.MB_RETRYCANCEL:
                    buttons = MessageBoxButtons.RetryCancel;
                    break;

                case Win32API.MB_YESNO:
                    buttons = MessageBoxButtons.YesNo;
                    break;

                case Win32API.MB_YESNOCANCEL:
                    buttons = MessageBoxButtons.YesNoCancel;
                    break;

                default:
                    buttons = MessageBoxButtons.OK;
                    break;
            }

            return buttons;
        }

        /// <summary>
        /// Exact-value match. Any unlisted number yields no icon.
        /// </summary>
        private static MessageBoxIcon Win32ToMessageBoxIcon(int value) {
            MessageBoxIcon icon;

            switch (value) {
                case Win32API.MB_ICONERROR:
                    icon = MessageBoxIcon.Error;
                    break;

                case Win32API.MB_ICONINFORMATION:
                    icon = MessageBoxIcon.Information;
                    break;

                case Win32API.MB_ICONQUESTION:
                    icon = MessageBoxIcon.Question;
                    break;

                case Win32API.MB_ICONWARNING:
                    icon = MessageBoxIcon.Warning;
                    break;

                default:
                    icon = MessageBoxIcon.None;
                    break;
            }

            return icon;
        }

    }
}
