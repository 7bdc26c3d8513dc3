/*
 * Declares a Wi-Fi signal monitor that is started and stopped and reports changes through an event
 * carrying the wireless interface.
 */
using NativeWifi;
using Dorvodor.Prolink.Infrastructure.Entities;
using OpenNETCF.IoC;
using System;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ISignalStrengthService
    {
        event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> SignalStrengthChanged;
        Boolean Running { get; }
        SignalQuality SignalQuality { get; }
        /// <summary>
        /// Converts a raw unsigned quality number into a SignalQuality value.
        /// </summary>
        SignalQuality GetSignalQuality(uint quality);
        void Start();
        void Stop();
    }
}
