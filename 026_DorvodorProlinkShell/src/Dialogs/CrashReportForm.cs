namespace Dorvodor.Prolink.Shell.Dialogs
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.Prolink.Controls;
    using Dorvodor.Prolink.Infrastructure.Services;

    /// <summary>
    /// Full-screen report of an unhandled exception: its type, message and stack trace, closed
    /// with OK.
    /// </summary>
    public class CrashReportForm : Form
    {
        private readonly TextBox textBoxDetails;
        private readonly ProlinkButton buttonOk;

        public CrashReportForm(Exception exception)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Maximized;
            this.BackColor = Color.White;
            this.Text = "Unexpected Error";

            var labelTitle = new Label();
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Height = 40;
            labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            labelTitle.Text = "An unexpected error occurred.";

            this.textBoxDetails = new TextBox();
            this.textBoxDetails.Dock = DockStyle.Fill;
            this.textBoxDetails.Multiline = true;
            this.textBoxDetails.ReadOnly = true;
            this.textBoxDetails.ScrollBars = ScrollBars.Both;
            // A null exception gives an empty details box rather than failing while the crash is
            // being reported.
            this.textBoxDetails.Text = exception == null ? string.Empty : exception.ToString();

            this.buttonOk = new ProlinkButton();
            this.buttonOk.Dock = DockStyle.Bottom;
            this.buttonOk.Height = 48;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += (sender, e) => this.Close();

            // Docking lays out the last added control first. The title and button claim their
            // edges before the details box fills what is left.
            this.Controls.Add(this.textBoxDetails);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(labelTitle);
        }

        /// <summary>
        /// Shows the report modally; the only answer is OK.
        /// </summary>
        public new MessageDialogResult ShowDialog()
        {
            // Whatever the form returns, the caller always gets OK.
            base.ShowDialog();
            return MessageDialogResult.OK;
        }
    }
}
