/*
 * A WinForms view where a printer's name, driver and port are entered. For a network port, a path
 * and optional credentials can also be entered. A presenter reads and writes all of these through
 * properties. Assigning PrinterName chooses add or update mode, which decides whether the main
 * button raises AddPrinter or UpdatePrinter. The driver and port lists must be filled through the
 * SetSupported methods before the matching properties can select anything. Changing the port or
 * the authentication check box runs UpdateView, which enables the network and credential fields
 * only when a network port is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.TouchControls;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Main.Entities;

namespace Dorvodor.Prolink.Shell.Views
{
    public class AddPrinterView : ProlinkView, IAddPrinterView
    {
        private System.ComponentModel.IContainer components = null;
        private ProlinkBackButton buttonBack;
        private ProlinkButton buttonAddPrinter;
        private Label labelTitle;
        private Label labelPrinterName;
        private ProlinkTextBox textBoxPrinterName;
        private Label labelPort;
        private Label labelDriver;
        private ProlinkComboBox comboBoxPorts;
        private ProlinkComboBox comboBoxDrivers;
        private Label labelErrorMessage;
        private Label labelUsername;
        private ProlinkTextBox textBoxUsername;
        private CheckBox checkBoxRequiresAuthentication;
        private ProlinkTextBox textBoxNetworkPath;
        private Label labelPassword;
        private ProlinkTextBox textBoxDomain;
        private ProlinkTextBox textBoxPassword;
        private Label labelDomain;
        private Label labelNetworkPath;
        private Label labelPathExample;

        /// <summary>
        /// Assigned only in InitializeView; until PrinterName is first set it stays false, so the
        /// main button raises UpdatePrinter.
        /// </summary>
        bool addingNew;

        public AddPrinterView()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            buttonBack = new ProlinkBackButton();
            buttonAddPrinter = new ProlinkButton();
            labelTitle = new Label();
            labelUsername = new Label();
            textBoxUsername = new ProlinkTextBox();
            checkBoxRequiresAuthentication = new CheckBox();
            textBoxNetworkPath = new ProlinkTextBox();
            labelPassword = new Label();
            textBoxDomain = new ProlinkTextBox();
            textBoxPassword = new ProlinkTextBox();
            labelDomain = new Label();
            labelNetworkPath = new Label();
            labelErrorMessage = new Label();
            comboBoxPorts = new ProlinkComboBox();
            comboBoxDrivers = new ProlinkComboBox();
            labelPort = new Label();
            labelDriver = new Label();
            textBoxPrinterName = new ProlinkTextBox();
            labelPrinterName = new Label();
            labelPathExample = new Label();
            SuspendLayout();
            // 
            // buttonBack
            // 
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.Location = new Point(20, 502);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(48, 48);
            buttonBack.TabIndex = 8;
            buttonBack.Click += new EventHandler(buttonBack_Click);
            // 
            // buttonAddPrinter
            // 
            buttonAddPrinter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonAddPrinter.Location = new Point(640, 502);
            buttonAddPrinter.Name = "buttonAddPrinter";
            buttonAddPrinter.Size = new Size(140, 48);
            buttonAddPrinter.TabIndex = 9;
            buttonAddPrinter.Click += new EventHandler(buttonAddPrinter_Click);
            // 
            // labelTitle
            // 
            labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            labelTitle.Location = new Point(40, 60);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(740, 24);
            // 
            // labelUsername
            // 
            labelUsername.Location = new Point(60, 250);
            labelUsername.Name = "labelUsername";
            labelUsername.Size = new Size(100, 16);
            labelUsername.Text = "Username:";
            // 
            // textBoxUsername
            // 
            textBoxUsername.Location = new Point(166, 247);
            textBoxUsername.MaxLength = 256;
            textBoxUsername.Name = "textBoxUsername";
            textBoxUsername.Size = new Size(200, 23);
            textBoxUsername.TabIndex = 5;
            // 
            // checkBoxRequiresAuthentication
            // 
            checkBoxRequiresAuthentication.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkBoxRequiresAuthentication.Location = new Point(60, 203);
            checkBoxRequiresAuthentication.Name = "checkBoxRequiresAuthentication";
            checkBoxRequiresAuthentication.Size = new Size(306, 26);
            checkBoxRequiresAuthentication.TabIndex = 4;
            checkBoxRequiresAuthentication.Text = "Authentication";
            checkBoxRequiresAuthentication.CheckStateChanged += new EventHandler(checkBoxRequiresAuthentication_CheckStateChanged);
            // 
            // textBoxNetworkPath
            // 
            textBoxNetworkPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxNetworkPath.Location = new Point(560, 135);
            textBoxNetworkPath.MaxLength = 256;
            textBoxNetworkPath.Name = "textBoxNetworkPath";
            textBoxNetworkPath.Size = new Size(200, 23);
            textBoxNetworkPath.TabIndex = 3;
            // 
            // labelPassword
            // 
            labelPassword.Location = new Point(60, 285);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new Size(100, 16);
            labelPassword.Text = "Password:";
            // 
            // textBoxDomain
            // 
            textBoxDomain.Location = new Point(166, 317);
            textBoxDomain.MaxLength = 256;
            textBoxDomain.Name = "textBoxDomain";
            textBoxDomain.Size = new Size(200, 23);
            textBoxDomain.TabIndex = 7;
            // 
            // textBoxPassword
            // 
            textBoxPassword.Location = new Point(166, 282);
            textBoxPassword.MaxLength = 256;
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Size = new Size(200, 23);
            textBoxPassword.TabIndex = 6;
            // 
            // labelDomain
            // 
            labelDomain.Location = new Point(60, 320);
            labelDomain.Name = "labelDomain";
            labelDomain.Size = new Size(100, 16);
            labelDomain.Text = "Domain:";
            // 
            // labelNetworkPath
            // 
            labelNetworkPath.Location = new Point(434, 138);
            labelNetworkPath.Name = "labelNetworkPath";
            labelNetworkPath.Size = new Size(120, 16);
            labelNetworkPath.Text = "Network Path:";
            // 
            // labelErrorMessage
            // 
            labelErrorMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelErrorMessage.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelErrorMessage.ForeColor = Color.Red;
            labelErrorMessage.Location = new Point(20, 390);
            labelErrorMessage.Name = "labelErrorMessage";
            labelErrorMessage.Size = new Size(760, 32);
            labelErrorMessage.TextAlign = ContentAlignment.TopCenter;
            // 
            // comboBoxPorts
            // 
            comboBoxPorts.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxPorts.Location = new Point(186, 135);
            comboBoxPorts.Name = "comboBoxPorts";
            comboBoxPorts.Size = new Size(200, 21);
            comboBoxPorts.TabIndex = 2;
            comboBoxPorts.SelectedIndexChanged += new EventHandler(comboBoxPorts_SelectedIndexChanged);
            // 
            // comboBoxDrivers
            // 
            comboBoxDrivers.Location = new Point(560, 100);
            comboBoxDrivers.Name = "comboBoxDrivers";
            comboBoxDrivers.Size = new Size(200, 21);
            comboBoxDrivers.TabIndex = 1;
            // 
            // labelPort
            // 
            labelPort.Location = new Point(60, 138);
            labelPort.Name = "labelPort";
            labelPort.Size = new Size(120, 16);
            labelPort.Text = "Port:";
            // 
            // labelDriver
            // 
            labelDriver.Location = new Point(434, 103);
            labelDriver.Name = "labelDriver";
            labelDriver.Size = new Size(120, 16);
            labelDriver.Text = "Driver:";
            // 
            // textBoxPrinterName
            // 
            textBoxPrinterName.Location = new Point(186, 100);
            textBoxPrinterName.MaxLength = 256;
            textBoxPrinterName.Name = "textBoxPrinterName";
            textBoxPrinterName.Size = new Size(200, 23);
            textBoxPrinterName.TabIndex = 0;
            // 
            // labelPrinterName
            // 
            labelPrinterName.Location = new Point(60, 103);
            labelPrinterName.Name = "labelPrinterName";
            labelPrinterName.Size = new Size(120, 16);
            labelPrinterName.Text = "Printer Name:";
            // 
            // labelPathExample
            // 
            labelPathExample.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            labelPathExample.Location = new Point(560, 161);
            labelPathExample.Name = "labelPathExample";
            labelPathExample.Size = new Size(220, 16);
            labelPathExample.Text = "eg. \\\\server\\printer or 192.168.0.21";
            // 
            // AddPrinterView
            // 
            AcceptButton = buttonAddPrinter;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(labelPathExample);
            Controls.Add(labelUsername);
            Controls.Add(textBoxUsername);
            Controls.Add(checkBoxRequiresAuthentication);
            Controls.Add(textBoxNetworkPath);
            Controls.Add(labelPassword);
            Controls.Add(textBoxDomain);
            Controls.Add(textBoxPassword);
            Controls.Add(labelDomain);
            Controls.Add(labelNetworkPath);
            Controls.Add(labelErrorMessage);
            Controls.Add(comboBoxPorts);
            Controls.Add(comboBoxDrivers);
            Controls.Add(labelPort);
            Controls.Add(labelDriver);
            Controls.Add(textBoxPrinterName);
            Controls.Add(labelPrinterName);
            Controls.Add(labelTitle);
            Controls.Add(buttonAddPrinter);
            Controls.Add(buttonBack);
            Name = "AddPrinterView";
            ResumeLayout(false);
        }

        //----------
        // Methods
        //----------
        
        void InitializeView()
        {
            // An empty or null name means a new printer. The button and title texts are not set
            // anywhere else, so they stay blank until PrinterName has been assigned once.
            addingNew = string.IsNullOrEmpty(PrinterName);

            buttonAddPrinter.Text = addingNew ? Strings.Add : Strings.Update;
            labelTitle.Text = addingNew ? Strings.AddPrinter : Strings.UpdatePrinter;
        }

        void UpdateView()
        {
            bool networkPathEnabled = false;

            // With no port selected (index -1), every network and credential field stays disabled.
            if (comboBoxPorts.SelectedIndex != -1)
            {
                // The Tag holds the PrinterPortItem stored by SetSupportedPrinterPorts.
                PrinterPortItem item = (PrinterPortItem)comboBoxPorts.SelectedItem.Tag;
                networkPathEnabled = item.Port == Port.NetworkPrinter;
            }

            labelNetworkPath.Enabled = networkPathEnabled;
            textBoxNetworkPath.Enabled = networkPathEnabled;

            checkBoxRequiresAuthentication.Enabled = networkPathEnabled;
            // Credential fields need both a network port and the check box. For example, a network
            // port with the box unchecked enables the path and the check box but leaves username,
            // password and domain disabled. Disabled fields keep their text.
            labelUsername.Enabled = networkPathEnabled && checkBoxRequiresAuthentication.Checked;
            textBoxUsername.Enabled = networkPathEnabled && checkBoxRequiresAuthentication.Checked;
            labelPassword.Enabled = networkPathEnabled && checkBoxRequiresAuthentication.Checked;
            textBoxPassword.Enabled = networkPathEnabled && checkBoxRequiresAuthentication.Checked;
            labelDomain.Enabled = networkPathEnabled && checkBoxRequiresAuthentication.Checked;
            textBoxDomain.Enabled = networkPathEnabled && checkBoxRequiresAuthentication.Checked;
        }

        //----------------
        // Event Handlers
        //----------------

        void buttonAddPrinter_Click(object sender, EventArgs e)
        {
            // Each event is raised only when it has a subscriber; otherwise the click does
            // nothing.
            if (addingNew)
            {
                if (AddPrinter != null)
                    AddPrinter(this, EventArgs.Empty);
            }
            else
            {
                if (UpdatePrinter != null)
                    UpdatePrinter(this, EventArgs.Empty);
            }
        }

        void buttonBack_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        void checkBoxRequiresAuthentication_CheckStateChanged(object sender, EventArgs e)
        {
            // Both handlers share one refresh, so the enabled states are recomputed from the
            // current port and check box every time.
            UpdateView();
        }

        void comboBoxPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        //------------
        // Interfaces
        //------------

        public event EventHandler AddPrinter;
        public event EventHandler UpdatePrinter;

        public string PrinterName
        {
            get { return textBoxPrinterName.Text; }
            set
            {
                textBoxPrinterName.Text = value;

                // The mode is re-evaluated on every assignment. Text the user types later does not
                // change it.
                InitializeView();
            }
        }

        public Port PrinterPort
        {
            get
            {
                // Returns -1 cast to Port when nothing is selected, so callers must check for it
                // before use.
                if (comboBoxPorts.SelectedIndex == -1)
                    return (Port)(-1);

                PrinterPortItem item = (PrinterPortItem)comboBoxPorts.SelectedItem.Tag;
                return item.Port;
            }

            set
            {
                // Selects the first item whose Port matches. If none matches, the current
                // selection is left as it is. A new selection raises SelectedIndexChanged, which
                // refreshes the field states.
                foreach (ProlinkListItem listItem in comboBoxPorts.Items)
                {
                    var item = (PrinterPortItem)listItem.Tag;

                    if (item.Port == value)
                    {
                        comboBoxPorts.SelectedItem = listItem;
                        return;
                    }
                }
            }
        }

        public PrinterType PrinterDriver
        {
            get
            {
                // Returns -1 cast to PrinterType when no driver is selected.
                if (comboBoxDrivers.SelectedIndex == -1)
                    return (PrinterType)(-1);

                PrinterDriverItem item = (PrinterDriverItem)comboBoxDrivers.SelectedItem.Tag;
                return item.Driver;
            }

            set
            {
                // Searches only items already added by SetSupportedPrinterDrivers, so set this
                // property after filling the list.
                foreach (ProlinkListItem listItem in comboBoxDrivers.Items)
                {
                    var item = (PrinterDriverItem)listItem.Tag;

                    if (item.Driver == value)
                    {
                        comboBoxDrivers.SelectedItem = listItem;
                        return;
                    }
                }
            }
        }

        public string NetworkPath
        {
            get { return textBoxNetworkPath.Text; }
            set { textBoxNetworkPath.Text = value; }
        }

        public bool RequiresAuthentication
        {
            get { return checkBoxRequiresAuthentication.Checked; }
            // A change of Checked raises CheckStateChanged, which reruns UpdateView.
            set { checkBoxRequiresAuthentication.Checked = value; }
        }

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

        public string Domain
        {
            get { return textBoxDomain.Text; }
            set { textBoxDomain.Text = value; }
        }

        public void SetSupportedPrinterDrivers(IEnumerable<PrinterDriverItem> drivers)
        {
            // The update block brackets the rebuild of the list. Any earlier items are removed,
            // and a null sequence leaves the list empty.
            comboBoxDrivers.BeginUpdate();

            comboBoxDrivers.Items.Clear();

            if (drivers != null)
            {
                foreach (var driver in drivers)
                {
                    // The Description is shown, while the Tag keeps the PrinterDriverItem that the
                    // PrinterDriver getter casts back.
                    var listItem = new ProlinkListItem(driver.Description) { Tag = driver };
                    comboBoxDrivers.Items.Add(listItem);
                }
            }

            comboBoxDrivers.EndUpdate();
        }

        public void SetSupportedPrinterPorts(IEnumerable<PrinterPortItem> ports)
        {
            // Same rebuild as for drivers; set PrinterPort only after this call.
            comboBoxPorts.BeginUpdate();

            comboBoxPorts.Items.Clear();

            if (ports != null)
            {
                foreach (var port in ports)
                {
                    var listItem = new ProlinkListItem(port.Description) { Tag = port };
                    comboBoxPorts.Items.Add(listItem);
                }
            }

            comboBoxPorts.EndUpdate();
        }

        public void ShowErrorMessage(string message)
        {
            // Replaces any earlier message; nothing else in this view changes the label's text.
            labelErrorMessage.Text = message;
        }

    }
}
