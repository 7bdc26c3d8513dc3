/*
 * Tracks which storage-card devices are attached and reports each change through two events. A
 * DeviceMonitor built for one fixed device-class GUID delivers notifications to a private handler
 * once Start has subscribed it. The handler filters by device name, updates a lock-guarded list,
 * then raises StorageCardAttached or StorageCardDetached. Start and Stop check the monitor's
 * Active flag first, so repeated calls do nothing.
 */
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;
using Dorvodor.CE.Device;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.Prolink.Main.Services
{
    public class StorageCardService : IStorageCardService, IDisposable
    {
        /// <summary>
        /// Device-class GUID given to the monitor; every notification the handler sees comes
        /// through this one filter.
        /// </summary>
        private static Guid StorageCardGuid = new Guid("8c77ede8-47b9-45ae-8bc9-86e7b8d00edd");
        private DeviceMonitor deviceMonitor;
        private List<string> attachedStorageCards = new List<string>();
        private object sync = new object();

        public StorageCardService()
        {
            deviceMonitor = new DeviceMonitor(StorageCardGuid, true);
        }

        public event EventHandler<GenericEventArgs<string>> StorageCardAttached;
        protected virtual void OnStorageCardAttached(GenericEventArgs<string> e)
        {
            // Copying the delegate to a local stops a subscriber removed between the null check
            // and the call from causing a null invocation.
            EventHandler<GenericEventArgs<string>> handler = StorageCardAttached;
            if(handler != null)
                handler(this, e);
        }

        public event EventHandler<GenericEventArgs<string>> StorageCardDetached;
        protected virtual void OnStorageCardDetached(GenericEventArgs<string> e)
        {
            EventHandler<GenericEventArgs<string>> handler = StorageCardDetached;
            if(handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Returns the same list the handler adds to and removes from, not a copy; the lock covers
        /// only reading the field.
        /// </summary>
        public List<string> AttachedStorageCards
        {
            get
            {
                lock(sync)
                {
                    return attachedStorageCards;
                }
            }
        }

        public void Start()
        {
            if(!deviceMonitor.Active)
            {
                // Subscribing before Start lets the handler catch notifications raised as soon as
                // monitoring begins.
                deviceMonitor.DeviceNotification += deviceMonitor_DeviceNotification;
                deviceMonitor.Start();
            }
        }

        public void Stop()
        {
            if(deviceMonitor.Active)
            {
                deviceMonitor.DeviceNotification -= deviceMonitor_DeviceNotification;
                deviceMonitor.Stop();
            }
        }

        private void deviceMonitor_DeviceNotification(object sender, DeviceNotificationArgs e)
        {
            // Only names with these prefixes count (a leading "\\" aside), compared
            // case-insensitively; other device notifications are ignored.
            string cardName = e.DeviceName.TrimStart('\\');
            if (cardName.StartsWith("USB Hard Disk", StringComparison.OrdinalIgnoreCase) ||
                cardName.StartsWith("SDMemory", StringComparison.OrdinalIgnoreCase) ||
                cardName.StartsWith("Storage Card", StringComparison.OrdinalIgnoreCase))
            {
                if (e.DeviceAttached)
                {
                    lock (sync)
                    {
                        // Each name is kept once, stored with its leading backslashes as received,
                        // yet the event below fires on every attach notification, repeats
                        // included.
                        if(!attachedStorageCards.Contains(e.DeviceName))
                            attachedStorageCards.Add(e.DeviceName);
                    }

                    // Raised after leaving the lock, so subscriber code never runs while sync is
                    // held.
                    OnStorageCardAttached(new GenericEventArgs<string>(e.DeviceName));
                }
                else
                {
                    lock (sync)
                    {
                        if (attachedStorageCards.Contains(e.DeviceName))
                            attachedStorageCards.Remove(e.DeviceName);
                    }

                    // Raised even when the name was not in the list.
                    OnStorageCardDetached(new GenericEventArgs<string>(e.DeviceName));
                }
            }
        }

        private void Dispose(bool disposing)
        {
            if(disposing)
            {
                deviceMonitor.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
