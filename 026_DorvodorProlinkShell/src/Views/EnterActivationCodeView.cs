using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Takes an activation code for the named application; Register in the footer hands it on.
    /// </summary>
    public class EnterActivationCodeView : ProlinkView, IEnterActivationCodeView, IButtonSupport
    {
        private Label labelApplicationName;
        private Label labelActivationCode;
        private ProlinkTextBox textBoxActivationCode;

        public EnterActivationCodeView()
        {
            InitializeComponent();
        }

        public event EventHandler RegisterApplication;

        public string ActivationCode
        {
            get { return textBoxActivationCode.Text.Trim(); }
        }

        public string ApplicationName
        {
            get { return labelApplicationName.Text; }
            set { labelApplicationName.Text = value; }
        }

        public Action Button1Action { get { return () => RegisterApplication?.Invoke(this, EventArgs.Empty); } }
        public bool Button1Enabled { get { return true; } }
        public string Button1Text { get { return "Register"; } }
        public Action Button2Action { get { return null; } }
        public bool Button2Enabled { get { return false; } }
        public string Button2Text { get { return null; } }
        public bool BackButtonVisible { get { return true; } }

        private void InitializeComponent()
        {
            labelApplicationName = new Label();
            labelActivationCode = new Label();
            textBoxActivationCode = new ProlinkTextBox();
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
            Controls.Add(textBoxActivationCode);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
