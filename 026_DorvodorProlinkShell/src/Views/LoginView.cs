using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Sign-in with an existing account: username (the registered owner's, when there is one) and
    /// password, with its own Login, Forgot Password and Back buttons (the body workspace shows
    /// no footer buttons).
    /// </summary>
    public class LoginView : ProlinkView, ILoginView, IButtonSupport
    {
        private Label labelUsername;
        private ProlinkTextBox textBoxUsername;
        private Label labelPassword;
        private ProlinkTextBox textBoxPassword;
        private ProlinkButton buttonForgotPassword;
        private ProlinkButton buttonLogin;
        private ProlinkButton buttonBack;
        private Label labelError;
        private bool deviceIsRegistered;

        public LoginView()
        {
            InitializeComponent();
        }

        public event EventHandler ForgotPassword;
        public event EventHandler Login;

        public bool DeviceIsRegistered
        {
            get
            {
                return deviceIsRegistered;
            }

            set { deviceIsRegistered = value; }
        }

        public string Username
        {
            get { return textBoxUsername.Text; }
            set { textBoxUsername.Text = value; }
        }

        public string Password
        {
            get { return textBoxPassword.Text; }
            // This returns the box's plain text. PasswordChar only changes how the text is drawn.
            set { textBoxPassword.Text = value; }
        }

        /// <summary>
        /// The message stays in the red label until this is called again. Nothing here clears it on
        /// its own.
        /// </summary>
        public void ShowErrorMessage(string message)
        {
            labelError.Text = message;
        }

        /// <summary>
        /// The lambda reads Login when clicked, so handlers added after InitializeComponent are
        /// still raised.
        /// </summary>
        public Action Button1Action { get { return () => Login?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Login is always enabled, even with both fields empty. The view does no check of its own
        /// on username or password.
        /// </summary>
        public bool Button1Enabled { get { return true; } }
        public string Button1Text { get { return "Login"; } }
        public Action Button2Action { get { return null; } }
        public bool Button2Enabled { get { return false; } }
        public string Button2Text { get { return null; } }
        public bool BackButtonVisible { get { return true; } }

        private void InitializeComponent()
        {
            labelUsername = new Label();
            textBoxUsername = new ProlinkTextBox();
            labelPassword = new Label();
            textBoxPassword = new ProlinkTextBox();
            buttonForgotPassword = new ProlinkButton();
            labelError = new Label();
            buttonLogin = new ProlinkButton();
            buttonBack = new ProlinkButton();
            SuspendLayout();
            labelUsername.Location = new Point(150, 80);
            labelUsername.Size = new Size(500, 24);
            labelUsername.Text = "Username:";
            textBoxUsername.Location = new Point(150, 106);
            textBoxUsername.Size = new Size(500, 32);
            labelPassword.Location = new Point(150, 150);
            labelPassword.Size = new Size(500, 24);
            labelPassword.Text = "Password:";
            textBoxPassword.Location = new Point(150, 176);
            textBoxPassword.Size = new Size(500, 32);
            textBoxPassword.PasswordChar = '*';
            buttonForgotPassword.Location = new Point(150, 226);
            buttonForgotPassword.Size = new Size(200, 40);
            buttonForgotPassword.Text = "Forgot Password";
            buttonForgotPassword.Click += (sender, e) => ForgotPassword?.Invoke(this, EventArgs.Empty);
            labelError.ForeColor = Color.Red;
            labelError.Location = new Point(150, 280);
            labelError.Size = new Size(500, 60);
            Controls.Add(labelUsername);
            Controls.Add(textBoxUsername);
            Controls.Add(labelPassword);
            Controls.Add(textBoxPassword);
            Controls.Add(buttonForgotPassword);
            buttonLogin.Location = new Point(450, 226);
            buttonLogin.Size = new Size(200, 40);
            buttonLogin.Text = Button1Text;
            buttonLogin.Click += (sender, e) => Button1Action();
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.Location = new Point(10, 380);
            buttonBack.Size = new Size(150, 40);
            buttonBack.Text = "Back";
            buttonBack.Click += (sender, e) => RaiseNavigateBack();
            Controls.Add(labelError);
            Controls.Add(buttonLogin);
            Controls.Add(buttonBack);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
