/*
 * Lists unregistered vehicle applications and lets the user pick one to register. ShowApplications
 * rebuilds the list from cab items and stores each VehicleApplication in its item's Tag. Every
 * selection change and every refill recomputes whether the register button is enabled, which
 * requires exactly one selected item. Clicking the button reads the application back from the
 * selected item's Tag and raises RegisterApplication with it. The back button hands off to the
 * base view's navigate-back.
 */
using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
	/// <summary>
	/// Summary description for UnregisteredSoftwareView.
	/// </summary>
	public class UnregisteredSoftwareView : ProlinkView, IUnregisteredSoftwareView
	{
		#region Designer

		private System.ComponentModel.IContainer components;

		private ProlinkBackButton buttonBack;
		private ProlinkButton buttonRegisterApplication;
		private System.Windows.Forms.Label labelTitle;
		private ProlinkApplicationList prolinkListApplications;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
			this.buttonRegisterApplication = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.labelTitle = new System.Windows.Forms.Label();
			this.prolinkListApplications = new Dorvodor.Prolink.Controls.ProlinkApplicationList();
			this.SuspendLayout();
			// 
			// buttonBack
			// 
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBack.Location = new System.Drawing.Point(20, 502);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(48, 48);
			this.buttonBack.TabIndex = 1;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonRegisterApplication
			// 
			this.buttonRegisterApplication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRegisterApplication.Enabled = false;
			this.buttonRegisterApplication.Location = new System.Drawing.Point(640, 502);
			this.buttonRegisterApplication.Name = "buttonRegisterApplication";
			this.buttonRegisterApplication.Size = new System.Drawing.Size(140, 48);
			this.buttonRegisterApplication.TabIndex = 2;
			this.buttonRegisterApplication.Text = "Register Application";
			this.buttonRegisterApplication.Click += new System.EventHandler(this.buttonRegisterApplication_Click);
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelTitle.Location = new System.Drawing.Point(40, 60);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(740, 24);
			this.labelTitle.Text = "Unregistered Applications";
			// 
			// prolinkListApplications
			// 
			this.prolinkListApplications.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.prolinkListApplications.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.prolinkListApplications.Location = new System.Drawing.Point(60, 100);
			this.prolinkListApplications.Name = "prolinkListApplications";
			this.prolinkListApplications.Size = new System.Drawing.Size(720, 360);
			this.prolinkListApplications.TabIndex = 0;
			this.prolinkListApplications.SelectedIndexChanged += new System.EventHandler(this.prolinkListApplications_SelectedIndexChanged);
			// 
			// UnregisteredSoftwareView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.prolinkListApplications);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonRegisterApplication);
			this.Controls.Add(this.labelTitle);
			this.Name = "UnregisteredSoftwareView";
			this.Size = new System.Drawing.Size(800, 570);
			this.ResumeLayout(false);

		}
		#endregion
		#region Constructors

		public UnregisteredSoftwareView()
		{
			InitializeComponent();
		}

		#endregion

		#region IUnregisteredSoftwareView Members

		public event EventHandler<GenericEventArgs<VehicleApplication>> RegisterApplication;

		/// <summary>
		/// Clears and refills the list between BeginUpdate and EndUpdate so it redraws once rather
		/// than per item, then recomputes the register button state for the new contents.
		/// </summary>
		public void ShowApplications(IEnumerable<ICabItem> cabItems)
		{
            prolinkListApplications.BeginUpdate();
            prolinkListApplications.Items.Clear();

            foreach (var cabItem in cabItems)
            {
                var item = new ProlinkApplicationListItem();

                UpdateListItem(item, cabItem, cabItem.VehicleApplication);

                prolinkListApplications.Items.Add(item);
            }

            prolinkListApplications.EndUpdate();

            UpdateView();
		}

        #endregion

        #region Private methods

        private ProlinkApplicationListItem GetListItem(VehicleApplication application)
        {
            foreach (var item in prolinkListApplications.Items)
            {
                if (item.Tag == application)
                {
                    return (ProlinkApplicationListItem)item;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the application's fields onto the list item. The logo is loaded at 48x48 only
        /// when a cab item is given; otherwise the item keeps whatever logo it already has. Tag
        /// holds the application object itself so the click handler can recover it.
        /// </summary>
        private void UpdateListItem(ProlinkApplicationListItem item, ICabItem cabItem, VehicleApplication application)
        {
            if (cabItem != null)
            {
                item.Logo = LogoHelper.GetLogo(cabItem.LogoPath, new System.Drawing.Size(48, 48));
            }

            item.MaxUsageCount = application.MaxUsageCount;
            item.RegistrationStatus = application.RegistrationStatus;
            item.Tag = application;
            item.Text = application.Description;
            item.UsageCount = application.UsageCount;
            item.Version = application.Version;
        }

        /// <summary>
        /// Enables registration only for a single selection: with zero or two selected indices the
        /// button is disabled, which lets the click handler rely on SelectedItem being set.
        /// </summary>
        private void UpdateView()
        {
            buttonRegisterApplication.Enabled = prolinkListApplications.SelectedIndices.Count == 1;
        }

        #endregion

        #region Event handlers

        private void prolinkListApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            RaiseNavigateBack();
        }

        private void buttonRegisterApplication_Click(object sender, EventArgs e)
        {
            ProlinkApplicationListItem item = prolinkListApplications.SelectedItem;
            VehicleApplication application = (VehicleApplication)item.Tag;

            // Raises the event only if a handler is attached; with none, the click does nothing.
            if (RegisterApplication != null)
            {
                RegisterApplication(this, new GenericEventArgs<VehicleApplication>(application));
            }
        }

        #endregion
    }
}
