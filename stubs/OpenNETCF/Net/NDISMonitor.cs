// Stands in for OpenNETCF.Net's NDIS adapter notifications (Windows CE only): the monitor watches .NET's
// network change events and reports each adapter that came up, went down, appeared or disappeared since the
// last look, and the binds and unbinds of the NDIS driver stand-in (OpenNETCF.IO.StreamInterfaceDriver).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NI = System.Net.NetworkInformation;

namespace OpenNETCF.Net
{
    public enum NdisNotificationType
    {
        NdisMediaConnect,
        NdisMediaDisconnect,
        NdisBind,
        NdisUnbind,
    }

    public class AdapterNotificationArgs : EventArgs
    {
        public AdapterNotificationArgs(string adapterName, NdisNotificationType notificationType)
        {
            AdapterName = adapterName;
            NotificationType = notificationType;
        }

        public string AdapterName { get; private set; }

        public NdisNotificationType NotificationType { get; private set; }
    }
}

namespace OpenNETCF.Net.AdapterStatusMonitor
{
    public static class NDISMonitor
    {
        private static readonly object monitorLock = new object();
        private static Dictionary<string, bool> adapters;

        public static event EventHandler<AdapterNotificationArgs> AdapterNotification;

        public static bool Active
        {
            get { return adapters != null; }
        }

        public static void StartStatusMonitoring()
        {
            lock (monitorLock)
            {
                if (adapters == null)
                {
                    adapters = ReadAdapters();
                    NI.NetworkChange.NetworkAddressChanged += NetworkChanged;
                    NI.NetworkChange.NetworkAvailabilityChanged += NetworkChanged;
                }
            }
        }

        public static void StopStatusMonitoring()
        {
            lock (monitorLock)
            {
                NI.NetworkChange.NetworkAddressChanged -= NetworkChanged;
                NI.NetworkChange.NetworkAvailabilityChanged -= NetworkChanged;
                adapters = null;
            }
        }

        // While monitoring, a bind or unbind is reported on a thread of its own, as the device's NDIS notifications
        // come through the monitor's queue.
        internal static void Notify(string adapterName, NdisNotificationType notificationType)
        {
            if (Active)
            {
                ThreadPool.QueueUserWorkItem(state => AdapterNotification?.Invoke(null, new AdapterNotificationArgs(adapterName, notificationType)));
            }
        }

        private static Dictionary<string, bool> ReadAdapters()
        {
            return NI.NetworkInterface.GetAllNetworkInterfaces()
                .GroupBy(a => a.Name)
                .ToDictionary(g => g.Key, g => g.First().OperationalStatus == NI.OperationalStatus.Up);
        }

        private static void NetworkChanged(object sender, EventArgs e)
        {
            var changes = new List<AdapterNotificationArgs>();
            lock (monitorLock)
            {
                if (adapters == null)
                {
                    return;
                }
                var now = ReadAdapters();
                foreach (var adapter in now)
                {
                    bool wasUp;
                    if (!adapters.TryGetValue(adapter.Key, out wasUp))
                    {
                        changes.Add(new AdapterNotificationArgs(adapter.Key, NdisNotificationType.NdisBind));
                    }
                    else if (wasUp != adapter.Value)
                    {
                        changes.Add(new AdapterNotificationArgs(adapter.Key, adapter.Value ? NdisNotificationType.NdisMediaConnect : NdisNotificationType.NdisMediaDisconnect));
                    }
                }
                changes.AddRange(adapters.Keys.Except(now.Keys).Select(name => new AdapterNotificationArgs(name, NdisNotificationType.NdisUnbind)));
                adapters = now;
            }
            foreach (var change in changes)
            {
                AdapterNotification?.Invoke(null, change);
            }
        }
    }
}
