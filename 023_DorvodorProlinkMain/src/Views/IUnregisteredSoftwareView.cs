/*
 * Declares a view that lists unregistered applications and reports which application the user
 * chooses to register.
 */
using System;
using System.Collections.Generic;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.Prolink.Main.Views
{
    public interface IUnregisteredSoftwareView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// The event argument is a VehicleApplication, a different type from the ICabItem values
        /// passed to ShowApplications.
        /// </summary>
        event EventHandler<GenericEventArgs<VehicleApplication>> RegisterApplication;

        void ShowApplications(IEnumerable<ICabItem> applications);
    }
}
