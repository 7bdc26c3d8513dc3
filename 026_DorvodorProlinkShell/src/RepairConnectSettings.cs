namespace Dorvodor.Prolink.Shell
{
    using System.IO;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Common;

    /// <summary>
    /// The RepairConnect sign-in, kept encrypted in RepairConnect.xml in the application folder.
    /// </summary>
    public class RepairConnectSettings : IRepairConnectSettings
    {
        private readonly PersistSettings<Credentials> settings = new PersistSettings<Credentials>(Paths.ApplicationDirectory, "RepairConnect.xml");

        public RepairConnectSettings()
        {
            Load();
        }

        public string Username { get; set; }

        public string Password { get; set; }

        public void Load()
        {
            // A missing file reads as a fresh Credentials, so a first run loads without error and
            // both properties start as whatever Credentials defaults to.
            Credentials stored = File.Exists(settings.SettingsFullPath) ? settings.Load() : new Credentials();
            Username = stored.Username;
            Password = stored.Password;
        }

        public void Save()
        {
            // Saves a new snapshot, so later changes to Username or Password stay unsaved until
            // Save runs again.
            settings.Save(new Credentials { Username = Username, Password = Password });
        }

        /// <summary>
        /// The stored form of the sign-in.
        /// </summary>
        public class Credentials
        {
            public string Username { get; set; }

            public string Password { get; set; }
        }
    }
}
