using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Takes an activation code for the named application, with its own Register and Back buttons
    /// (the body workspace shows no footer buttons).
    /// </summary>
    public class EnterActivationCodeView : ProlinkView, IEnterActivationCodeView, IButtonSupport
    {
        private Label labelApplicationName;
        private Label labelActivationCode;
        private ProlinkTextBox textBoxActivationCode;
        private ProlinkButton buttonRegister;
        private ProlinkButton buttonBack;

        public EnterActivationCodeView()
        {
            InitializeComponent();
        }

        public event EventHandler RegisterApplication;

        public string ActivationCode
        {
            // Trimmed, so spaces around the code never reach registration.
            get { return textBoxActivationCode.Text.Trim(); }
        }

        public string ApplicationName
        {
            get { return labelApplicationName.Text; }
            set { labelApplicationName.Text = value; }
        }

        /// <summary>
        /// Register is always enabled, even with nothing typed, so the handler has to check
        /// ActivationCode.
        /// </summary>
        public Action Button1Action { get { return () => RegisterApplication?.Invoke(this, EventArgs.Empty); } }
        public bool Button1Enabled { get { return true; } }
        public string Button1Text { get { return "Register"; } }
        /// <summary>
        /// There is no second button: the action is null and Button2Enabled is false, so the
        /// Enabled flag must be checked before invoking.
        /// </summary>
        public Action Button2Action { get { return null; } }
        public bool Button2Enabled { get { return false; } }
        public string Button2Text { get { return null; } }
        public bool BackButtonVisible { get { return true; } }

        private void InitializeComponent()
        {
            labelApplicationName = new Label();
            labelActivationCode = new Label();
            textBoxActivationCode = new ProlinkTextBox();
            buttonRegister = new ProlinkButton();
            buttonBack = new ProlinkButton();
            SuspendLayout();
            labelApplicationName.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            labelApplicationName.Location = new Point(150, 70);
            labelApplicationName.Size = new Size(500, 30);
            labelActivationCode.Location = new Point(150, 120);
            labelActivationCode.Size = new Size(500, 24);
            labelActivationCode.Text = "Activation Code:";
            textBoxActivationCode.Location = new Point(150, 146);
            textBoxActivationCode.Size = new Size(500, 32);
            Controls.Add(labelApplicationName);
            Controls.Add(labelActivationCode);
            buttonRegister.Location = new Point(450, 196);
            buttonRegister.Size = new Size(200, 40);
            buttonRegister.Text = Button1Text;
            buttonRegister.Click += (sender, e) => Button1Action();
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.Location = new Point(10, 380);
            buttonBack.Size = new Size(150, 40);
            buttonBack.Text = "Back";
            buttonBack.Click += (sender, e) => RaiseNavigateBack();
            Controls.Add(textBoxActivationCode);
            Controls.Add(buttonRegister);
            Controls.Add(buttonBack);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
