/*
 * Shows messages to the user through one reused MessageForm. ShowDialog shows it modally, blocks,
 * and returns the form's Result. Show displays it non-modally, returns at once, and later passes
 * the result to a supplied callback. Both modes share the form and the stored response delegate,
 * so starting either one replaces any callback still pending from an earlier Show.
 */
using System;
using Dorvodor.Prolink.Infrastructure.Services;
using System.Windows.Forms;
using Dorvodor.Prolink.Shell.Dialogs;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Services
{
    /// <summary>
    /// Dialog box service implementation.
    /// </summary>
    class MessageDialogService : IMessageDialogService, IDisposable
    {
        MessageForm messageForm;
        /// <summary>
        /// Callback for the current non-modal Show. It is null during ShowDialog, so ResultReady
        /// then neither calls back nor hides the form.
        /// </summary>
        MessageDialogResponse response;

        public MessageDialogService()
        {
            messageForm = new MessageForm();
            // The handler is attached once for the lifetime of the service, because the same form
            // instance serves every call.
            messageForm.ResultReady += messageForm_ResultReady;
        }

        void messageForm_ResultReady(object sender, EventArgs e)
        {
            if (response != null)
            {
                response(messageForm.Result);
                messageForm.Hide();
            }
        }

        #region IMessageDialogService Members

        public MessageDialogResult ShowDialog(string message)
        {
            return ShowDialog(message, MessageDialogButtons.OK);
        }

        public MessageDialogResult ShowDialog(string message, MessageDialogButtons buttons)
        {
            // Sizes the form to the bounds of the shell's body workspace, which must resolve to a
            // Control under this key or the cast throws.
            Control bodyPlaceHolder = (Control)RootWorkItem.Workspaces.Get("workspace:Body");
            messageForm.Bounds = bodyPlaceHolder.Bounds;
            messageForm.Buttons = buttons;

            // if the message starts with <html then assume it's HTML
            if (message == null || !message.StartsWith("<html", StringComparison.OrdinalIgnoreCase))
            {
                messageForm.Message = message;
            }
            else
            {
                messageForm.Html = message;
            }

            response = null;

            try
            {
                messageForm.ShowDialog();
            }
            catch (Exception ex)
            {
                // A failure while showing the form is reported in a plain message box, and the
                // form's current Result is still returned below.
                MessageBox.Show(ex.ToString());
            }

            return messageForm.Result;
        }

        public void Show(string message, MessageDialogButtons buttons, MessageDialogResponse response)
        {
            Control bodyPlaceHolder = (Control)RootWorkItem.Workspaces.Get("workspace:Body");
            messageForm.Bounds = bodyPlaceHolder.Bounds;
            messageForm.Buttons = buttons;

            // if the message starts with <html then assume it's HTML
            if (message == null || !message.StartsWith("<html", StringComparison.OrdinalIgnoreCase))
            {
                messageForm.Message = message;
            }
            else
            {
                messageForm.Html = message;
            }

            // Stored so messageForm_ResultReady can pass the user's choice to the caller and then
            // hide the form.
            this.response = response;
            messageForm.Show();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            messageForm.Dispose();
        }

        #endregion
    }
}
