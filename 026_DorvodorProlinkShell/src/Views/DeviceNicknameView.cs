/*
 * Shows one text box for a device nickname and hands the result to listeners through
 * IDeviceNicknameView. DeviceNickname reads and writes the text box directly, so a caller can
 * prefill it and read it back after DeviceNicknameEntered fires. OK, which is also the form's
 * accept button, hides the on-screen keyboard and raises that event. Back only asks to navigate
 * back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Screen for prompting user to edit their device's nickname
    /// </summary>
    public class DeviceNicknameView : ProlinkView, IDeviceNicknameView
    {
        #region Fields (7) 

        private IContainer components;
        private Label labelTitle;
        private Label labelDeviceNickname;
        private ProlinkTextBox textBoxDeviceNickname;
        private Label labelDeviceNicknameExample;
        private ProlinkButton buttonOk;
        private ProlinkBackButton buttonBack;

        #endregion Fields 

        public DeviceNicknameView()
        {
            InitializeComponent();     
        }
        #region Methods (4) 


        // Protected Methods (1) 

        /// <summary>
        /// Override of form class Dispose method.
        /// </summary>
        /// <param name="disposing">True if we are disposing, false otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        // Private Methods (2) 

        private void buttonBack_Click( object sender, EventArgs e )
        {
            // Leaves the nickname unsaved, and DeviceNicknameEntered is not raised on this path.
            RaiseNavigateBack();
        }

        private void buttonOk_Click( object sender, EventArgs e )
        {
            // Hidden before the event is raised, so listeners run with the keyboard already
            // closed.
            Keyboard.Hide();

            // Raised only when something has subscribed, because invoking a null delegate would
            // throw.
            if ( DeviceNicknameEntered != null )
                DeviceNicknameEntered( this, EventArgs.Empty );                               
        }

        #endregion Methods 

        #region IDeviceNicknameView Members

        /// <summary>
        /// No trimming or checking is done. An empty box is returned as an empty string.
        /// </summary>
        public string DeviceNickname
        {
            get
            {
                return textBoxDeviceNickname.Text;
            }
            set
            {
                textBoxDeviceNickname.Text = value;
            }
        }

        public event EventHandler DeviceNicknameEntered;

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelDeviceNickname = new System.Windows.Forms.Label();
            this.textBoxDeviceNickname = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelDeviceNicknameExample = new System.Windows.Forms.Label();
            this.buttonOk = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.labelTitle.Location = new Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(740, 24);
            this.labelTitle.Text = "Enter Device Nickname";
            // 
            // labelDeviceNickname
            // 
            this.labelDeviceNickname.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.labelDeviceNickname.Location = new Point(60, 103);
            this.labelDeviceNickname.Name = "labelDeviceNickname";
            this.labelDeviceNickname.Size = new Size(140, 26);
            this.labelDeviceNickname.Text = "Device Nickname:";
            // 
            // textBoxDeviceNickname
            // 
            this.textBoxDeviceNickname.Location = new Point(206, 103);
            this.textBoxDeviceNickname.Name = "textBoxDeviceNickname";
            this.textBoxDeviceNickname.Size = new Size(257, 23);
            this.textBoxDeviceNickname.TabIndex = 0;
            // 
            // labelDeviceNicknameExample
            // 
            this.labelDeviceNicknameExample.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.labelDeviceNicknameExample.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.labelDeviceNicknameExample.Location = new Point(206, 129);
            this.labelDeviceNicknameExample.Name = "labelDeviceNicknameExample";
            this.labelDeviceNicknameExample.Size = new Size(257, 29);
            this.labelDeviceNicknameExample.Text = "eg. John’s Ultra";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOk.Location = new Point(640, 502);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(140, 48);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonBack.Location = new Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(48, 48);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
            // 
            // DeviceNicknameView
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelDeviceNicknameExample);
            this.Controls.Add(this.textBoxDeviceNickname);
            this.Controls.Add(this.labelDeviceNickname);
            this.Controls.Add(this.labelTitle);
            this.Name = "DeviceNicknameView";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
