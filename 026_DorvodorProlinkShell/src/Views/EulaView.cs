using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Shows the licence agreement with its own Accept and Decline buttons (the body workspace
    /// shows no footer buttons); Save (shown only while external storage is attached) copies it out.
    /// </summary>
    public class EulaView : ProlinkView, IEulaView, IButtonSupport
    {
        private RichTextBox richTextBoxEula;
        private ProlinkButton buttonSave;
        private ProlinkButton buttonAccept;
        private ProlinkButton buttonDecline;

        public EulaView()
        {
            InitializeComponent();
        }

        public event EventHandler Accept;
        public event EventHandler Decline;
        public event EventHandler Save;

        public bool ExternalStorageAttached
        {
            // The Save button's visibility is the only state, so the getter reports what was last
            // set.
            get { return buttonSave.Visible; }
            set { buttonSave.Visible = value; }
        }

        public string EulaRtf
        {
            get
            {
                // RichTextBox returns RTF either way, so text that was set as plain comes back
                // wrapped in RTF.
                return richTextBoxEula.Rtf;
            }

            set
            {
                // Text that is not RTF is shown as it stands.
                try
                {
                    // An ArgumentException here means the value is not valid RTF.
                    richTextBoxEula.Rtf = value;
                }
                catch (ArgumentException)
                {
                    richTextBoxEula.Text = value;
                }
            }
        }

        public Action Button1Action { get { return () => Accept?.Invoke(this, EventArgs.Empty); } }
        public bool Button1Enabled { get { return true; } }
        public string Button1Text { get { return "Accept"; } }
        public Action Button2Action { get { return () => Decline?.Invoke(this, EventArgs.Empty); } }
        public bool Button2Enabled { get { return true; } }
        public string Button2Text { get { return "Decline"; } }
        /// <summary>
        /// Back is never offered, so Accept and Decline are the only actions.
        /// </summary>
        public bool BackButtonVisible { get { return false; } }

        private void InitializeComponent()
        {
            richTextBoxEula = new RichTextBox();
            buttonSave = new ProlinkButton();
            buttonAccept = new ProlinkButton();
            buttonDecline = new ProlinkButton();
            SuspendLayout();
            richTextBoxEula.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            richTextBoxEula.Location = new Point(10, 10);
            richTextBoxEula.Size = new Size(780, 360);
            richTextBoxEula.ReadOnly = true;
            richTextBoxEula.BackColor = Color.White;
            buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSave.Location = new Point(640, 380);
            buttonSave.Size = new Size(150, 40);
            buttonSave.Text = "Save";
            buttonSave.Visible = false;
            buttonSave.Click += (sender, e) => Save?.Invoke(this, EventArgs.Empty);
            buttonAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonAccept.Location = new Point(10, 380);
            buttonAccept.Size = new Size(150, 40);
            buttonAccept.Text = Button1Text;
            buttonAccept.Click += (sender, e) => Button1Action();
            buttonDecline.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonDecline.Location = new Point(170, 380);
            buttonDecline.Size = new Size(150, 40);
            buttonDecline.Text = Button2Text;
            buttonDecline.Click += (sender, e) => Button2Action();
            Controls.Add(buttonSave);
            Controls.Add(buttonAccept);
            Controls.Add(buttonDecline);
            Controls.Add(richTextBoxEula);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
