using System;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Entities;

namespace Dorvodor.Prolink.Shell.Views
{
    partial class ApplicationsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.prolinkApplicationListInstalled = new Dorvodor.Prolink.Controls.ProlinkApplicationList();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.labelTitle = new System.Windows.Forms.Label();
            this.prolinkTabControl1 = new Dorvodor.Prolink.Controls.ProlinkTabControl();
            this.prolinkTabPageAvailable = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.prolinkPinWheelAvailable = new Dorvodor.Prolink.Controls.ProlinkPinWheelWithText();
            this.prolinkApplicationListAvailable = new Dorvodor.Prolink.Controls.ProlinkApplicationList();
            this.prolinkTabPageInstalled = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.labelErrorMessage = new System.Windows.Forms.Label();
            this.prolinkTabControl1.SuspendLayout();
            this.prolinkTabPageAvailable.SuspendLayout();
            this.prolinkTabPageInstalled.SuspendLayout();
            this.SuspendLayout();

            // prolinkApplicationListInstalled
            // 
            this.prolinkApplicationListInstalled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.prolinkApplicationListInstalled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkApplicationListInstalled.Location = new System.Drawing.Point(0, 0);
            this.prolinkApplicationListInstalled.Name = "prolinkApplicationListInstalled";
            this.prolinkApplicationListInstalled.Size = new System.Drawing.Size(718, 319);
            this.prolinkApplicationListInstalled.TabIndex = 6;
            this.prolinkApplicationListInstalled.ValueMember = null;
            this.prolinkApplicationListInstalled.ItemActivate += new System.EventHandler(this.prolinkApplicationListInstalled_ItemActivate);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 7;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(504, 24);
            this.labelTitle.Text = "Applications";
            // 
            // prolinkTabControl1
            // 
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageAvailable);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageInstalled);
            this.prolinkTabControl1.Location = new System.Drawing.Point(60, 100);
            this.prolinkTabControl1.Name = "prolinkTabControl1";
            this.prolinkTabControl1.SelectedIndex = 0;
            this.prolinkTabControl1.Size = new System.Drawing.Size(720, 360);
            this.prolinkTabControl1.TabIndex = 12;
            this.prolinkTabControl1.TabSize = new System.Drawing.Size(160, 40);
            this.prolinkTabControl1.SelectedIndexChanged += new System.EventHandler(this.prolinkTabControl1_SelectedIndexChanged);
            // 
            // prolinkTabPageAvailable
            // 
            this.prolinkTabPageAvailable.Controls.Add(this.prolinkPinWheelAvailable);
            this.prolinkTabPageAvailable.Controls.Add(this.prolinkApplicationListAvailable);
            this.prolinkTabPageAvailable.Location = new System.Drawing.Point(1, 40);
            this.prolinkTabPageAvailable.Name = "prolinkTabPageAvailable";
            this.prolinkTabPageAvailable.Size = new System.Drawing.Size(718, 319);
            this.prolinkTabPageAvailable.Text = "Available";
            // 
            // prolinkPinWheelAvailable
            // 
            this.prolinkPinWheelAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkPinWheelAvailable.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkPinWheelAvailable.Location = new System.Drawing.Point(0, 0);
            this.prolinkPinWheelAvailable.Name = "prolinkPinWheelAvailable";
            this.prolinkPinWheelAvailable.Size = new System.Drawing.Size(718, 319);
            this.prolinkPinWheelAvailable.Text = "Searching for available applications...";
            // 
            // prolinkApplicationListAvailable
            // 
            this.prolinkApplicationListAvailable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.prolinkApplicationListAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkApplicationListAvailable.Location = new System.Drawing.Point(0, 0);
            this.prolinkApplicationListAvailable.Name = "prolinkApplicationListAvailable";
            this.prolinkApplicationListAvailable.Size = new System.Drawing.Size(718, 319);
            this.prolinkApplicationListAvailable.TabIndex = 0;
            this.prolinkApplicationListAvailable.ValueMember = null;
            this.prolinkApplicationListAvailable.ItemActivate += new System.EventHandler(this.prolinkApplicationListAvailable_ItemActivate);
            // 
            // prolinkTabPageInstalled
            // 
            this.prolinkTabPageInstalled.Controls.Add(this.prolinkApplicationListInstalled);
            this.prolinkTabPageInstalled.Location = new System.Drawing.Point(1, 40);
            this.prolinkTabPageInstalled.Name = "prolinkTabPageInstalled";
            this.prolinkTabPageInstalled.Size = new System.Drawing.Size(718, 319);
            this.prolinkTabPageInstalled.Text = "Installed";
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelErrorMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.labelErrorMessage.Location = new System.Drawing.Point(60, 465);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Size = new System.Drawing.Size(720, 32);
            this.labelErrorMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ApplicationsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.prolinkTabControl1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.labelTitle);
            this.Name = "ApplicationsView";
            this.prolinkTabControl1.ResumeLayout(false);
            this.prolinkTabPageAvailable.ResumeLayout(false);
            this.prolinkTabPageInstalled.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ProlinkApplicationList prolinkApplicationListInstalled;
        private ProlinkBackButton buttonBack;
        private Label labelTitle;
        private ProlinkTabControl prolinkTabControl1;
        private ProlinkTabPage prolinkTabPageInstalled;
        private ProlinkTabPage prolinkTabPageAvailable;
        private ProlinkApplicationList prolinkApplicationListAvailable;
        private ProlinkPinWheelWithText prolinkPinWheelAvailable;
        private Label labelErrorMessage;
    }
}
