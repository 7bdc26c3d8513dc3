/*
 * Lets the user see and change the stored proxy through an IConfigureProxyView. The constructor
 * subscribes to the view's events, and the handlers do the rest. On activation the presenter
 * copies the proxy from ProxyProvider into the view's fields. On an update request it checks the
 * server and port, writes the address and credentials back into the same proxy object, saves it
 * and then restarts the internet check. The two service properties are filled by the IoC
 * container, not by the constructor, so the handlers rely on that injection having happened before
 * the view raises its events.
 */
using System;
using System.Net;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class ConfigureProxyPresenter
    {
        /// <summary>
        /// Stores the view and wires all four of its events here; none of them is unsubscribed
        /// later.
        /// </summary>
        public ConfigureProxyPresenter(IConfigureProxyView view)
        {
            IConfigureProxyView = view;
            IConfigureProxyView.Activated += IConfigureProxyView_Activated;
            IConfigureProxyView.Disposed += IConfigureProxyView_Disposed;
            IConfigureProxyView.NavigateBack += IConfigureProxyView_NavigateBack;
            IConfigureProxyView.UpdateSettings += IConfigureProxyView_UpdateSettings;
        }

        private IConfigureProxyView IConfigureProxyView { get; set; }

        [ServiceDependency]
        private ICheckInternetService CheckInternetService { get; set; }

        [ServiceDependency]
        private IIqProxyProvider ProxyProvider { get; set; }

        private void IConfigureProxyView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            IIqProxy iqProxy = ProxyProvider.GetProxy();
            // A proxy without an Address counts as no proxy, so the view shows the proxy as off
            // even when an object was returned.
            if ((iqProxy != null) && (iqProxy.Address != null))
            {
                IConfigureProxyView.UseProxy = true;
                IConfigureProxyView.Server = iqProxy.Address.Host;
                IConfigureProxyView.Port = iqProxy.Address.Port.ToString();

                if (iqProxy.Credentials != null)
                {
                    IConfigureProxyView.RequiresAuthentication = true;
                    IConfigureProxyView.Username = iqProxy.Credentials.UserName;
                    IConfigureProxyView.Password = iqProxy.Credentials.Password;
                    IConfigureProxyView.Domain = iqProxy.Credentials.Domain;
                }
                else
                {
                    IConfigureProxyView.RequiresAuthentication = false;
                    IConfigureProxyView.Username = string.Empty;
                    IConfigureProxyView.Password = string.Empty;
                    IConfigureProxyView.Domain = string.Empty;
                }
            }
            else
            {
                // Every field is reset, not only UseProxy, so values left in the view from an
                // earlier activation are not shown for a disabled proxy.
                IConfigureProxyView.UseProxy = false;
                IConfigureProxyView.Server = string.Empty;
                IConfigureProxyView.Port = string.Empty;
                IConfigureProxyView.RequiresAuthentication = false;
                IConfigureProxyView.Username = string.Empty;
                IConfigureProxyView.Password = string.Empty;
                IConfigureProxyView.Domain = string.Empty;
            }
        }

        /// <summary>
        /// Drops this presenter from the root work item's items once its view is disposed.
        /// </summary>
        private void IConfigureProxyView_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        private void IConfigureProxyView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void IConfigureProxyView_UpdateSettings(object sender, EventArgs e)
        {
            // The provider's proxy object is edited in place and then persisted by
            // ProxyProvider.Save near the end.
            IIqProxy proxy = ProxyProvider.GetProxy();

            if (IConfigureProxyView.UseProxy)
            {
                string server = IConfigureProxyView.Server;

                // An empty server fails early with the same message that an unparsable one gets
                // below.
                if (string.IsNullOrEmpty(server))
                {
                    IConfigureProxyView.ShowErrorMessage(Strings.ServerNotValid);
                    return;
                }

                if (!server.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    server = "http://" + IConfigureProxyView.Server;
                }

                ushort port = 0;
                // The result of the parse is not checked; whether the port is usable is judged
                // only from the value of port afterwards.
                ParseHelper.TryParse(IConfigureProxyView.Port, out port);

                // A port of 0 is rejected with its own message before any Uri is built.
                if ((port <= 0) || (port > 65535))
                {
                    IConfigureProxyView.ShowErrorMessage(Strings.PortNumberNotValid);
                    return;
                }

                // Server text that still does not form a valid URI is reported as an invalid
                // server, and nothing is saved.
                try
                {
                    proxy.Address = new Uri(string.Format("{0}:{1}", server, port));
                }
                catch (UriFormatException)
                {
                    IConfigureProxyView.ShowErrorMessage(Strings.ServerNotValid);
                    return;
                }

                // Credentials are replaced as a whole; when authentication is off they are
                // cleared, so Activated later shows empty user fields.
                if (IConfigureProxyView.RequiresAuthentication)
                {
                    proxy.Credentials = new NetworkCredential(IConfigureProxyView.Username,
                                                              IConfigureProxyView.Password,
                                                              IConfigureProxyView.Domain);
                }
                else
                {
                    proxy.Credentials = null;
                }
            }
            else
            {
                // Turning the proxy off clears the address and credentials; Activated treats the
                // null Address as no proxy.
                proxy.Address = null;
                proxy.BypassProxyOnLocal = false;
                proxy.Credentials = null;
            }

            // Clears any error left by an earlier failed attempt. Every error path above returns
            // before this point, so bad input is never saved and the view does not navigate away.
            IConfigureProxyView.ShowErrorMessage(string.Empty);
            ProxyProvider.Save();
            // The internet check is cleared and refreshed only after Save, and the view navigates
            // back last.
            CheckInternetService.Clear();
            CheckInternetService.Refresh();
            ApplicationController.NavigateBack();
        }
    }
}
