using System;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Network menu: shows the wireless network the device is on and opens the network screens.
    /// </summary>
    public class ManageNetworksPresenter
    {
        /// <summary>
        /// Fixed name handed to the Ethernet configuration screen. The wireless adapter name comes
        /// from the adapter service instead.
        /// </summary>
        const string EthernetAdapterName = "FEC1";

        public ManageNetworksPresenter(IManageNetworksView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ConfigureEthernetAdapter += View_ConfigureEthernetAdapter;
            View.ConfigureProxy += View_ConfigureProxy;
            View.ConfigureWirelessAdapter += View_ConfigureWirelessAdapter;
            View.Disposed += View_Disposed;
            View.ManageWirelessNetworks += View_ManageWirelessNetworks;
            View.NavigateBack += View_NavigateBack;
            View.ViewAdapterStatus += View_ViewAdapterStatus;
        }

        IManageNetworksView View { get; set; }

        [ServiceDependency]
        IAccessPointService AccessPointService { get; set; }

        [ServiceDependency]
        INetworkAdapterService NetworkAdapterService { get; set; }

        /// <summary>
        /// Read again on each activation, so the SSID is current after coming back from the
        /// wireless screens.
        /// </summary>
        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            View.AssociatedSsid = AccessPointService.AssociatedNetwork;
        }

        void View_ConfigureEthernetAdapter(object sender, EventArgs e)
        {
            // The adapter name becomes the navigation argument of the configuration screen.
            ApplicationController.NavigateTo("ConfigureEthernetAdapter", (object)EthernetAdapterName);
        }

        void View_ConfigureProxy(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("ConfigureProxy");
        }

        void View_ConfigureWirelessAdapter(object sender, EventArgs e)
        {
            // Unlike Ethernet, the wireless adapter's name is looked up at the time of the
            // request.
            ApplicationController.NavigateTo("ConfigureWirelessAdapter", (object)NetworkAdapterService.WirelessAdapterName);
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_ManageWirelessNetworks(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("WirelessNetworks");
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void View_ViewAdapterStatus(object sender, EventArgs e)
        {
            ApplicationController.NavigateTo("NetworkAdapterStatus");
        }
    }
}
