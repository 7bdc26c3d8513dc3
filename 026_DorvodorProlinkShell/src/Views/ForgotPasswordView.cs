using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Asks for the account's username, with its own Reset Password (once a username is typed) and
    /// Back buttons (the body workspace shows no footer buttons).
    /// </summary>
    public class ForgotPasswordView : ProlinkView, IForgotPasswordView, IButtonSupport
    {
        private Label labelUsername;
        private ProlinkTextBox textBoxUsername;
        private ProlinkButton buttonResetPassword;
        private ProlinkButton buttonBack;

        public ForgotPasswordView()
        {
            InitializeComponent();
        }

        public event EventHandler ResetPassword;

        public string Username
        {
            get { return textBoxUsername.Text; }
            set { textBoxUsername.Text = value; }
        }

        /// <summary>
        /// The lambda reads ResetPassword when clicked, not when built, so handlers added after the
        /// button was wired are still raised.
        /// </summary>
        public Action Button1Action { get { return () => ResetPassword?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Reset Password is offered only once a username is typed. The text box's TextChanged
        /// handler re-reads this value to enable or disable the view's own button.
        /// </summary>
        public bool Button1Enabled { get { return !string.IsNullOrEmpty(Username); } }
        public string Button1Text { get { return "Reset Password"; } }
        public Action Button2Action { get { return null; } }
        public bool Button2Enabled { get { return false; } }
        public string Button2Text { get { return null; } }
        public bool BackButtonVisible { get { return true; } }

        private void InitializeComponent()
        {
            labelUsername = new Label();
            textBoxUsername = new ProlinkTextBox();
            buttonResetPassword = new ProlinkButton();
            buttonBack = new ProlinkButton();
            SuspendLayout();
            labelUsername.Location = new Point(150, 120);
            labelUsername.Size = new Size(500, 24);
            labelUsername.Text = "Username:";
            textBoxUsername.Location = new Point(150, 146);
            textBoxUsername.Size = new Size(500, 32);
            Controls.Add(labelUsername);
            textBoxUsername.TextChanged += (sender, e) => buttonResetPassword.Enabled = Button1Enabled;
            buttonResetPassword.Location = new Point(450, 196);
            buttonResetPassword.Size = new Size(200, 40);
            buttonResetPassword.Text = Button1Text;
            buttonResetPassword.Enabled = false;
            buttonResetPassword.Click += (sender, e) => Button1Action();
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.Location = new Point(10, 380);
            buttonBack.Size = new Size(150, 40);
            buttonBack.Text = "Back";
            buttonBack.Click += (sender, e) => RaiseNavigateBack();
            Controls.Add(textBoxUsername);
            Controls.Add(buttonResetPassword);
            Controls.Add(buttonBack);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
