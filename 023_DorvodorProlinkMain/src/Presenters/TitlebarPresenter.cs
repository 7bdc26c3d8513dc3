/*
 * Presenter for the title bar. It keeps the view's status indicators in step with a set of
 * injected services and turns the view's menu clicks into navigation or service calls. On
 * activation it copies current service state onto the view, then subscribes to the services'
 * change events; on deactivation it removes the same handlers. Service handlers push their view
 * changes through RootWorkItem.Invoke. The only state kept between calls is the list of newly
 * registered applications.
 */
using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Common;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System.Threading;
using ActivationCodeDecoder = Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.Prolink.Main.Presenters
{
	public class TitlebarPresenter : IDisposable
	{
		/// <summary>
		/// Sent as the navigation argument when the Ethernet status is clicked.
		/// </summary>
		const string EthernetAdapterName = "FEC1";

		/// <summary>
		/// Set by the SoftwareRegistered handler and consumed and cleared by the
		/// registered-indicator click. It is null between those points.
		/// </summary>
		List<ActivationCodeDecoder.VehicleApplication> newlyRegisteredApplications;
		
		/// <summary>
		/// View events are hooked once here for the presenter's lifetime, while service events are
		/// hooked per activation in View_Activated.
		/// </summary>
		public TitlebarPresenter(ITitlebarView view)
		{
			View = view;
			View.AboutClicked += View_AboutClicked;
			View.Activated += View_Activated;
			View.CreateReportClicked += View_CreateReportClicked;
			View.Deactivated += View_Deactivated;
			View.Disposed += View_Disposed;
			View.EndSessionClicked += View_EndSessionClicked;
			View.EnglishUnitsClicked += View_EnglishUnitsClicked;
			View.CaptivePortalClicked += View_CaptivePortalClicked;
			View.LogoutRepairConnectClicked += View_LogoutRepairConnectClicked;
			View.MetricUnitsClicked += View_MetricUnitsClicked;
			View.EthernetStatusClicked += View_EthernetStatusClicked;
			View.WirelessStatusClicked += View_WirelessStatusClicked;
			View.SoftwareRegisteredClicked += View_SoftwareRegisteredClicked;
			View.TroubleshootingTipsClicked += View_TroubleshootingTipsClicked;
			View.UpdateAvailableClicked += View_UpdateAvailableClicked;
			View.ViewSpecsClicked += View_ViewSpecsClicked;
			View.RemoteAccessClicked += View_RemoteAccessClicked;
		}

		/// <summary>
		/// Re-raised from the view's About click with this presenter as sender. Nothing happens
		/// when no handler is attached.
		/// </summary>
		public event EventHandler AboutClicked;

		ITitlebarView View
		{
			get;
			set;
		}
				
		/// <summary>
		/// This and the other ServiceDependency properties are never set in this class; the
		/// attribute marks them for injection by OpenNETCF.IoC.
		/// </summary>
		[ServiceDependency]
		ICheckInternetService CheckInternetService
		{
			get;
			set;
		}

		[ServiceDependency]
		IConnectionService ConnectionService
		{
			get;
			set;
		}

		[ServiceDependency]
		IDevicePowerService DevicePowerService
		{
			get;
			set;
		}
		
		[ServiceDependency]
		IMessageDialogService MessageDialogService
		{
			get;
			set;
		}

		[ServiceDependency]
		INetSupportService NetSupportService
		{
			get;
			set;
		}
		
		[ServiceDependency]
		INetworkAdapterService NetworkAdapterService
		{
			get;
			set;
		}

		[ServiceDependency]
		IRepairConnectService RepairConnectService
		{
			get;
			set;
		}

		[ServiceDependency]
		IRepairConnectSettings RepairConnectSettings
		{
			get;
			set;
		}

		[ServiceDependency]
		ISettings Settings
		{
			get;
			set;
		}

		[ServiceDependency]
		ISignalStrengthService SignalStrengthService
		{
			get;
			set;
		}

		[ServiceDependency]
		ISoftwareRegistrationService SoftwareRegistrationService
		{
			get;
			set;
		}

		[ServiceDependency]
		ISoftwareUpdateService SoftwareUpdateService
		{
			get;
			set;
		}

		[ServiceDependency]
		IStorageCardService StorageCardService
		{
			get;
			set;
		}

		[ServiceDependency]
		ITaskDialogService TaskDialogService
		{
			get;
			set;
		}

		[ServiceDependency]
		XvdsClient XvdsClient
		{
			get;
			set;
		}

		[ServiceDependency]
		ITroubleshootingTipsService TroubleshootingTipsService
		{
			get;
			set;
		}

		void View_AboutClicked(object sender, EventArgs e)
		{
			if (AboutClicked != null)
			{
				AboutClicked(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Reads current state into the view first, then subscribes. Every subscription here needs
		/// a matching removal in View_Deactivated, or handlers would keep firing after deactivation
		/// and stack up on the next activation.
		/// </summary>
		void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			// Logged in means the session ticket is neither null nor empty.
			View.LoggedInRepairConnect = !string.IsNullOrEmpty(RepairConnectService.SessionTicket);
			// Any attached storage card turns the flash-drive indicator on.
			View.UsbFlashDriveAttached = StorageCardService.AttachedStorageCards.Count > 0;
			View.EthernetConnected = NetworkAdapterService.EthernetOperational;
			View.WirelessConnected = NetworkAdapterService.WirelessConnected;
			View.WirelessSignalQuality = SignalStrengthService.SignalQuality;
			View.UnitOfMeasure = Settings.Units;
			View.ConnectionType = ConnectionService.ConnectionType;
			// This is true only for a vehicle diagnostics connection with exactly one module that
			// has tips. The && order means Modules[0] is read only when the length is 1; with two
			// modules the tips service is never asked.
			View.TroubleshootingTipsAvailable = (ConnectionService.ConnectionType == ConnectionType.VehicleDiagnostics) && XvdsClient.Modules.Length == 1 && TroubleshootingTipsService.TroubleshootingTipsExist(XvdsClient.Modules[0].ModuleId);
			View.InternetConnected = CheckInternetService.InternetConnected;
			View.RemoteAccessEnabled = NetSupportService.RemoteAccessEnabled;
			
			DevicePowerService.PowerNotification += DevicePowerService_PowerNotification;
			NetworkAdapterService.EthernetAdapterConnected += NetworkAdapterService_EthernetAdapterConnected;
			NetworkAdapterService.EthernetAdapterDisconnected += NetworkAdapterService_EthernetAdapterDisconnected;
			NetworkAdapterService.WirelessAdapterConnected += NetworkAdapterService_WirelessAdapterConnected;
			NetworkAdapterService.WirelessAdapterDisconnected += NetworkAdapterService_WirelessAdapterDisconnected;
			SignalStrengthService.SignalStrengthChanged += SignalStrengthService_SignalStrengthChanged;
			SoftwareRegistrationService.SoftwareRegistered += SoftwareRegistrationService_SoftwareRegistered;
			SoftwareUpdateService.UpdatesRefreshed += SoftwareUpdateService_UpdatesRefreshed;
			StorageCardService.StorageCardAttached += StorageCardService_StorageCardAttached;
			StorageCardService.StorageCardDetached += StorageCardService_StorageCardDetached;
			ConnectionService.ConnectionTypeChanged += ConnectionService_ConnectionTypeChanged;
			NetSupportService.RemoteAccessStatusChanged += NetSupportService_RemoteAccessStatusChanged;
			RepairConnectService.SessionTicketChanged += RepairConnectService_SessionTicketChanged;
			CheckInternetService.InternetStatusChanged += CheckInternetService_InternetStatusChanged;
			CheckInternetService.CaptivePortalStatusChanged += CheckInternetService_CaptivePortalStatusChanged;
		}
		void View_CreateReportClicked(object sender, EventArgs e)
		{
			ApplicationController.NavigateTo("CreateReport");
		}

		/// <summary>
		/// Removes exactly the handlers View_Activated added; keep both lists identical when adding
		/// a service event.
		/// </summary>
		void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
		{
			DevicePowerService.PowerNotification -= DevicePowerService_PowerNotification;
			NetworkAdapterService.EthernetAdapterConnected -= NetworkAdapterService_EthernetAdapterConnected;
			NetworkAdapterService.EthernetAdapterDisconnected -= NetworkAdapterService_EthernetAdapterDisconnected;
			NetworkAdapterService.WirelessAdapterConnected -= NetworkAdapterService_WirelessAdapterConnected;
			NetworkAdapterService.WirelessAdapterDisconnected -= NetworkAdapterService_WirelessAdapterDisconnected;
			SignalStrengthService.SignalStrengthChanged -= SignalStrengthService_SignalStrengthChanged;
			SoftwareRegistrationService.SoftwareRegistered -= SoftwareRegistrationService_SoftwareRegistered;
			SoftwareUpdateService.UpdatesRefreshed -= SoftwareUpdateService_UpdatesRefreshed;
			StorageCardService.StorageCardAttached -= StorageCardService_StorageCardAttached;
			StorageCardService.StorageCardDetached -= StorageCardService_StorageCardDetached;
			ConnectionService.ConnectionTypeChanged -= ConnectionService_ConnectionTypeChanged;
			NetSupportService.RemoteAccessStatusChanged -= NetSupportService_RemoteAccessStatusChanged;
			RepairConnectService.SessionTicketChanged -= RepairConnectService_SessionTicketChanged;
			CheckInternetService.InternetStatusChanged -= CheckInternetService_InternetStatusChanged;
			CheckInternetService.CaptivePortalStatusChanged -= CheckInternetService_CaptivePortalStatusChanged;
		}

		/// <summary>
		/// Drops this presenter from RootWorkItem.Items when the view is disposed.
		/// </summary>
		void View_Disposed(object sender, EventArgs e)
		{
			RootWorkItem.Items.Remove(this);
		}

		/// <summary>
		/// Only starts the disconnect; the connection-type indicator is updated by
		/// ConnectionService_ConnectionTypeChanged, not here.
		/// </summary>
		void View_EndSessionClicked(object sender, EventArgs e)
		{
			ConnectionService.BeginDisconnect();
		}

		void View_EnglishUnitsClicked(object sender, EventArgs e)
		{
			UpdateUnitOfMeasure(UnitOfMeasure.English);
		}
		
		/// <summary>
		/// Shows a busy dialog, then closes the session and wipes the stored credentials on a
		/// thread pool thread. The worker then hides the dialog through RootWorkItem.Invoke.
		/// </summary>
		void View_LogoutRepairConnectClicked(object sender, EventArgs e)
		{
			TaskDialogService.Show(Strings.RepairConnectCloseSession);
			
			ThreadPool.QueueUserWorkItem(
				_ =>
				{
					RepairConnectService.CloseSession();
					// Both credentials are cleared before Save, so the persisted settings no
					// longer hold them.
					RepairConnectSettings.Username = null;
					RepairConnectSettings.Password = null;
					RepairConnectSettings.Save();
					
					RootWorkItem.Invoke(
						new Action(
							() => TaskDialogService.Hide()));
				});
		}

		void View_MetricUnitsClicked(object sender, EventArgs e)
		{
			UpdateUnitOfMeasure(UnitOfMeasure.Metric);
		}

		void View_RemoteAccessClicked(object sender, EventArgs e)
		{
			ApplicationController.NavigateTo("RemoteAccess");
		}

		void View_EthernetStatusClicked(object sender, EventArgs e)
		{
			ApplicationController.NavigateTo("ConfigureEthernetAdapter", (object)EthernetAdapterName);
		}
		
		/// <summary>
		/// Clears the captive-portal indicator before opening the page, so it stays off until the
		/// service reports a portal again.
		/// </summary>
		void View_CaptivePortalClicked(object sender, EventArgs e)
		{
			View.CaptivePortalDetected = false;
			ApplicationController.NavigateTo("CaptivePortal");
		}

		void View_WirelessStatusClicked(object sender, EventArgs e)
		{
			// With no wireless adapter object, the user is sent to configure the adapter by name.
			// Otherwise they go straight to the network list.
			if (NetworkAdapterService.WirelessAdapter == null)
			{
				ApplicationController.NavigateTo("ConfigureWirelessAdapter", (object)NetworkAdapterService.WirelessAdapterName);
			}
			else
			{
				ApplicationController.NavigateTo("WirelessNetworks");
			}
		}

		void View_SoftwareRegisteredClicked(object sender, EventArgs e)
		{
			// Acts only while the registered indicator is on. It shows the stored list, then
			// clears the list and the indicator, so a second click does nothing until the next
			// registration.
			if (View.SoftwareRegistered)
			{
				View.ShowRegisteredApplications(newlyRegisteredApplications);
				
				newlyRegisteredApplications = null;
				View.SoftwareRegistered = false;
			}
		}

		void View_TroubleshootingTipsClicked(object sender, EventArgs e)
		{
			// Only vehicle diagnostics connections navigate, with the first module's id as the
			// page argument.
			if (ConnectionService.ConnectionType == ConnectionType.VehicleDiagnostics)
			{
				ApplicationController.NavigateTo("TroubleshootingTips", (object)XvdsClient.Modules[0].ModuleId);
			}
		}

		void View_UpdateAvailableClicked(object sender, EventArgs e)
		{
			// Updates install only with no connection at all; any other connection type, not just
			// diagnostics, gets the dialog instead.
			if (ConnectionService.ConnectionType != ConnectionType.None)
			{
				MessageDialogService.ShowDialog(Strings.NoUpdatesWhileDiagnostics);
			}
			else
			{
				ApplicationController.NavigateTo("InstallUpdates", (object)true);
			}
		}
		
		void View_ViewSpecsClicked(object sender, EventArgs e)
		{
			ApplicationController.NavigateTo("VehicleSpecs");
		}

		/// <summary>
		/// This and the other adapter handlers only set the matching view property inside
		/// RootWorkItem.Invoke.
		/// </summary>
		void NetworkAdapterService_EthernetAdapterConnected(object sender, GenericEventArgs<OpenNETCF.Net.NetworkInformation.INetworkInterface> e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.EthernetConnected = true;
					}));
		}

		void NetworkAdapterService_EthernetAdapterDisconnected(object sender, GenericEventArgs<OpenNETCF.Net.NetworkInformation.INetworkInterface> e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.EthernetConnected = false;
					}));
		}

		void NetworkAdapterService_WirelessAdapterConnected(object sender, GenericEventArgs<NativeWifi.WlanClient.WlanInterface> e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.WirelessConnected = true;
						// A reconnect also re-reads the signal quality so the indicator shows the
						// current value.
						View.WirelessSignalQuality = SignalStrengthService.SignalQuality;
					}));
		}

		void NetworkAdapterService_WirelessAdapterDisconnected(object sender, GenericEventArgs<NativeWifi.WlanClient.WlanInterface> e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.WirelessConnected = false;
					}));
		}

		void NetSupportService_RemoteAccessStatusChanged(object sender, EventArgs e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.RemoteAccessEnabled = NetSupportService.RemoteAccessEnabled;
					}));
		}

		/// <summary>
		/// The event args are captured by the lambda and read when Invoke runs it.
		/// </summary>
		void DevicePowerService_PowerNotification(object sender, Dorvodor.IQ.Platform.PowerNotificationMgr.PowerNotificationEventArgs e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						// A percentage outside 0 to 100, such as 255, is skipped and the previous
						// value stays shown. Battery status and power source are copied in every
						// case.
						if (e.BatteryChargePercent >= 0 && e.BatteryChargePercent <= 100)
						{
							View.BatteryChargePercent = e.BatteryChargePercent;
						}
						
						View.BatteryStatus = e.BatteryFlag;
						View.PowerSource = e.PowerSource;
					}));
		}

		void RepairConnectService_SessionTicketChanged(object sender, EventArgs e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.LoggedInRepairConnect = !string.IsNullOrEmpty(RepairConnectService.SessionTicket);
					}));
		}

		void SignalStrengthService_SignalStrengthChanged(object sender, GenericEventArgs<NativeWifi.WlanClient.WlanInterface> e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.WirelessSignalQuality = SignalStrengthService.SignalQuality;
					}));
		}
		
		void SoftwareRegistrationService_SoftwareRegistered(object sender, GenericEventArgs<List<ActivationCodeDecoder.VehicleApplication>> e)
		{
			// Stored before Invoke, on the thread that raised the event. A second registration
			// before the indicator is clicked replaces the first list.
			newlyRegisteredApplications = e.Value;
			
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.SoftwareRegistered = true;
					}));
		}

		void SoftwareUpdateService_UpdatesRefreshed(object sender, EventArgs e)
		{
			// Computed outside Invoke, so the lambda captures only the bool; zero updates gives
			// false.
			bool updatesAvailable = SoftwareUpdateService.Updates.Count > 0;
			
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.UpdateAvailable = updatesAvailable;
					}));
		}

		/// <summary>
		/// If Invoke throws ObjectDisposedException the update is silently dropped, as in the
		/// detached and captive-portal handlers.
		/// </summary>
		void StorageCardService_StorageCardAttached(object sender, GenericEventArgs<string> e)
		{
            try
            {
                RootWorkItem.Invoke(new Action(() => { View.UsbFlashDriveAttached = true; }));
            }
            catch (ObjectDisposedException)
            {
                return;
            }
		}

		void StorageCardService_StorageCardDetached(object sender, GenericEventArgs<string> e)
		{
            try
            {
                // Recounts attached cards rather than setting false, so removing one of two drives
                // keeps the indicator on.
                RootWorkItem.Invoke(new Action(() => { View.UsbFlashDriveAttached = StorageCardService.AttachedStorageCards.Count > 0; }));
            }
            catch (ObjectDisposedException)
            {
                return;
            }
		}
		
		void CheckInternetService_InternetStatusChanged(object sender, EventArgs e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.InternetConnected = CheckInternetService.InternetConnected;
					}));
		}

		/// <summary>
		/// Besides mirroring the flag, a detected portal opens the CaptivePortal page
		/// automatically.
		/// </summary>
		void CheckInternetService_CaptivePortalStatusChanged(object sender, EventArgs e)
		{
            try
            {
                RootWorkItem.Invoke(
					new Action(
					() =>
					{
						View.CaptivePortalDetected = CheckInternetService.CaptivePortalDetected;
						
						if (CheckInternetService.CaptivePortalDetected)
						{
							ApplicationController.NavigateTo("CaptivePortal");
						}
					}));
            }
            catch (ObjectDisposedException)
            {
                return;
            }
        }

		void ConnectionService_ConnectionTypeChanged(object sender, EventArgs e)
		{
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						View.ConnectionType = ConnectionService.ConnectionType;
						// Recomputes tips availability with the same rule as View_Activated, since
						// it depends on the connection type.
						View.TroubleshootingTipsAvailable = (ConnectionService.ConnectionType == ConnectionType.VehicleDiagnostics) && XvdsClient.Modules.Length == 1 && TroubleshootingTipsService.TroubleshootingTipsExist(XvdsClient.Modules[0].ModuleId);
					}));
		}

		/// <summary>
		/// Metric maps to UnitType.Metric and any other value to English. Every XVDS module is
		/// switched first, then the setting is saved, and the view is updated last.
		/// </summary>
		void UpdateUnitOfMeasure(UnitOfMeasure unitOfMeasure)
		{
			UnitType unitType = unitOfMeasure == UnitOfMeasure.Metric ? UnitType.Metric : UnitType.English;
			
			foreach (Module xvdsModule in XvdsClient.Modules)
			{
				xvdsModule.UnitType = unitType;
			}
			
			Settings.Units = unitOfMeasure;
			Settings.Save();
			
			View.UnitOfMeasure = unitOfMeasure;
		}
		
		/// <summary>
		/// Holds nothing to release; service handlers are removed in View_Deactivated.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
