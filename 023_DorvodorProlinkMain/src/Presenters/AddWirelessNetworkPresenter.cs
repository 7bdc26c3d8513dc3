/*
 * Drives the screen for adding or editing a wireless network. It validates the entered name and
 * key, then adds or updates the network through the access point service on a thread-pool thread
 * while a task dialog shows progress. After a successful add, the connection is acquired in one of
 * two ways. If no other connection is connected or suspended, it is acquired at once. Otherwise it
 * waits until a connection manager notification reports the pending network as disconnected. The
 * pendingNetwork and connectionWaitingAvailable fields are shared by the pool threads and the
 * notification handler, which is subscribed only between Activated and Deactivated.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using Dot11AuthAlgorithm = NativeWifi.Wlan.Dot11AuthAlgorithm;
using Dot11CipherAlgorithm = NativeWifi.Wlan.Dot11CipherAlgorithm;
using CM = Dorvodor.CE.Net.CM;
using CM_NOTIFICATION = Dorvodor.CE.Net.CM.CM_NOTIFICATION;
using CM_NOTIFICATION_TYPE = Dorvodor.CE.Net.CM.CM_NOTIFICATION_TYPE;
using CM_CONNECTION_STATE = Dorvodor.CE.Net.CM.CM_CONNECTION_STATE;
using CM_CONNECTION_DETAILS = Dorvodor.CE.Net.CM.CM_CONNECTION_DETAILS;
using CM_RESULT = Dorvodor.CE.Net.CM.CM_RESULT;

namespace Dorvodor.Prolink.Main.Presenters
{
	public class AddWirelessNetworkPresenter
	{
		/// <summary>
		/// A WEP key must be exactly 10 or 26 hex digits, or 5 or 13 printable ASCII characters;
		/// for example, a 10-character key made only of hex digits passes.
		/// </summary>
		private const string WepNetworkKeyPattern = @"\b[0-9A-Fa-f]{10}\b|\b[0-9A-Fa-f]{26}\b|\b[\x20-\x7e]{5}\b|\b[\x20-\x7e]{13}\b";
		/// <summary>
		/// A passphrase is 8 to 63 printable ASCII characters. Regex.IsMatch searches within the
		/// string, and this pattern has no anchors or word boundaries.
		/// </summary>
		private const string TkipAesPassPhrasePattern = @"[\x20-\x7e]{8,63}";
		/// <summary>
		/// A raw key is exactly 64 hex digits.
		/// </summary>
		private const string TkipAesNetworkKeyPattern = @"\b[0-9A-Fa-f]{64}\b";

		/// <summary>
		/// SSID of the network being added or modified, or null when no operation is outstanding.
		/// Notifications are matched against it, so clearing it makes later notifications for that
		/// SSID be ignored.
		/// </summary>
		private string pendingNetwork;

		// Indicates that the device is still connected to another network,
		// but we have not yet received the disconnected notification for it.
		// Consequently, it is not yet safe to acquire the pending network.  When
		// this flag is false, it is safe to attempt the network acquisition.
		// When it is true, the acquisition should wait for the disconnected
		// notification.
		private bool connectionWaitingAvailable;

		/// <summary>
		/// Subscribes to every view event here. The connection manager notification is subscribed
		/// separately in the Activated handler.
		/// </summary>
		public AddWirelessNetworkPresenter(IAddWirelessNetworkView view)
		{
			IAddWirelessNetworkView = view;

			IAddWirelessNetworkView.Activated += IAddWirelessNetworkView_Activated;
			IAddWirelessNetworkView.AuthenticationSelected += IAddWirelessNetworkView_AuthenticationSelected;
			IAddWirelessNetworkView.Connect += IAddWirelessNetworkView_Connect;
			IAddWirelessNetworkView.Deactivated += IAddWirelessNetworkView_Deactivated;
			IAddWirelessNetworkView.Disposed += IAddWirelessNetworkView_Disposed;
			IAddWirelessNetworkView.Modify += IAddWirelessNetworkView_Modify;
			IAddWirelessNetworkView.NavigateBack += IAddWirelessNetworkView_NavigateBack;
		}

		/// <summary>
		/// Settings of an existing network to edit, or null for a new network. Read on activation
		/// to fill the view, and when building settings to keep the preferred flag.
		/// </summary>
		public WirelessSettings WirelessSettings { get; set; }

		private IAddWirelessNetworkView IAddWirelessNetworkView { get; set; }

		[ServiceDependency]
		private IAccessPointService AccessPointService { get; set; }

		[ServiceDependency]
		private ICheckInternetService CheckInternetService { get; set; }

		[ServiceDependency]
		private IMessageDialogService MessageDialogService { get; set; }

		[ServiceDependency]
		private ITaskDialogService TaskDialogService { get; set; }

		/// <summary>
		/// Handles connection manager notifications. The first block starts the deferred
		/// acquisition. When AddNetworkThread found another connection active, it waits here for a
		/// status notification that reports the pending network as DISCONNECTED. It then clears the
		/// flag so this happens only once and queues ConnectNetworkThread. The switch afterwards
		/// reacts only to notifications naming the pending network.
		/// </summary>
		private void AccessPointService_ConnectionManagerNotification(CM_NOTIFICATION notification)
		{
			if (notification.Type == CM_NOTIFICATION_TYPE.CM_NOTIF_CONNSTATUS
				|| notification.Type == CM_NOTIFICATION_TYPE.CM_NOTIF_INROM
				|| notification.Type == CM_NOTIFICATION_TYPE.CM_NOTIF_NEWINROM)
			{
				if (connectionWaitingAvailable == true
						&& !String.IsNullOrEmpty(pendingNetwork)
						&& notification.StateUpdate.szConnection == pendingNetwork
						&& notification.StateUpdate.State == CM_CONNECTION_STATE.DISCONNECTED)
				{
					connectionWaitingAvailable = false;

					ThreadPool.QueueUserWorkItem(ConnectNetworkThread);
				}
			}

			switch (notification.Type)
			{
				case CM_NOTIFICATION_TYPE.CONFIG_UPDATE:
					// A configuration update for the pending network ends the operation: the field
					// is cleared, then the dialog is hidden, an acquire failure is reported and
					// the view navigates back.
					if (pendingNetwork == notification.ConfigUpdate.szConnection)
					{
						pendingNetwork = null;

						RootWorkItem.Invoke((Action)(() =>
						{
							this.TaskDialogService.Hide();
							this.ShowConnectionError(notification.StateUpdate);
							ApplicationController.NavigateBack();
						}));
					}
					break;

				case CM_NOTIFICATION_TYPE.CM_NOTIF_CONNSTATUS:
					if (pendingNetwork == notification.StateUpdate.szConnection)
					{
						// Progress states only change the dialog text; the operation stays
						// pending.
						RootWorkItem.Invoke((Action)(() => this.UpdateTaskDialogText(notification.StateUpdate)));
					}
					break;

				case CM_NOTIFICATION_TYPE.CM_NOTIF_INROM:
					// This notification for the pending network ends the attempt. The internet
					// check is reset and re-run before the dialog is closed and the view navigates
					// back.
					if (pendingNetwork == notification.StateUpdate.szConnection)
					{
						pendingNetwork = null;

						// clear the cache since we just got referesh on the internet connection
						this.CheckInternetService.Clear();
						this.CheckInternetService.Refresh();

						RootWorkItem.Invoke((Action)(() =>
						{
							this.TaskDialogService.Hide();
							this.ShowConnectionError(notification.StateUpdate);
							ApplicationController.NavigateBack();
						}));
					}
					break;

				case CM_NOTIFICATION_TYPE.CM_NOTIF_NEWINROM:
					// Unlike the previous case, pendingNetwork is kept and the dialog stays open;
					// only the internet check is refreshed.
					if (pendingNetwork == notification.StateUpdate.szConnection)
					{
						// clear the cache since we just got referesh on the internet connection
						this.CheckInternetService.Clear();
						this.CheckInternetService.Refresh();
					}
					break;
			}
		}

		/// <summary>
		/// Shows a message only for CMRE_CONNECTION_ACQUIRE_FAILED. Any other result shows nothing,
		/// so the screen closes without a message.
		/// </summary>
		private void ShowConnectionError(CM_NOTIFICATION.StateUpdateClass stateUpdate)
		{
			switch (stateUpdate.Result)
			{
				case CM_RESULT.CMRE_CONNECTION_ACQUIRE_FAILED:
					this.MessageDialogService.ShowDialog(string.Format(Strings.CmreConnectionAcquireFailed, stateUpdate.szConnection));
					break;
			}
		}

		/// <summary>
		/// Calls Show with new text for each connecting sub-state. Other states, such as CONNECTED,
		/// leave the dialog text as it was.
		/// </summary>
		private void UpdateTaskDialogText(CM_NOTIFICATION.StateUpdateClass stateUpdate)
		{
			switch (stateUpdate.State)
			{
				case CM_CONNECTION_STATE.CONNECTING:
					this.TaskDialogService.Show(string.Format(Strings.CmcsConnecting, stateUpdate.szConnection));
					break;

				case CM_CONNECTION_STATE.CONNECTING_ASSOCIATING:
					this.TaskDialogService.Show(Strings.CmcsConnectingAssociating);
					break;

				case CM_CONNECTION_STATE.CONNECTING_AUTHENTICATING:
					this.TaskDialogService.Show(Strings.CmcsConnectingAuthenticating);
					break;

				case CM_CONNECTION_STATE.CONNECTING_WAITING_FOR_IP:
					this.TaskDialogService.Show(Strings.CmcsConnectingWaitingForIp);
					break;
			}
		}

		/// <summary>
		/// Runs on a pool thread with the WirelessSettings queued by the Connect handler.
		/// pendingNetwork is set before AddNetwork so that notifications raised during the add are
		/// matched. On failure it clears pendingNetwork and reports through the view. On success,
		/// the state in the connection details for the new SSID decides whether to connect now or
		/// wait for the disconnected notification.
		/// </summary>
		private void AddNetworkThread(object state)
		{
			WirelessSettings settings = (WirelessSettings)state;
			pendingNetwork = settings.Ssid;

			bool result = this.AccessPointService.AddNetwork(
				settings.Ssid,			// SSID
				settings.Authentication,// Authentication
				settings.Encryption,	// Encryption
				settings.Key,			// Key
				settings.KeyIndex,		// KeyIndex
				settings.IsHidden);		// IsHidden

			if (result == true)
			{
				// determine if the device is still connected
				// when the state is neither connected nor suspended we can connect right away
				CM_CONNECTION_DETAILS cmcd = this.AccessPointService.GetConnectionDetails(pendingNetwork);

				// Example: a state of CONNECTING queues the connect now. CONNECTED or SUSPENDED
				// sets the flag and leaves the connect to the notification handler.
				if (cmcd.State != CM_CONNECTION_STATE.CONNECTED &&
					cmcd.State != CM_CONNECTION_STATE.SUSPENDED)
				{
					// we are already disconnected from another network
					// try to connect now
					connectionWaitingAvailable = false;
					ThreadPool.QueueUserWorkItem(ConnectNetworkThread);
				}
				else
				{
					// the connection is still connected to another wi-fi network
					// we will wait for the disconnected state before trying to connect to the newly
					// added network
					connectionWaitingAvailable = true;
				}
			}
			else
			{
				// View and dialog calls from this pool thread go through RootWorkItem.Invoke.
				RootWorkItem.Invoke((Action)(() =>
				{
					pendingNetwork = null;
					this.IAddWirelessNetworkView.ShowErrorMessage(Strings.ErrorAddingNetwork);
					this.TaskDialogService.Hide();
				}));
			}
		}

		/// <summary>
		/// Pool-thread counterpart of AddNetworkThread for an existing network: it updates the
		/// stored settings but does not acquire the connection. Only failure is handled here. On
		/// success, the dialog is closed by the notification handler when a CONFIG_UPDATE or
		/// CM_NOTIF_INROM names the pending SSID.
		/// </summary>
		private void ModifyNetworkThread(object state)
		{
			WirelessSettings settings = (WirelessSettings)state;
			pendingNetwork = settings.Ssid;

			bool result = this.AccessPointService.UpdateNetwork(
				settings.Ssid,			// SSID
				settings.Authentication,// Authentication
				settings.Encryption,	// Encryption
				settings.Key,			// Key
				settings.KeyIndex,		// KeyIndex
				settings.IsHidden);		// IsHidden

			if (result == false)
			{
				RootWorkItem.Invoke((Action)(() =>
				{
					pendingNetwork = null;
					this.IAddWirelessNetworkView.ShowErrorMessage(Strings.ErrorModifyingNetwork);
					this.TaskDialogService.Hide();
				}));
			}
		}

		/// <summary>
		/// Can only be called if we are currently disconnected from all other
		/// connections.  This happens when the disconnected notification arrives
		/// and in AddNetworkThread when no other connection is active.
		/// </summary>
		/// <param name="state"></param>
		private void ConnectNetworkThread(object state)
		{
			// pendingNetwork may have been cleared by a notification since this was queued; in
			// that case nothing is done.
			if (!string.IsNullOrEmpty(pendingNetwork))
			{
				// do not connect to the newly added network if it is not the same network
				CM_CONNECTION_DETAILS cmcd = this.AccessPointService.GetConnectionDetails(pendingNetwork);

				// Acquires only when the details exist, describe a Wi-Fi connection and carry the
				// same name as the pending network.
				if (cmcd != null
					&& cmcd.Type == CM.CM_CSP_WIFI_TYPE
					&& cmcd.szName == pendingNetwork)
				{
					bool result = this.AccessPointService.AcquireNetwork(pendingNetwork);

					// A false result ends the operation here; a true result leaves the rest to the
					// status notifications.
					if (result == false)
					{
						pendingNetwork = null;
						RootWorkItem.Invoke((Action)(() =>
						{
							this.TaskDialogService.Hide();
							this.MessageDialogService.ShowDialog(Strings.ErrorConnectingNetwork);
						}));
					}
				}
			}
		}

		/// <summary>
		/// Builds settings from the view fields. The view offers key indices 1 to 4 and they are
		/// stored zero-based, so index 1 becomes KeyIndex 0. IsPreferred is not read from the view
		/// but copied from WirelessSettings, so a new network gets false.
		/// </summary>
		private WirelessSettings GetWirelessSettingsFromView()
		{
			// preserver the preferred setting if it exists for existing setting
			bool preferred = this.WirelessSettings != null ? this.WirelessSettings.IsPreferred : false;

			return new WirelessSettings(this.IAddWirelessNetworkView.NetworkName)
			{
				Authentication = this.IAddWirelessNetworkView.AuthenticationMode,
				Encryption = this.IAddWirelessNetworkView.Security,
				Key = this.IAddWirelessNetworkView.Password,
				KeyIndex = this.IAddWirelessNetworkView.PasswordIndex - 1,
				IsHidden = this.IAddWirelessNetworkView.Hidden,
				IsPreferred = preferred
			};
		}

		/// <summary>
		/// Checks the view fields in order and shows only the first error found. The SSID must have
		/// 1 to 32 characters. A WEP key must match the WEP pattern. A CCMP or TKIP key must match
		/// either the 64-hex pattern or the passphrase pattern; for example, an 8-character
		/// passphrase passes. None gets no key check.
		/// </summary>
		private bool ValidateSettings()
		{
			if (string.IsNullOrEmpty(this.IAddWirelessNetworkView.NetworkName))
			{
				this.IAddWirelessNetworkView.ShowErrorMessage(Strings.NetworkNameMustNotBeEmpty);
				return false;
			}

			if (this.IAddWirelessNetworkView.NetworkName.Length > 32)
			{
				this.IAddWirelessNetworkView.ShowErrorMessage(Strings.NetworkNameExceeds32Chars);
				return false;
			}

			if (this.IAddWirelessNetworkView.Security == Dot11CipherAlgorithm.WEP)
			{
				if (!Regex.IsMatch(this.IAddWirelessNetworkView.Password, WepNetworkKeyPattern))
				{
					this.IAddWirelessNetworkView.ShowErrorMessage(Strings.PasswordInvalidForEncryptionType);
					return false;
				}
			}
			else if (
				(
				this.IAddWirelessNetworkView.Security == Dot11CipherAlgorithm.CCMP ||
				this.IAddWirelessNetworkView.Security == Dot11CipherAlgorithm.TKIP
				)
				&&
				(
				!Regex.IsMatch(this.IAddWirelessNetworkView.Password, TkipAesNetworkKeyPattern)
				&&
				!Regex.IsMatch(this.IAddWirelessNetworkView.Password, TkipAesPassPhrasePattern)
				))
			{
				this.IAddWirelessNetworkView.ShowErrorMessage(Strings.PasswordInvalidForEncryptionType);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Subscribes to notifications for as long as the view is active, then fills the choice
		/// lists. The encryption list starts as None and WEP to fit the default Open
		/// authentication; AuthenticationSelected replaces it when the mode changes.
		/// </summary>
		private void IAddWirelessNetworkView_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			this.AccessPointService.ConnectionManagerNotification += AccessPointService_ConnectionManagerNotification;

			this.IAddWirelessNetworkView.DisplayAuthenticationModes(new Dot11AuthAlgorithm[] { 
				Dot11AuthAlgorithm.IEEE80211_Open, 
				Dot11AuthAlgorithm.IEEE80211_SharedKey, 
				Dot11AuthAlgorithm.WPA_PSK, 
				Dot11AuthAlgorithm.RSNA_PSK });

			this.IAddWirelessNetworkView.DisplayEncryptionModes(new Dot11CipherAlgorithm[] { 
				Dot11CipherAlgorithm.None, 
				Dot11CipherAlgorithm.WEP });

			this.IAddWirelessNetworkView.DisplayNetworkKeyIndices(new int[] { 1, 2, 3, 4 });

			// Existing settings prefill the fields. Otherwise the form is reset to an open network
			// with no encryption and not preferred.
			if (WirelessSettings != null)
			{
				this.IAddWirelessNetworkView.NetworkName = this.WirelessSettings.Ssid;
				this.IAddWirelessNetworkView.Password = this.WirelessSettings.Key;
				this.IAddWirelessNetworkView.AuthenticationMode = this.WirelessSettings.Authentication;
				this.IAddWirelessNetworkView.Security = this.WirelessSettings.Encryption;
				this.IAddWirelessNetworkView.IsPreferred = this.WirelessSettings.IsPreferred;
			}
			else
			{
				this.IAddWirelessNetworkView.NetworkName = string.Empty;
				this.IAddWirelessNetworkView.Password = string.Empty;
				this.IAddWirelessNetworkView.AuthenticationMode = Dot11AuthAlgorithm.IEEE80211_Open;
				this.IAddWirelessNetworkView.Security = Dot11CipherAlgorithm.None;
				this.IAddWirelessNetworkView.IsPreferred = false;
			}
		}

		/// <summary>
		/// Open and shared-key authentication allow only None or WEP; WPA_PSK and RSNA_PSK get CCMP
		/// or TKIP. ValidateSettings then picks the key pattern from the chosen cipher.
		/// </summary>
		private void IAddWirelessNetworkView_AuthenticationSelected(object sender, EventArgs e)
		{
			System.Collections.Generic.List<Dot11CipherAlgorithm> cipherAlgorithms = new System.Collections.Generic.List<Dot11CipherAlgorithm>();

			if (this.IAddWirelessNetworkView.AuthenticationMode == Dot11AuthAlgorithm.IEEE80211_Open
				|| this.IAddWirelessNetworkView.AuthenticationMode == Dot11AuthAlgorithm.IEEE80211_SharedKey)
			{
				cipherAlgorithms.Add(Dot11CipherAlgorithm.None);
				cipherAlgorithms.Add(Dot11CipherAlgorithm.WEP);
			}
			else
			{
				cipherAlgorithms.Add(Dot11CipherAlgorithm.CCMP);
				cipherAlgorithms.Add(Dot11CipherAlgorithm.TKIP);
			}

			this.IAddWirelessNetworkView.DisplayEncryptionModes(cipherAlgorithms);
		}

		/// <summary>
		/// Validates and shows the progress dialog on the calling thread, then hands the add and
		/// connect sequence to AddNetworkThread on a pool thread.
		/// </summary>
		private void IAddWirelessNetworkView_Connect(object sender, EventArgs e)
		{
			if (!this.ValidateSettings()) return;

			WirelessSettings newSettings = this.GetWirelessSettingsFromView();

			this.TaskDialogService.Show(string.Format(Strings.CmcsConnecting, newSettings.Ssid));

			ThreadPool.QueueUserWorkItem(AddNetworkThread, newSettings);
		}

		private void IAddWirelessNetworkView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
		{
			// From here on, notifications for a pending network are no longer handled by this
			// presenter.
			this.AccessPointService.ConnectionManagerNotification -= AccessPointService_ConnectionManagerNotification;
		}

		private void IAddWirelessNetworkView_Disposed(object sender, EventArgs e)
		{
			// Removes this presenter from the root work item's items when the view is disposed.
			RootWorkItem.Items.Remove(this);
		}

		/// <summary>
		/// Modifying is allowed only for a network whose loaded settings had IsPreferred true.
		/// Otherwise an InvalidOperationException is thrown out of this event handler.
		/// </summary>
		private void IAddWirelessNetworkView_Modify(object sender, EventArgs e)
		{
			if (!this.ValidateSettings()) return;

			// Is the network currently preferred?
			WirelessSettings newSettings = this.GetWirelessSettingsFromView();

			if (!newSettings.IsPreferred)
			{
				throw new InvalidOperationException("Cannot modify settings of a non-preferred network");
			}

			this.TaskDialogService.Show(string.Format(Strings.ModifyingWirelessSettings, newSettings.Ssid));

			ThreadPool.QueueUserWorkItem(ModifyNetworkThread, newSettings);
		}

		private void IAddWirelessNetworkView_NavigateBack(object sender, EventArgs e)
		{
			ApplicationController.NavigateBack();
		}
	}
}
