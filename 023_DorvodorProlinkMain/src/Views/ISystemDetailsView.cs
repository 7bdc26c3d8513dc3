using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for the system details view
    /// </summary>
    public interface ISystemDetailsView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Gets or sets the serial number
        /// </summary>
        string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the product id
        /// </summary>
        string ProductId { get; set; }

        /// <summary>
        /// Gets or sets the operating system version
        /// </summary>
        string OsVersion { get; set; }

        /// <summary>
        /// Gets or sets the bootloader version
        /// </summary>
        string BootloaderVersion { get; set; }

        /// <summary>
        /// Gets or sets the firmware version
        /// </summary>
        string FirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the registry version
        /// </summary>
        string RegistryVersion { get; set; }

        /// <summary>
        /// Gets or sets the system bundle number 
        /// </summary>
        string SystemBundleNumber { get; set; }

        /// <summary>
        /// Gets or sets the system bundle version
        /// </summary>
        string SystemBundleVersion { get; set; }

        /// <summary>
        /// Gets or sets the cable id
        /// </summary>
        string CableId { get; set; }

        /// <summary>
        /// Gets or sets the org name
        /// </summary>
        string OrgName { get; set; }

        /// <summary>
        /// Gets or sets the org reference
        /// </summary>
        string OrgReference { get; set; }

        /// <summary>
        /// Gets or sets the device nickname
        /// </summary>
        string DeviceNickname { get; set; }

        /// <summary>
        /// Gets or sets the installed applications
        /// </summary>
        IEnumerable<VehicleApplication> InstalledApplications { get; set; }
    }
}
