/*
 * Shows installed vehicle applications as market list items, deriving each item's action label and
 * status line from its registration state, version and trial usage. The base list view supplies
 * cab items to CreateListItem, which uses two private helpers to pick the texts.
 * InitializeComponent sets the header fonts and DPI scaling.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using RegistrationStatus = Dorvodor.IQ.Xvds.RegistrationStatus;

#endregion

namespace Dorvodor.Prolink.Shell.Views
{
    public class InstalledApplicationsView : MarketListView
    {
        private System.ComponentModel.IContainer components;

        public InstalledApplicationsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cab item is kept in Tag so handlers can get it back from a selected item, and the
        /// logo is loaded at 48x48.
        /// </summary>
        protected override MarketApplicationListItem CreateListItem(ICabItem cabItem)
        {
            return new MarketApplicationListItem
            {
                ActionText = this.GetItemActionText(cabItem),
                Logo = LogoHelper.GetLogo(cabItem.LogoPath, new Size(48, 48)),
                SubText = this.GetItemSubText(cabItem),
                Tag = cabItem,
                Text = cabItem.VehicleApplication.Description
            };
        }

        #region Private Methods

        /// <summary>
        /// Returns the upgrade prompt only for registered apps with a newer manifest major version,
        /// and the register prompt for unregistered apps other than CapControl. Every other case
        /// returns null.
        /// </summary>
        private string GetItemActionText(ICabItem cabItem)
        {
            if (cabItem.VehicleApplication.RegistrationStatus == RegistrationStatus.Registered)
            {
                // Only major versions are compared, so 2.3 installed against a 2.9 manifest gives
                // no prompt.
                if (cabItem.ManifestItem != null && cabItem.ManifestItem.Major > cabItem.VehicleApplication.Version.Major)
                {
                    return Strings.UpgradeAvailable;
                }
            }
            else if (cabItem.VehicleApplication.ApplicationId != ApplicationId.CapControl)
            {
                return Strings.Register;
            }

            return null;
        }

        private string GetItemSubText(ICabItem cabItem)
        {
            // CapControl always reads as registered, whatever its status.
            if (cabItem.VehicleApplication.RegistrationStatus == RegistrationStatus.Registered || cabItem.VehicleApplication.ApplicationId == ApplicationId.CapControl)
                return Strings.Registered;

            // The count is clamped at zero, so with a maximum of 5 and 7 uses it shows 0 with the
            // plural text rather than -2.
            int trialsLeft = Math.Max(cabItem.VehicleApplication.MaxUsageCount - cabItem.VehicleApplication.UsageCount, 0);

            if (trialsLeft == 1)
                return Strings.SingleTrialRemaining;

            return string.Format(Strings.MultipleTrialsRemaining, trialsLeft);
        }

        #endregion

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
            this.SuspendLayout();
            this.labelHeader.Font = new Font("Arial", 16F, FontStyle.Regular);
            this.labelHeader.Text = "Installed Apps";
            this.labelInstruction.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.labelInstruction.Text = "Select an application:";
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "InstalledApplicationsView";
            this.ResumeLayout(false);
        }
    }
}
