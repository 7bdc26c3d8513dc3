/*
 * Declares a source of vehicle application cab items in three lists: available, upgrades and
 * installed. One call refreshes them and raises an event, with local, remote and overall refresh
 * states.
 */
using Dorvodor.Prolink.Infrastructure.Entities;
using System;
using System.Collections.Generic;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IVehicleApplicationService
    {
        event EventHandler ApplicationsRefreshed;
        IList<ICabItem> AvailableApplications { get; }
        IList<ICabItem> AvailableUpgrades { get; }
        IList<ICabItem> InstalledApplications { get; }
        RefreshState LocalRefreshState { get; }
        RefreshState RemoteRefreshState { get; }
        RefreshState RefreshState { get; }
        void Refresh();
    }
}
