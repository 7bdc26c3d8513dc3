/*
 * Collects an old username and password plus a new username with a confirmed password, and exposes
 * them as string properties. Every text edit and every toggle of the show-passwords box runs
 * UpdateView, which recomputes whether the OK button may be enabled and which password fields are
 * masked. UpdateView then finds the nearest ancestor that hosts buttons and asks it to refresh.
 * Clicking OK raises the Update event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    public class RepairConnectUsernameView : ProlinkView, IRepairConnectUsernameView, IButtonSupport
    {
        private IContainer components;
        private CheckBox checkBoxShowPasswords;
        private Label labelError;
        private ProlinkTextBox textBoxOldPassword;
        private Label labelOldPassword;
        private ProlinkTextBox textBoxOldUsername;
        private Label labelOldUsername;
        private Label labelTitle;
        private ProlinkTextBox textBoxNewPassword1;
        private Label labelNewPassword;
        private ProlinkTextBox textBoxNewUsername;
        private Label labelNewUsername;
        private ProlinkTextBox textBoxNewPassword2;
        private Label label3;

        public RepairConnectUsernameView()
        {
            InitializeComponent();

            // Each field is capped at 100 characters; this is set after InitializeComponent so the
            // designer code cannot overwrite it.
            textBoxOldUsername.MaxLength = 100;
            textBoxOldPassword.MaxLength = 100;
            textBoxNewUsername.MaxLength = 100;
            textBoxNewPassword1.MaxLength = 100;
            textBoxNewPassword2.MaxLength = 100;
        }

        public override void OnActivated()
        {
            // Runs before the base call so that Button1Enabled and the password masking are
            // current when the view is activated; the old password box only gets its mask here,
            // because the designer leaves its PasswordChar unset.
            UpdateView();
            base.OnActivated();
        }

        /// <summary>
        /// Raises Update with no payload; the entered values are read back through the OldUsername
        /// to NewPassword2 properties.
        /// </summary>
        private void OnButton1Clicked()
        {
            if (Update != null)
            {
                Update(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Checks the control itself first and then each Parent in turn, returning the first
        /// IButtonSupporter found or null once the top is reached; called with this, the view
        /// itself is tested before any container.
        /// </summary>
        private static IButtonSupporter FindButtonSupporter(Control control)
        {
            if (control == null)
            {
                return null;
            }

            var supporter = control as IButtonSupporter;

            return supporter ?? FindButtonSupporter(control.Parent);
        }

        private void UpdateView()
        {
            // OK stays disabled until all five fields hold at least one character.
            Button1Enabled = textBoxOldUsername.TextLength > 0 && textBoxOldPassword.TextLength > 0
                && textBoxNewUsername.TextLength > 0 && textBoxNewPassword1.TextLength > 0
                && textBoxNewPassword2.TextLength > 0;

            // '\0' shows the text plainly, and '*' masks it.
            textBoxOldPassword.PasswordChar = checkBoxShowPasswords.Checked ? '\0' : '*';
            textBoxNewPassword1.PasswordChar = checkBoxShowPasswords.Checked ? '\0' : '*';
            textBoxNewPassword2.PasswordChar = checkBoxShowPasswords.Checked ? '\0' : '*';

            var parent = FindButtonSupporter(this);

            if (parent != null)
            {
                // The host re-reads Button1Enabled and the other button properties, so it must be
                // called after they change.
                parent.UpdateButtons();
            }
        }

        private void checkBoxShowPasswords_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        public event EventHandler Update;
        public string OldUsername
        {
            get { return textBoxOldUsername.Text; }
            set { textBoxOldUsername.Text = value; }
        }

        public string OldPassword
        {
            get { return textBoxOldPassword.Text; }
            set { textBoxOldPassword.Text = value; }
        }

        public string NewUsername
        {
            get { return textBoxNewUsername.Text; }
            set { textBoxNewUsername.Text = value; }
        }

        public string NewPassword1
        {
            get { return textBoxNewPassword1.Text; }
            set { textBoxNewPassword1.Text = value; }
        }

        public string NewPassword2
        {
            get { return textBoxNewPassword2.Text; }
            set { textBoxNewPassword2.Text = value; }
        }

        public void ShowErrorMessage(string message)
        {
            labelError.Text = message;
        }

        #region IButtonSupport Members

        public Action Button1Action
        {
            get { return OnButton1Clicked; }
        }

        public bool BackButtonVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Stays false until UpdateView runs, and only UpdateView changes it.
        /// </summary>
        public bool Button1Enabled { get; private set; }
        public string Button1Text { get { return Strings.OK; } }
        public Action Button2Action { get { return null; } }

        public bool Button2Enabled
        {
            get { return false; }
        }

        public string Button2Text { get { return null; } }

        #endregion IButtonSupport Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels sit at x 20 and inputs at x 259, with rows 36 px apart; tab order runs down the
        /// form from 0 to 5.
        /// </summary>
        private void InitializeComponent()
        {
            checkBoxShowPasswords = new CheckBox();
            labelError = new Label();
            textBoxOldPassword = new ProlinkTextBox();
            labelOldPassword = new Label();
            textBoxOldUsername = new ProlinkTextBox();
            labelOldUsername = new Label();
            labelTitle = new Label();
            textBoxNewPassword1 = new ProlinkTextBox();
            labelNewPassword = new Label();
            textBoxNewUsername = new ProlinkTextBox();
            labelNewUsername = new Label();
            textBoxNewPassword2 = new ProlinkTextBox();
            label3 = new Label();
            SuspendLayout();
            //
            // checkBoxShowPasswords
            //
            checkBoxShowPasswords.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkBoxShowPasswords.Location = new Point(259, 248);
            checkBoxShowPasswords.Name = "checkBoxShowPasswords";
            checkBoxShowPasswords.Size = new Size(252, 26);
            checkBoxShowPasswords.TabIndex = 5;
            checkBoxShowPasswords.Text = "Show Passwords";
            checkBoxShowPasswords.CheckStateChanged += checkBoxShowPasswords_CheckStateChanged;
            //
            // labelError
            //
            labelError.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelError.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelError.ForeColor = Color.Red;
            labelError.Location = new Point(20, 287);
            labelError.Name = "labelError";
            labelError.Size = new Size(660, 40);
            labelError.TextAlign = ContentAlignment.TopCenter;
            //
            // textBoxOldPassword
            //
            textBoxOldPassword.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            textBoxOldPassword.Location = new Point(259, 110);
            textBoxOldPassword.Name = "textBoxOldPassword";
            textBoxOldPassword.Size = new Size(252, 26);
            textBoxOldPassword.TabIndex = 1;
            textBoxOldPassword.TextChanged += textBox_TextChanged;
            //
            // labelOldPassword
            //
            labelOldPassword.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelOldPassword.Location = new Point(20, 113);
            labelOldPassword.Name = "labelOldPassword";
            labelOldPassword.Size = new Size(233, 26);
            labelOldPassword.Text = "Old Password:";
            labelOldPassword.TextAlign = ContentAlignment.TopRight;
            //
            // textBoxOldUsername
            //
            textBoxOldUsername.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            textBoxOldUsername.Location = new Point(259, 74);
            textBoxOldUsername.Name = "textBoxOldUsername";
            textBoxOldUsername.Size = new Size(252, 26);
            textBoxOldUsername.TabIndex = 0;
            textBoxOldUsername.TextChanged += textBox_TextChanged;
            //
            // labelOldUsername
            //
            labelOldUsername.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelOldUsername.Location = new Point(20, 77);
            labelOldUsername.Name = "labelOldUsername";
            labelOldUsername.Size = new Size(233, 26);
            labelOldUsername.Text = "Old Username:";
            labelOldUsername.TextAlign = ContentAlignment.TopRight;
            //
            // labelTitle
            //
            labelTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelTitle.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelTitle.Location = new Point(20, 20);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(660, 40);
            labelTitle.Text = "Please establish a new username and password to access the Repair Connect service.";
            //
            // textBoxNewPassword1
            //
            textBoxNewPassword1.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            textBoxNewPassword1.Location = new Point(259, 182);
            textBoxNewPassword1.Name = "textBoxNewPassword1";
            textBoxNewPassword1.PasswordChar = '*';
            textBoxNewPassword1.Size = new Size(252, 26);
            textBoxNewPassword1.TabIndex = 3;
            textBoxNewPassword1.TextChanged += textBox_TextChanged;
            //
            // labelNewPassword
            //
            labelNewPassword.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelNewPassword.Location = new Point(20, 185);
            labelNewPassword.Name = "labelNewPassword";
            labelNewPassword.Size = new Size(233, 26);
            labelNewPassword.Text = "New Password:";
            labelNewPassword.TextAlign = ContentAlignment.TopRight;
            //
            // textBoxNewUsername
            //
            textBoxNewUsername.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            textBoxNewUsername.Location = new Point(259, 146);
            textBoxNewUsername.Name = "textBoxNewUsername";
            textBoxNewUsername.Size = new Size(252, 26);
            textBoxNewUsername.TabIndex = 2;
            textBoxNewUsername.TextChanged += textBox_TextChanged;
            //
            // labelNewUsername
            //
            labelNewUsername.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelNewUsername.Location = new Point(20, 149);
            labelNewUsername.Name = "labelNewUsername";
            labelNewUsername.Size = new Size(233, 26);
            labelNewUsername.Text = "New Username:";
            labelNewUsername.TextAlign = ContentAlignment.TopRight;
            //
            // textBoxNewPassword2
            //
            textBoxNewPassword2.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            textBoxNewPassword2.Location = new Point(259, 218);
            textBoxNewPassword2.Name = "textBoxNewPassword2";
            textBoxNewPassword2.PasswordChar = '*';
            textBoxNewPassword2.Size = new Size(252, 26);
            textBoxNewPassword2.TabIndex = 4;
            textBoxNewPassword2.TextChanged += textBox_TextChanged;
            //
            // label3
            //
            label3.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label3.Location = new Point(20, 221);
            label3.Name = "label3";
            label3.Size = new Size(233, 26);
            label3.Text = "Confirm Password:";
            label3.TextAlign = ContentAlignment.TopRight;
            //
            // RepairConnectUsernameView
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(textBoxNewPassword2);
            Controls.Add(label3);
            Controls.Add(textBoxNewPassword1);
            Controls.Add(labelNewPassword);
            Controls.Add(textBoxNewUsername);
            Controls.Add(labelNewUsername);
            Controls.Add(checkBoxShowPasswords);
            Controls.Add(labelError);
            Controls.Add(textBoxOldPassword);
            Controls.Add(labelOldPassword);
            Controls.Add(textBoxOldUsername);
            Controls.Add(labelOldUsername);
            Controls.Add(labelTitle);
            Name = "RepairConnectUsernameView";
            Size = new Size(700, 400);
            ResumeLayout(false);
        }
    }
}
