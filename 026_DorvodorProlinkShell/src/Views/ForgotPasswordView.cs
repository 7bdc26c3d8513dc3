using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Asks for the account's username; Reset Password in the footer sends the request.
    /// </summary>
    public class ForgotPasswordView : ProlinkView, IForgotPasswordView, IButtonSupport
    {
        private Label labelUsername;
        private ProlinkTextBox textBoxUsername;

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

        public Action Button1Action { get { return () => ResetPassword?.Invoke(this, EventArgs.Empty); } }
        public bool Button1Enabled { get { return true; } }
        public string Button1Text { get { return "Reset Password"; } }
        public Action Button2Action { get { return null; } }
        public bool Button2Enabled { get { return false; } }
        public string Button2Text { get { return null; } }
        public bool BackButtonVisible { get { return true; } }

        private void InitializeComponent()
        {
            labelUsername = new Label();
            textBoxUsername = new ProlinkTextBox();
            SuspendLayout();
            labelUsername.Location = new Point(150, 120);
            labelUsername.Size = new Size(500, 24);
            labelUsername.Text = "Username:";
            textBoxUsername.Location = new Point(150, 146);
            textBoxUsername.Size = new Size(500, 32);
            Controls.Add(labelUsername);
            Controls.Add(textBoxUsername);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
