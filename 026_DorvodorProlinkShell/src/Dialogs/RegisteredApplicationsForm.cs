/*
 * Shows a borderless modal dialog listing vehicle applications by description and version. The
 * caller assigns DisplayedApplications and then calls ShowDialog. ShowDialog disables the shell
 * header workspace, sizes the form to the body workspace and shows it modally. OnLoad fills the
 * list from the assigned collection, sorted by description. The header's prior enabled state is
 * restored after the dialog closes.
 */
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Controls;
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VehicleApplication = Dorvodor.IQ.Platform.ActivationCodeDecoder.VehicleApplication;

namespace Dorvodor.Prolink.Shell.Dialogs
{
    public class RegisteredApplicationsForm : Form
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private ProlinkLabel label1;
        private ProlinkButton prolinkButton1;
        private Panel panel1;
        private ProlinkList listApplications;

        #endregion

        #region Properties
        
        /// <summary>
        /// Only OnLoad reads this, so assign it before showing; null leaves the list empty.
        /// </summary>
        public IEnumerable<VehicleApplication> DisplayedApplications { get; set; }

		#endregion

        #region Constructor/Dispose
        
        public RegisteredApplicationsForm()
        {
            InitializeComponent();

            Dorvodor.CE.Windows.Win32.Win32Window.UpdateWindowStyleExtended(Handle, 0, 0x04000000);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            // base dispose
            base.Dispose(disposing);
        }

		#endregion

        #region Designer

        private void InitializeComponent()
        {
            label1 = new ProlinkLabel();
            prolinkButton1 = new ProlinkButton();
            panel1 = new Panel();
            listApplications = new ProlinkList();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Dock = DockStyle.Top;
            label1.Font = new Font("Arial", 16F, FontStyle.Regular);
            label1.Location = new Point(0, 0);
            label1.Name = "label1";
            label1.Size = new Size(638, 54);
            label1.TabIndex = 2;
            label1.Text = "The following applications have been registered:";
            label1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // prolinkButton1
            // 
            prolinkButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            prolinkButton1.DialogResult = DialogResult.OK;
            prolinkButton1.Location = new Point(528, 21);
            prolinkButton1.Name = "prolinkButton1";
            prolinkButton1.Size = new Size(100, 40);
            prolinkButton1.TabIndex = 1;
            prolinkButton1.Text = "OK";
            // 
            // panel1
            // 
            panel1.Controls.Add(prolinkButton1);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 384);
            panel1.Name = "panel1";
            panel1.Size = new Size(638, 71);
            // 
            // listApplications
            // 
            listApplications.Dock = DockStyle.Fill;
            listApplications.HideSelection = true;
            listApplications.Location = new Point(0, 54);
            listApplications.Name = "listApplications";
            listApplications.Size = new Size(638, 330);
            // 
            // RegisteredApplicationsForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(800, 570);
            ControlBox = false;
            Controls.Add(listApplications);
            Controls.Add(panel1);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Name = "RegisteredApplicationsForm";
            Text = "RegisteredApplicationsForm";
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Displays the dialog over the shell body with the header disabled
        /// </summary>
        public DialogResult ShowDialog()
        {
            // Hides rather than overrides Form.ShowDialog, so the header is disabled only when the
            // call goes through this type.
            var header = (Control) RootWorkItem.Workspaces.Get("workspace:Header");
            var prevEnabled = header.Enabled;
            header.Enabled = false;
            
            // set the bounds to match the shell
            var body = (Control) RootWorkItem.Workspaces.Get("workspace:Body");
            // StartPosition is Manual, so these bounds replace the designer's 800x570 client size
            // and cover the body workspace exactly.
            Bounds = body.Bounds;

            // base show dialog 
            DialogResult = base.ShowDialog();
            // Restores the saved state rather than forcing true, so a header that was already
            // disabled stays disabled.
            header.Enabled = prevEnabled;

            // return dialog result
            return DialogResult;
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            listApplications.BeginUpdate();
            // Clearing first keeps a repeated load from duplicating rows.
            listApplications.Items.Clear();
            if (DisplayedApplications != null)
            {
                // sort the items by description first
                var sortedApps = DisplayedApplications.OrderBy(o => o.Description);
                foreach (var app in sortedApps)
                {
                    // create the item and add it
                    var item = new ProlinkListItem(app.Description)
                                   {
                                       Selectable = false,
                                       ShowSeparator = true,
                                       ShowSubText = true,
                                       SubText = string.Format("v{0}", app.Version)
                                   };
                    // Each row shows the version with a leading v, so a version that prints as 1.2
                    // appears as v1.2.
                    listApplications.Items.Add(item);
                }
            }
            listApplications.EndUpdate();
        }
    }
}
