/*
 * Contract for installing cab items. BeginInstallCabs takes the items, StatusChanged passes the
 * affected ICabItem, and InstallComplete and RebootRequired report the outcome.
 */
using System;
using System.Collections.Generic;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IInstallerService
    {
        event EventHandler InstallComplete;
        event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;

        Boolean RebootRequired { get; }
        
        void BeginInstallCabs(IEnumerable<ICabItem> cabItems);
    }
}
