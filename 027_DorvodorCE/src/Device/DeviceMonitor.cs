namespace Dorvodor.CE.Device
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Dorvodor.IQ.Common;
    using Microsoft.Win32;

    public class DeviceNotificationArgs : EventArgs
    {
        public DeviceNotificationArgs(string deviceName, bool deviceAttached)
        {
            DeviceName = deviceName;
            DeviceAttached = deviceAttached;
        }

        public string DeviceName { get; private set; }
        public bool DeviceAttached { get; private set; }
    }

    /// <summary>
    /// Reports storage devices as they are attached and detached. The removable drives of the
    /// system and the folders of the storage manager's profiles (HKLM\System\StorageManager\
    /// Profiles\*\Folder, reported as "\Folder" while that folder exists) are looked at once a
    /// second; when started with notifyExisting, the devices already present are reported as
    /// attached first.
    /// </summary>
    public class DeviceMonitor : IDisposable
    {
        private readonly Guid deviceClass;
        private readonly bool notifyExisting;
        private readonly object sync = new object();
        private Timer timer;
        private HashSet<string> known;

        public DeviceMonitor(Guid deviceClass, bool notifyExisting)
        {
            this.deviceClass = deviceClass;
            this.notifyExisting = notifyExisting;
        }

        public event EventHandler<DeviceNotificationArgs> DeviceNotification;

        public bool Active
        {
            get { return timer != null; }
        }

        public void Start()
        {
            lock (sync)
            {
                if (timer == null)
                {
                    // With notifyExisting the known set starts empty, so the first poll reports
                    // every present device as attached. Otherwise the present devices become the
                    // baseline, and only later changes are reported.
                    known = notifyExisting ? new HashSet<string>() : GetDevices();
                    // The first poll runs at once, then every 1000 ms on a timer thread, so
                    // handlers are not called on the UI thread.
                    timer = new Timer(Poll, null, 0, 1000);
                }
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Poll(object state)
        {
            List<DeviceNotificationArgs> changes = new List<DeviceNotificationArgs>();
            lock (sync)
            {
                // A callback that runs after Stop finds no timer and reports nothing.
                if (timer == null)
                {
                    return;
                }
                // Overlapping callbacks are serialised by the lock, so each diff is taken against
                // the set the previous poll stored.
                HashSet<string> current = GetDevices();
                // Attachments are listed before detachments. Names are compared as strings, so a
                // renamed device shows as one detach plus one attach.
                changes.AddRange(current.Except(known).Select(name => new DeviceNotificationArgs(name, true)));
                changes.AddRange(known.Except(current).Select(name => new DeviceNotificationArgs(name, false)));
                known = current;
            }
            // Handlers run outside the lock, so a slow handler does not hold up Start, Stop or the
            // next poll.
            foreach (DeviceNotificationArgs change in changes)
            {
                DeviceNotification?.Invoke(this, change);
            }
        }

        private static HashSet<string> GetDevices()
        {
            HashSet<string> devices = new HashSet<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable)
                {
                    devices.Add(drive.Name);
                }
            }
            // Registry reads are serialised with other users of RegistryHelper.SyncRoot.
            lock (RegistryHelper.SyncRoot)
            {
                using (RegistryKey profiles = Registry.LocalMachine.OpenSubKey(@"System\StorageManager\Profiles"))
                {
                    // A missing Profiles key adds no folders.
                    foreach (string name in profiles == null ? new string[0] : profiles.GetSubKeyNames())
                    {
                        using (RegistryKey profile = profiles.OpenSubKey(name))
                        {
                            string folder = profile == null ? null : profile.GetValue("Folder") as string;
                            // A profile folder "X" is reported as "\X", and only while that
                            // directory exists.
                            if (!string.IsNullOrEmpty(folder) && Directory.Exists("\\" + folder))
                            {
                                devices.Add("\\" + folder);
                            }
                        }
                    }
                }
            }
            return devices;
        }
    }
}
