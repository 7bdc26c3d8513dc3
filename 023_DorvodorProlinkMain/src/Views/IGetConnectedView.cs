using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The Get Connected view for the first part of registration
    /// </summary>
    public interface IGetConnectedView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Gets or sets the activation code
        /// </summary>
        string ActivationCode { get; set; }

        /// <summary>
        /// Gets or sets the pin code
        /// </summary>
        string PinCode { get; set; }

        /// <summary>
        /// Gets or sets the serial number
        /// </summary>
        string SerialNumber { get; set; }

    }
}
