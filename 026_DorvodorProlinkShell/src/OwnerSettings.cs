namespace Dorvodor.Prolink.Shell
{
    using System.IO;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Common;

    /// <summary>
    /// The device owner shown on reports, kept in Owner.xml in the application folder.
    /// </summary>
    public class OwnerSettings : IOwnerSettings
    {
        private readonly PersistSettings<Owner> settings = new PersistSettings<Owner>(Paths.ApplicationDirectory, "Owner.xml");

        public OwnerSettings()
        {
            Load();
        }

        public Owner Owner { get; set; }

        /// <summary>
        /// With no file the owner is a new, empty one.
        /// </summary>
        public void Load()
        {
            Owner = File.Exists(settings.SettingsFullPath) ? settings.Load() : new Owner();
        }

        public void Save()
        {
            settings.Save(Owner ?? new Owner());
        }
    }
}
