using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Entities;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for the manage applications task
    /// </summary>
    public interface IManageApplicationsView : IProlinkView
    {
        /// <summary>
        /// Gets or sets the number of available upgrades 
        /// </summary>
        int NumberOfAvailableUpgrades { get; set; }

        /// <summary>
        /// Gets or sets the application info type
        /// </summary>
        ApplicationInfoType ApplicationInfoType { get; set; }
    }
}
