/*
 * Provides a proxy-settings form that exposes each field as a string or bool property and raises
 * UpdateSettings when Apply is used, leaving validation and saving to the event's handlers. Server
 * and port controls are enabled only while Use Proxy is checked, and credential controls only
 * while both boxes are checked. UpdateView recomputes this on activation and whenever either box
 * changes state. Error text appears only through ShowErrorMessage, and the back button hands
 * navigation to the base view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    public class ConfigureProxyView : ProlinkView, IConfigureProxyView
    {
        private IContainer components;
        private CheckBox checkBoxRequiresAuthentication;
        private ProlinkTextBox textBoxPort;
        private Label labelPort;
        private ProlinkTextBox textBoxServer;
        private Label labelServer;
        private ProlinkTextBox textBoxDomain;
        private Label labelDomain;
        private ProlinkTextBox textBoxPassword;
        private Label labelPassword;
        private ProlinkTextBox textBoxUsername;
        private Label labelUsername;
        private CheckBox checkBoxUseProxy;
        private Label labelErrorMessage;
        private ProlinkButton buttonApply;
        private Label labelHeader;
        private ProlinkBackButton prolinkBackButton1;

        public ConfigureProxyView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with EventArgs.Empty when Apply is clicked, or when Enter triggers it as the
        /// AcceptButton; handlers then read the field properties.
        /// </summary>
        public event EventHandler UpdateSettings;

        /// <summary>
        /// Setting a different value changes the box's check state, which raises CheckStateChanged
        /// and so re-runs UpdateView.
        /// </summary>
        public bool UseProxy
        {
            get
            {
                return checkBoxUseProxy.Checked;
            }

            set
            {
                checkBoxUseProxy.Checked = value;
            }
        }

        public string Server
        {
            get
            {
                return textBoxServer.Text;
            }

            set
            {
                textBoxServer.Text = value;
            }
        }

        /// <summary>
        /// Returned as raw text: the box uses numeric input, but nothing here parses or
        /// range-checks it, and an empty box yields an empty string.
        /// </summary>
        public string Port
        {
            get
            {
                return textBoxPort.Text;
            }

            set
            {
                textBoxPort.Text = value;
            }
        }

        public bool RequiresAuthentication
        {
            get
            {
                return checkBoxRequiresAuthentication.Checked;
            }

            set
            {
                checkBoxRequiresAuthentication.Checked = value;
            }
        }

        public string Username
        {
            get
            {
                return textBoxUsername.Text;
            }

            set
            {
                textBoxUsername.Text = value;
            }
        }

        /// <summary>
        /// Read from a box masked with '*'; the getter returns the unmasked text.
        /// </summary>
        public string Password
        {
            get
            {
                return textBoxPassword.Text;
            }

            set
            {
                textBoxPassword.Text = value;
            }
        }

        public string Domain
        {
            get
            {
                return textBoxDomain.Text;
            }

            set
            {
                textBoxDomain.Text = value;
            }
        }

        /// <summary>
        /// The label keeps this text until the next call, so passing an empty string is the way to
        /// clear it.
        /// </summary>
        public void ShowErrorMessage(string message)
        {
            labelErrorMessage.Text = message;
        }

        /// <summary>
        /// Refreshing on every activation makes enablement match values assigned through the
        /// properties before the view was shown.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            UpdateView();
        }

        /// <summary>
        /// Disabled controls keep their text, so the properties still return stale server or
        /// credential values when the boxes are unchecked.
        /// </summary>
        private void UpdateView()
        {
            bool enabled = checkBoxUseProxy.Checked;
            // Both boxes must be checked: with Use Proxy off and Requires Authentication on,
            // authEnabled is false and all six credential labels and boxes are disabled.
            bool authEnabled = enabled && checkBoxRequiresAuthentication.Checked;

            labelServer.Enabled = enabled;
            textBoxServer.Enabled = enabled;

            labelPort.Enabled = enabled;
            textBoxPort.Enabled = enabled;

            checkBoxRequiresAuthentication.Enabled = enabled;

            labelUsername.Enabled = authEnabled;
            textBoxDomain.Enabled = authEnabled;

            labelPassword.Enabled = authEnabled;
            textBoxPassword.Enabled = authEnabled;

            labelDomain.Enabled = authEnabled;
            textBoxUsername.Enabled = authEnabled;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // With no subscriber, clicking Apply does nothing.
            if (UpdateSettings != null)
            {
                UpdateSettings(this, EventArgs.Empty);
            }
        }

        private void checkBoxRequiresAuthentication_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void checkBoxUseProxy_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void prolinkBackButton1_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases the component container; the base class
            // handles the rest in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the two CheckStateChanged handlers that keep enablement live,
        /// and sets TabIndex so focus runs from Use Proxy (0) through the fields to Apply (8).
        /// </summary>
        private void InitializeComponent()
        {
            this.prolinkBackButton1 = new ProlinkBackButton();
            this.checkBoxUseProxy = new CheckBox();
            this.labelErrorMessage = new Label();
            this.buttonApply = new ProlinkButton();
            this.labelHeader = new Label();
            this.textBoxDomain = new ProlinkTextBox();
            this.labelDomain = new Label();
            this.textBoxPassword = new ProlinkTextBox();
            this.labelPassword = new Label();
            this.textBoxUsername = new ProlinkTextBox();
            this.labelUsername = new Label();
            this.checkBoxRequiresAuthentication = new CheckBox();
            this.textBoxPort = new ProlinkTextBox();
            this.labelPort = new Label();
            this.textBoxServer = new ProlinkTextBox();
            this.labelServer = new Label();
            this.SuspendLayout();

            this.prolinkBackButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.prolinkBackButton1.Location = new Point(20, 502);
            this.prolinkBackButton1.Name = "prolinkBackButton1";
            this.prolinkBackButton1.Size = new Size(48, 48);
            this.prolinkBackButton1.TabIndex = 7;
            this.prolinkBackButton1.Click += new EventHandler(this.prolinkBackButton1_Click);

            this.checkBoxUseProxy.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxUseProxy.Location = new Point(60, 97);
            this.checkBoxUseProxy.Name = "checkBoxUseProxy";
            this.checkBoxUseProxy.Size = new Size(720, 26);
            this.checkBoxUseProxy.TabIndex = 0;
            this.checkBoxUseProxy.Text = "Use Proxy Server";
            this.checkBoxUseProxy.CheckStateChanged += new EventHandler(this.checkBoxUseProxy_CheckStateChanged);

            this.labelErrorMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelErrorMessage.Font = new Font("Tahoma", 12f, FontStyle.Regular);
            this.labelErrorMessage.ForeColor = Color.Red;
            this.labelErrorMessage.Location = new Point(20, 391);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Size = new Size(760, 32);
            this.labelErrorMessage.TextAlign = ContentAlignment.TopCenter;

            this.buttonApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonApply.Location = new Point(640, 502);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new Size(140, 48);
            this.buttonApply.TabIndex = 8;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);

            this.labelHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelHeader.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            this.labelHeader.Location = new Point(40, 60);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new Size(738, 24);
            this.labelHeader.Text = "Configure Proxy";

            this.textBoxDomain.Location = new Point(174, 294);
            this.textBoxDomain.Name = "textBoxDomain";
            this.textBoxDomain.Size = new Size(228, 23);
            this.textBoxDomain.TabIndex = 6;

            this.labelDomain.Location = new Point(60, 297);
            this.labelDomain.Name = "labelDomain";
            this.labelDomain.Size = new Size(108, 16);
            this.labelDomain.Text = "Domain:";

            this.textBoxPassword.Location = new Point(174, 265);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new Size(228, 23);
            this.textBoxPassword.TabIndex = 5;

            this.labelPassword.Location = new Point(60, 268);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new Size(108, 16);
            this.labelPassword.Text = "Password:";

            this.textBoxUsername.Location = new Point(174, 236);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new Size(228, 23);
            this.textBoxUsername.TabIndex = 4;

            this.labelUsername.Location = new Point(60, 239);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new Size(108, 16);
            this.labelUsername.Text = "Username:";

            this.checkBoxRequiresAuthentication.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBoxRequiresAuthentication.Location = new Point(60, 204);
            this.checkBoxRequiresAuthentication.Name = "checkBoxRequiresAuthentication";
            this.checkBoxRequiresAuthentication.Size = new Size(720, 26);
            this.checkBoxRequiresAuthentication.TabIndex = 3;
            this.checkBoxRequiresAuthentication.Text = "Requires Authentication";
            this.checkBoxRequiresAuthentication.CheckStateChanged += new EventHandler(this.checkBoxRequiresAuthentication_CheckStateChanged);

            this.textBoxPort.InputType = InputType.Numeric;
            this.textBoxPort.Location = new Point(174, 158);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new Size(228, 23);
            this.textBoxPort.TabIndex = 2;

            this.labelPort.Location = new Point(60, 161);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new Size(108, 16);
            this.labelPort.Text = "Port:";

            this.textBoxServer.Location = new Point(174, 129);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new Size(228, 23);
            this.textBoxServer.TabIndex = 1;

            this.labelServer.Location = new Point(60, 132);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new Size(108, 16);
            this.labelServer.Text = "Server:";

            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.prolinkBackButton1);
            this.Controls.Add(this.checkBoxUseProxy);
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.textBoxDomain);
            this.Controls.Add(this.labelDomain);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxUsername);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.checkBoxRequiresAuthentication);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.textBoxServer);
            this.Controls.Add(this.labelServer);
            this.Name = "ConfigureProxyView";
            this.ResumeLayout(false);
        }
    }
}
