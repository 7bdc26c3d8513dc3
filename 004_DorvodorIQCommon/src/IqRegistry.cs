namespace Dorvodor.IQ.Common
{
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// Device identity and version values kept in the device registry: the device name under
    /// HKLM\Ident, the boot loader and registry image versions under HKLM\Software\Dorvodor\IQ.
    /// </summary>
    public static class IqRegistry
    {
        private const string IdentKey = @"Ident";
        private const string VersionKey = @"Software\Dorvodor\IQ";

        public static string DeviceName
        {
            get { return Read(IdentKey, "Name"); }
            set { Write(IdentKey, "Name", value); }
        }

        public static string OsVersion
        {
            get { return Environment.OSVersion.Version.ToString(); }
        }

        public static string BootLoaderVersion
        {
            get { return Read(VersionKey, "BootLoaderVersion"); }
        }

        public static string RegistryVersion
        {
            get { return Read(VersionKey, "RegistryVersion"); }
        }

        /// <summary>
        /// Null when the key or value is missing.
        /// </summary>
        private static string Read(string keyName, string valueName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                object value = key?.GetValue(valueName);
                return value?.ToString();
            }
        }

        private static void Write(string keyName, string valueName, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                key.SetValue(valueName, value ?? string.Empty);
            }
        }
    }
}
