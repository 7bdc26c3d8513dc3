/*
 * Shows a device's system details and its installed applications. Each string property reads and
 * writes the text of one label. Assigning InstalledApplications stores the sequence and at once
 * rebuilds the application list. Each list entry shows the application's description in bold, with
 * subtext giving its version, its registration state and, for a suite, one indented line per
 * member application. The back button raises the navigate-back event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using RegistrationStatus = Dorvodor.IQ.Xvds.RegistrationStatus;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Main.Views;
using System.Drawing;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class SystemDetailsView : ProlinkView, ISystemDetailsView
    {
        public SystemDetailsView()
        {
            // Must run before any property is set, because every setter dereferences a label or
            // the list created here.
            InitializeComponent();
        }

        private void UpdateInstalledApplicationsList()
        {
            // The list is cleared before it is refilled, so each assignment replaces the entries
            // rather than adding to them. A null sequence leaves the list empty.
            prolinkApplicationList.BeginUpdate();

            prolinkApplicationList.Items.Clear();

            if (this.InstalledApplications != null)
            {
                foreach (VehicleApplication application in InstalledApplications)
                {
                    StringBuilder infoString = new StringBuilder();
                    infoString.AppendFormat(Strings.FormatVersion, application.Version);
                    infoString.AppendLine();

                    String registrationString = null;
                    // The count is clamped at zero so overuse never shows as negative. For
                    // example, a MaxUsageCount of 5 with a UsageCount of 7 gives -2, which is
                    // shown as 0.
                    int remainingTries = Math.Max(application.MaxUsageCount - application.UsageCount, 0);
                    // Security access is shown as registered whatever its RegistrationStatus is.
                    if (application.ApplicationId == ApplicationId.SecurityAccess)
                    {
                        registrationString = Strings.Registered;
                    }
                    else
                    {
                        // For any status other than Unregistered or Registered, registrationString
                        // stays null, and appending null adds nothing, so the subtext keeps only
                        // the version line.
                        switch (application.RegistrationStatus)
                        {
                            case RegistrationStatus.Unregistered:
                                // The singular format is used only for exactly one try. Both 0 and
                                // 2 or more use the plural format.
                                registrationString = (remainingTries == 1)
                                    ? String.Format(Strings.UnregisteredTryRemaining, remainingTries)
                                    : String.Format(Strings.UnregisteredTriesRemaining, remainingTries);
                                break;
                            case RegistrationStatus.Registered:
                                registrationString = Strings.Registered;
                                break;
                        }
                    }
                    infoString.Append(registrationString);

                    // Member applications follow on their own lines, each indented by four spaces
                    // as description then version.
                    if (application.IsSuite)
                    {
                        foreach (VehicleApplication suiteApplication in application.SuiteApplications)
                        {
                            infoString.AppendLine();
                            infoString.AppendFormat("    {0} {1}", suiteApplication.Description, suiteApplication.Version);
                        }
                    }

                    // The bold font is built from the list's own font name and size, so it matches
                    // the list's typeface.
                    ProlinkListItem item = new ProlinkListItem(application.Description)
                    {
                        Font = new Font(this.prolinkApplicationList.Font.Name, this.prolinkApplicationList.Font.Size, FontStyle.Bold),
                        ShowSubText = true,
                        SubText = infoString.ToString(),
                    };
                    prolinkApplicationList.Items.Add(item);
                }
            }

            prolinkApplicationList.EndUpdate();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        #region ISystemDetailsView Members
        /// <summary>
        /// These properties hold no state of their own: each getter returns whatever its label
        /// currently displays.
        /// </summary>
        public string SerialNumber { get { return this.labelSerialNumber.Text; } set { this.labelSerialNumber.Text = value; } }
        public string ProductId { get { return this.labelProductId.Text; } set { this.labelProductId.Text = value; } }
        public string OsVersion { get { return this.labelOsVersion.Text; } set { this.labelOsVersion.Text = value; } }
        public string BootloaderVersion { get { return this.labelBootloaderVersion.Text; } set { this.labelBootloaderVersion.Text = value; } }
        public string FirmwareVersion { get { return this.labelFirmwareVersion.Text; } set { this.labelFirmwareVersion.Text = value; } }
        public string RegistryVersion { get { return this.labelRegistryVersion.Text; } set { this.labelRegistryVersion.Text = value; } }
        public string SystemBundleNumber { get { return this.labelBundleNumber.Text; } set { this.labelBundleNumber.Text = value; } }
        public string SystemBundleVersion { get { return this.labelBundleVersion.Text; } set { this.labelBundleVersion.Text = value; } }
        public string CableId { get { return this.labelCableId.Text; } set { this.labelCableId.Text = value; } }
        public string OrgName { get { return this.labelOrgName.Text; } set { this.labelOrgName.Text = value; } }
        public string OrgReference { get { return this.labelOrgReference.Text; } set { this.labelOrgReference.Text = value; } }
        public string DeviceNickname { get { return this.labelDeviceNickname.Text; } set { this.labelDeviceNickname.Text = value; } }
        public IEnumerable<VehicleApplication> InstalledApplications
        {
            get { return this.installedApplications; }
            set
            {
                // The field is assigned before the rebuild, because
                // UpdateInstalledApplicationsList reads the sequence back through the getter.
                this.installedApplications = value;
                this.UpdateInstalledApplicationsList();
            }
        }
        #endregion

        private IEnumerable<VehicleApplication> installedApplications;
    }
}
