/*
 * Shows and edits the TCP/IP settings of one named network adapter, which are read from and
 * written to its Tcpip registry key. On activation the view gets the adapter type, the enabled
 * state, the DHCP flag, the addresses and the DNS servers, and IPAddress.Any shows as a blank
 * field. Saving checks the view's text first. A pool thread then enables or disables the adapter,
 * starts or stops the signal-strength service for wireless adapters, writes the registry and
 * restarts the adapter. NetworkAdapterName must be set before the view is activated.
 */
namespace Dorvodor.Prolink.Main.Presenters {
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Microsoft.Win32;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.Prolink.Main;
    using Dorvodor.Prolink.Main.Views;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Strings = Dorvodor.Prolink.Main.Strings;

    public class ConfigureAdapterPresenter {
        public ConfigureAdapterPresenter(IConfigureAdapterView view) {
            this.IConfigureAdapterView = view;

            this.IConfigureAdapterView.Activated += this.IConfigureAdapterView_Activated;
            this.IConfigureAdapterView.Disposed += this.IConfigureAdapterView_Disposed;
            this.IConfigureAdapterView.NavigateBack += this.IConfigureAdapterView_NavigateBack;

            this.IConfigureAdapterView.UpdateSettings += this.IConfigureAdapterView_UpdateSettings;
        }

        /// <summary>
        /// Must be assigned before activation; a null name makes activation throw
        /// InvalidOperationException.
        /// </summary>
        public string NetworkAdapterName { get; set; }

        IConfigureAdapterView IConfigureAdapterView { get; set; }

        [ServiceDependency]
        INetworkAdapterService NetworkAdapterService { get; set; }

        [ServiceDependency]
        ISignalStrengthService SignalStrengthService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        private void IConfigureAdapterView_Activated(object sender, GenericEventArgs<ISmartPart> e) {
            if(this.NetworkAdapterName == null) {
                throw new InvalidOperationException();
            }
            
            bool isWirelessAdapter = this.NetworkAdapterService.IsWireless(this.NetworkAdapterName);
            if(isWirelessAdapter) {
                this.IConfigureAdapterView.AdapterType = Strings.Wireless;
            }
            else {
                this.IConfigureAdapterView.AdapterType = Strings.Ethernet;
            }
            
            this.IConfigureAdapterView.IsAdapterEnabled = this.NetworkAdapterService.IsAdapterEnabled(this.NetworkAdapterName);

            // Read fresh from the registry on every activation, so the view always starts from the
            // stored values.
            NetworkAdapterInfo adapterInfo = this.GetAdapterIPProperties(this.NetworkAdapterName);

            this.IConfigureAdapterView.IsDhcpEnabled = adapterInfo.DhcpEnabled;
            // With DHCP on, the address fields are cleared, while DNS below is still shown because
            // it is read whatever the DHCP flag is.
            if (adapterInfo.DhcpEnabled) {
                this.IConfigureAdapterView.IPAddress = null;
                this.IConfigureAdapterView.SubnetMask = null;
                this.IConfigureAdapterView.Gateway = null;
            }
            else {
                if (adapterInfo.IpAddress == null || adapterInfo.IpAddress.Equals(IPAddress.Any)) {
                    this.IConfigureAdapterView.IPAddress = null;
                }
                else {
                    this.IConfigureAdapterView.IPAddress = adapterInfo.IpAddress.ToString();
                }

                if (adapterInfo.SubnetMask == null || adapterInfo.SubnetMask.Equals(IPAddress.Any)) {
                    this.IConfigureAdapterView.SubnetMask = null;
                }
                else {
                    this.IConfigureAdapterView.SubnetMask = adapterInfo.SubnetMask.ToString();
                }

                if (adapterInfo.DefaultGateway == null || adapterInfo.DefaultGateway.Equals(IPAddress.Any)) {
                    this.IConfigureAdapterView.Gateway = null;
                }
                else {
                    this.IConfigureAdapterView.Gateway = adapterInfo.DefaultGateway.ToString();
                }
            }

            if (adapterInfo.Dns == null || adapterInfo.Dns.Length < 1 || adapterInfo.Dns[0].Equals(IPAddress.Any)) {
                this.IConfigureAdapterView.PrimaryDns = null;
            }
            else {
                this.IConfigureAdapterView.PrimaryDns = adapterInfo.Dns[0].ToString();
            }
            if (adapterInfo.Dns == null || adapterInfo.Dns.Length < 2 || adapterInfo.Dns[1].Equals(IPAddress.Any)) {
                this.IConfigureAdapterView.SecondaryDns = null;
            }
            else {
                this.IConfigureAdapterView.SecondaryDns = adapterInfo.Dns[1].ToString();
            }
        }

        private void IConfigureAdapterView_Disposed(object sender, EventArgs e) {
            RootWorkItem.Items.Remove(this);
        }

        private void IConfigureAdapterView_NavigateBack(object sender, EventArgs e) {
            ApplicationController.NavigateBack();
        }

        private void IConfigureAdapterView_UpdateSettings(object sender, EventArgs e) {
            // Clears any earlier message so only the outcome of this attempt is shown.
            this.IConfigureAdapterView.ShowErrorMessage(null);

            NetworkAdapterInfo adapterInfo = new NetworkAdapterInfo();
            adapterInfo.AdapterName = this.NetworkAdapterName;
            adapterInfo.DhcpEnabled = this.IConfigureAdapterView.IsDhcpEnabled;
            adapterInfo.Enabled = this.IConfigureAdapterView.IsAdapterEnabled;

            // A disabled adapter skips all checks and leaves Dns null, since the worker then only
            // acts on the enable state.
            if (adapterInfo.Enabled) {
                if (!adapterInfo.DhcpEnabled) {
                    try {
                        if (string.IsNullOrEmpty(this.IConfigureAdapterView.IPAddress)) {
                            this.IConfigureAdapterView.ShowErrorMessage(Strings.IpAddressNotValid);
                            return;
                        }
                        adapterInfo.IpAddress = IPAddress.Parse(this.IConfigureAdapterView.IPAddress);
                        if (adapterInfo.IpAddress.Equals(IPAddress.Any) ||
                            adapterInfo.IpAddress.Equals(IPAddress.None)) {
                            this.IConfigureAdapterView.ShowErrorMessage(Strings.IpAddressNotValid);
                            return;
                        }
                    }
                    catch (FormatException) {
                        this.IConfigureAdapterView.ShowErrorMessage(Strings.IpAddressNotValid);
                        return;
                    }

                    try {
                        // Subnet mask and gateway are optional; left blank they keep the
                        // IPAddress.Any default, which is later written as 0.0.0.0.
                        if (!string.IsNullOrEmpty(this.IConfigureAdapterView.SubnetMask)) {
                            adapterInfo.SubnetMask = IPAddress.Parse(this.IConfigureAdapterView.SubnetMask);
                        }
                    }
                    catch (FormatException) {
                        this.IConfigureAdapterView.ShowErrorMessage(Strings.SubnetMaskNotValid);
                        return;
                    }

                    try {
                        if (!string.IsNullOrEmpty(this.IConfigureAdapterView.Gateway)) {
                            adapterInfo.DefaultGateway = IPAddress.Parse(this.IConfigureAdapterView.Gateway);
                        }
                    }
                    catch (FormatException) {
                        this.IConfigureAdapterView.ShowErrorMessage(Strings.GatewayNotValid);
                        return;
                    }
                }

                // DNS entries are checked for DHCP and static setups alike. Each entry is parsed
                // as a check and stored in its parsed string form, and a blank primary with a
                // filled secondary gives a one-entry list holding the secondary.
                List<string> dnsServers = new List<string>();
                try {
                    if (!string.IsNullOrEmpty(this.IConfigureAdapterView.PrimaryDns)) {
                        var primaryDns = IPAddress.Parse(this.IConfigureAdapterView.PrimaryDns);
                        dnsServers.Add(primaryDns.ToString());
                    }
                }
                catch (FormatException) {
                    this.IConfigureAdapterView.ShowErrorMessage(Strings.DnsServerNotValid);
                    return;
                }
                try {
                    if (!string.IsNullOrEmpty(this.IConfigureAdapterView.SecondaryDns)) {
                        var secondaryDns = IPAddress.Parse(this.IConfigureAdapterView.SecondaryDns);
                        dnsServers.Add(secondaryDns.ToString());
                    }
                }
                catch (FormatException) {
                    this.IConfigureAdapterView.ShowErrorMessage(Strings.DnsServerNotValid);
                    return;
                }
                adapterInfo.Dns = dnsServers.ToArray();
            }

            // All work on the adapter runs on a pool thread while the busy dialog is up; the
            // checked adapterInfo is passed as the work item's state.
            this.TaskDialogService.Show(Strings.ConfiguringNetworkAdapter);
            ThreadPool.QueueUserWorkItem(state => {
                try {
                    this.UpdateAdapterInformationThread(state);
                }
                catch (Exception ex) {
                    // A failure leaves the user on this page with the dialog closed and the reason shown.
                    RootWorkItem.Invoke(new Action(() => {
                        this.TaskDialogService.Hide();
                        this.IConfigureAdapterView.ShowErrorMessage(ex.Message);
                    }));
                }
            }, adapterInfo);
        }

        /// <summary>
        /// Compares the requested state with the current one, so it enables, disables, starts or
        /// stops only on a change. The adapter is enabled before its IP properties are written, and
        /// the signal-strength service is stopped before a wireless adapter is disabled. On success
        /// the dialog closes and the view navigates back; exceptions reach the catch in the queuing
        /// lambda.
        /// </summary>
        private void UpdateAdapterInformationThread(object state) {
            NetworkAdapterInfo adapterInfo = (NetworkAdapterInfo)state;
            bool enabled = this.NetworkAdapterService.IsAdapterEnabled(this.NetworkAdapterName);
            bool wireless = this.NetworkAdapterService.IsWireless(this.NetworkAdapterName);

            if (adapterInfo.Enabled) {
                if (!enabled) {
                    this.NetworkAdapterService.EnableAdapter(this.NetworkAdapterName);
                }
                if (wireless) {
                    if (!this.SignalStrengthService.Running) {
                        this.SignalStrengthService.Start();
                    }
                }

                this.SetAdapterIPProperties(adapterInfo);
            }
            else {
                if (wireless) {
                    if (this.SignalStrengthService.Running) {
                        this.SignalStrengthService.Stop();
                    }
                }

                if (enabled) {
                    this.NetworkAdapterService.DisableAdapter(this.NetworkAdapterName);
                }
            }

            RootWorkItem.Invoke(new Action(() => {
                this.TaskDialogService.Hide();
                ApplicationController.NavigateBack();
            }));
        }

        /// <summary>
        /// A missing EnableDHCP reads as 0, so DHCP is off. Address values may be multi-strings or
        /// single strings; only the first entry of a multi-string is used, and an empty string
        /// becomes IPAddress.Any. Any exception is swallowed, for example a missing key where
        /// OpenSubKey returns null. The result then keeps DhcpEnabled false, the addresses at
        /// IPAddress.Any and Dns null.
        /// </summary>
        NetworkAdapterInfo GetAdapterIPProperties(string adapterName) {
            var adapterInfo = new NetworkAdapterInfo();

            adapterInfo.AdapterName = adapterName;

            // For example, for adapter "PCI\E1001" this builds the path
            // Comm\PCI\E1001\Parms\Tcpip under HKLM.
            string keyPath = string.Format("Comm\\{0}\\Parms\\Tcpip", adapterName);

            RegistryKey rkTcpip = null;
            try {
                rkTcpip = Registry.LocalMachine.OpenSubKey(keyPath);

                adapterInfo.DhcpEnabled = ((int)rkTcpip.GetValue("EnableDHCP", 0)) == 1;
                // With DHCP on, the static address values are not read and keep their
                // IPAddress.Any defaults.
                if (!adapterInfo.DhcpEnabled) {
                    string ipAddress;
                    object ipAddressObj = rkTcpip.GetValue("IpAddress", string.Empty);
                    if (ipAddressObj is string[]) {
                        ipAddress = ((string[])ipAddressObj)[0];
                    }
                    else {
                        ipAddress = (string)ipAddressObj;
                    }
                    if (string.IsNullOrEmpty(ipAddress)) {
                        adapterInfo.IpAddress = IPAddress.Any;
                    }
                    else {
                        adapterInfo.IpAddress = IPAddress.Parse(ipAddress);
                    }

                    string subnetMask;
                    object subnetMaskObj = rkTcpip.GetValue("SubnetMask", string.Empty);
                    if (subnetMaskObj is string[]) {
                        subnetMask = ((string[])subnetMaskObj)[0];
                    }
                    else {
                        subnetMask = (string)subnetMaskObj;
                    }
                    if (string.IsNullOrEmpty(subnetMask)) {
                        adapterInfo.SubnetMask = IPAddress.Any;
                    }
                    else {
                        adapterInfo.SubnetMask = IPAddress.Parse(subnetMask);
                    }

                    string defaultGateway;
                    object defaultGatewayObj = rkTcpip.GetValue("DefaultGateway", string.Empty);
                    if (defaultGatewayObj is string[]) {
                        defaultGateway = ((string[])defaultGatewayObj)[0];
                    }
                    else {
                        defaultGateway = (string)defaultGatewayObj;
                    }

                    if (string.IsNullOrEmpty(defaultGateway)) {
                        adapterInfo.DefaultGateway = IPAddress.Any;
                    }
                    else {
                        adapterInfo.DefaultGateway = IPAddress.Parse(defaultGateway);
                    }
                }

                string[] dns = (string[])rkTcpip.GetValue("DNS", string.Empty);
                adapterInfo.Dns = dns;
            }
            catch (Exception) {
            }
            finally {
                if (rkTcpip != null) {
                    rkTcpip.Close();
                }
            }

            return adapterInfo;
        }

        /// <summary>
        /// Writes every value even when DHCP is on, in which case the addresses are the
        /// IPAddress.Any defaults and are stored as 0.0.0.0. EnableDHCP becomes 1 or 0 through
        /// Convert.ToInt32, and addresses become one-element multi-strings, the form the reader
        /// accepts. The key is closed before RestartAdapter is called, and the LocalMachine hive is
        /// flushed through RegistryHelper last.
        /// </summary>
        void SetAdapterIPProperties(NetworkAdapterInfo adapterInfo) {
            string keyPath = string.Format("Comm\\{0}\\Parms\\Tcpip", adapterInfo.AdapterName);
            using (RegistryKey rkTcpip = Registry.LocalMachine.OpenSubKey(keyPath, true)) {
                rkTcpip.SetValue("EnableDHCP", Convert.ToInt32(adapterInfo.DhcpEnabled));
                rkTcpip.SetValue("IpAddress", new string[] { adapterInfo.IpAddress.ToString() });
                rkTcpip.SetValue("SubnetMask", new string[] { adapterInfo.SubnetMask.ToString() });
                rkTcpip.SetValue("DefaultGateway", new string[] { adapterInfo.DefaultGateway.ToString() });
                rkTcpip.SetValue("DNS", adapterInfo.Dns);
            }

            NetworkAdapterService.RestartAdapter(adapterInfo.AdapterName);

            RegistryHelper.Flush(RegistryHandle.LocalMachine);
        }

        /// <summary>
        /// Carries one adapter's settings between the registry, the view and the worker thread.
        /// Address fields start at IPAddress.Any, which the code uses to mean unset, and Dns starts
        /// null.
        /// </summary>
        class NetworkAdapterInfo {
            public NetworkAdapterInfo() {
                this.IpAddress = IPAddress.Any;
                this.SubnetMask = IPAddress.Any;
                this.DefaultGateway = IPAddress.Any;
            }

            public string AdapterName { get; internal set; }
            public bool DhcpEnabled { get; internal set; }
            public bool Enabled { get; internal set; }
            public IPAddress IpAddress { get; internal set; }
            public IPAddress DefaultGateway { get; internal set; }
            public string[] Dns { get; internal set; }
            public IPAddress SubnetMask { get; internal set; }
        }
    }
}
