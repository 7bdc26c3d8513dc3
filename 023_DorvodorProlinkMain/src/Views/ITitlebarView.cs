/*
 * Defines the contract between the title bar and its controller. The view raises plain click
 * events for menu and status items. The controller pushes device state into its properties:
 * battery, power source, network links and signal quality, registration, updates, USB drive,
 * remote access, login state and measurement units. It can also hand over a list of registered
 * applications to show.
 */
using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for the title bar
    /// </summary>
    public interface ITitlebarView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Each of these events carries no payload, so a handler learns only which item was clicked
        /// and must read any further details from the view's properties.
        /// </summary>
        event EventHandler AboutClicked;
        event EventHandler CreateReportClicked;
        event EventHandler EndSessionClicked;
        event EventHandler EnglishUnitsClicked;
        event EventHandler LogoutRepairConnectClicked;
        event EventHandler MetricUnitsClicked;
        event EventHandler EthernetStatusClicked;
        event EventHandler WirelessStatusClicked;
        event EventHandler SoftwareRegisteredClicked;
        event EventHandler UpdateAvailableClicked;
        event EventHandler TroubleshootingTipsClicked;
        event EventHandler ViewSpecsClicked;
        event EventHandler RemoteAccessClicked;
        event EventHandler CaptivePortalClicked;

        bool Enabled { get; set; }

        int BatteryChargePercent { get; set; }

        Dorvodor.IQ.Platform.PowerNotificationMgr.DeviceBatteryStatus BatteryStatus { get; set; }

        Dorvodor.IQ.Platform.PowerNotificationMgr.DevicePowerSource PowerSource { get; set; }

        bool CaptivePortalDetected { get; set; }

        bool InternetConnected { get; set; }

        bool SoftwareRegistered { get; set; }

        bool UsbFlashDriveAttached { get; set; }

        bool UpdateAvailable { get; set; }

        /// <summary>
        /// This property is set-only, so its current value cannot be read back through this
        /// interface; a caller that needs it must keep its own copy.
        /// </summary>
        bool TroubleshootingTipsAvailable { set; }

        bool EthernetConnected { get; set; }

        bool WirelessConnected { get; set; }

        SignalQuality WirelessSignalQuality { get; set; }

        bool RemoteAccessEnabled { get; set; }

        /// <summary>
        /// Unlike the other members, this takes a whole list of applications at once rather than a
        /// single value.
        /// </summary>
        void ShowRegisteredApplications(IList<VehicleApplication> applications);

        bool LoggedInRepairConnect { get; set; }

        ConnectionType ConnectionType { get; set; }

        UnitOfMeasure UnitOfMeasure { get; set; }
    }
}
