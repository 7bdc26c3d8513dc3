/*
 * Declares an uninstaller that takes a batch of cab items, reports each item's status change, and
 * signals completion and whether a reboot is needed.
 */
using Dorvodor.Prolink.Infrastructure.Entities;
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IUninstallerService
    {
        event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;
        event EventHandler UninstallComplete;
        bool RebootRequired { get; }
        void BeginUninstallApplications(IEnumerable<ICabItem> cabItems);
    }
}
