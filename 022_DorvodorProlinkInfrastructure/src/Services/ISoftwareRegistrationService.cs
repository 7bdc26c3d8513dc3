/*
 * Declares a disposable, start/stop service that keeps a list of registered vehicle applications.
 * It announces newly registered ones and finished refreshes, and reports its refresh state.
 */
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Infrastructure.Entities;
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ISoftwareRegistrationService : IDisposable
    {
        event EventHandler<GenericEventArgs<List<VehicleApplication>>> SoftwareRegistered;
        event EventHandler RegistrationsRefreshed;
        RefreshState RefreshState { get; }
        List<VehicleApplication> RegisteredSoftware { get; }
        Boolean Running { get; }
        void Refresh();
        void Start();
        void Stop();
        /// <summary>
        /// Registers a single application, and the Boolean result gives the outcome.
        /// </summary>
        Boolean RegisterOffline(VehicleApplication application);
    }
}
