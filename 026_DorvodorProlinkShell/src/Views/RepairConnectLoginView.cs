using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// RepairConnect sign-in: username and password, Login in the footer once both are filled;
    /// Change Login opens the page that sets a new username and password.
    /// </summary>
    public class RepairConnectLoginView : ProlinkView, IRepairConnectLoginView, IButtonSupport
    {
        private Label labelUsername;
        private ProlinkTextBox textBoxUsername;
        private Label labelPassword;
        private ProlinkTextBox textBoxPassword;
        private Label labelError;

        public RepairConnectLoginView()
        {
            InitializeComponent();
        }

        public event EventHandler Login;

        [ServiceDependency]
        private IRepairConnectSettings RepairConnectSettings { get; set; }

        public string Username
        {
            get { return textBoxUsername.Text; }
            set { textBoxUsername.Text = value; }
        }

        public string Password
        {
            get { return textBoxPassword.Text; }
            set { textBoxPassword.Text = value; }
        }

        public void ShowErrorMessage(string message)
        {
            labelError.Text = message;
        }

        public Action Button1Action { get { return () => Login?.Invoke(this, EventArgs.Empty); } }
        public bool Button1Enabled { get { return textBoxUsername.TextLength > 0 && textBoxPassword.TextLength > 0; } }
        public string Button1Text { get { return "Login"; } }
        public Action Button2Action { get { return () => ApplicationController.NavigateTo("RepairConnectUsername", new Action(OnUsernamePasswordUpdated)); } }
        public bool Button2Enabled { get { return true; } }
        public string Button2Text { get { return "Change Login"; } }
        public bool BackButtonVisible { get { return true; } }

        /// <summary>
        /// The Change Login page's success step: that page closes and this one signs in with the
        /// login it saved, as Login does, so a failure shows here and a success goes on through
        /// the sign-in's own success step.
        /// </summary>
        private void OnUsernamePasswordUpdated()
        {
            Workspace.Close(Workspace.ActiveSmartPart);
            Workspace.Show(this);
            Username = RepairConnectSettings.Username;
            Password = RepairConnectSettings.Password;
            Login?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the footer to this page's buttons each time it is shown, also on coming back from
        /// Change Login, whose buttons the footer still holds.
        /// </summary>
        public override void OnActivated()
        {
            UpdateFooter();
            base.OnActivated();
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            UpdateFooter();
        }

        private void UpdateFooter()
        {
            // The view sits in a workspace inside the fault view, which shows the footer buttons.
            for (Control control = Parent; control != null; control = control.Parent)
            {
                if (control is IButtonSupporter)
                {
                    ((IButtonSupporter)control).UpdateButtons();
                    break;
                }
            }
        }

        private void InitializeComponent()
        {
            labelUsername = new Label();
            textBoxUsername = new ProlinkTextBox();
            labelPassword = new Label();
            textBoxPassword = new ProlinkTextBox();
            labelError = new Label();
            SuspendLayout();
            labelUsername.Location = new Point(150, 80);
            labelUsername.Size = new Size(500, 24);
            labelUsername.Text = "RepairConnect Username:";
            textBoxUsername.Location = new Point(150, 106);
            textBoxUsername.Size = new Size(500, 32);
            textBoxUsername.TextChanged += textBox_TextChanged;
            labelPassword.Location = new Point(150, 150);
            labelPassword.Size = new Size(500, 24);
            labelPassword.Text = "Password:";
            textBoxPassword.Location = new Point(150, 176);
            textBoxPassword.Size = new Size(500, 32);
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.TextChanged += textBox_TextChanged;
            labelError.ForeColor = Color.Red;
            labelError.Location = new Point(150, 230);
            labelError.Size = new Size(500, 60);
            Controls.Add(labelUsername);
            Controls.Add(textBoxUsername);
            Controls.Add(labelPassword);
            Controls.Add(textBoxPassword);
            Controls.Add(labelError);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
