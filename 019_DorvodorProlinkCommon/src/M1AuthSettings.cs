using System.IO;
using System.Security;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Stores the M1 DLL authorization settings from activation.
    /// </summary>
    public class M1AuthSettings : IM1AuthSettings
    {
        /// <summary>
        /// Kept in the application directory under this fixed name; every instance reads and writes
        /// the same file.
        /// </summary>
        private const string M1AuthSettingsFilename = "M1Auth.bin";
        private PersistSettings<M1AuthStore> settings = new PersistSettings<M1AuthStore>(Paths.ApplicationDirectory, M1AuthSettingsFilename);

        /// <summary>
        /// Initializes a new instance of the <see cref="M1AuthSettings"/> class.
        /// </summary>
        public M1AuthSettings()
        {
            // Load runs in the constructor, so M1AuthStore is never null afterwards and the
            // properties can be read at once.
            Load(); 
        }

        /// <summary>
        /// Gets or sets the store.
        /// </summary>
        /// <value>The store.</value>
        private M1AuthStore M1AuthStore { get; set; }

        /// <summary>
        /// Gets or sets the activation Id.
        /// </summary>
        /// <value>The activation Id.</value>
        public string ActivationId 
        {
            get { return M1AuthStore.ActivationId; }
            set { M1AuthStore.ActivationId = value; }
        }

        /// <summary>
        /// Gets or sets the activation secret.
        /// </summary>
        /// <value>The activation secret.</value>
        public string ActivationSecret
        {
            get { return M1AuthStore.ActivationSecret; }
            set { M1AuthStore.ActivationSecret = value; }
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <exception cref="T:Dorvodor.IQ.Common.PersistSettingsException">
        /// Unknown error while loading the settings from disk.
        /// -or-
        /// No settings data found.
        /// -or-
        /// The name of the file associated with the current instance is empty.
        /// -or-
        /// The path of the directory associated with the current instance is null.
        /// </exception>
        public void Load()
        {
            // A missing file gives an empty store, so ActivationId and ActivationSecret come back
            // null instead of raising an error.
            if (File.Exists(settings.SettingsFullPath))
            {
                M1AuthStore = settings.Load();
            }
            else
            {
                M1AuthStore = new M1AuthStore();
            }
        }
       
        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <exception cref="T:Dorvodor.IQ.Common.PersistSettingsException">
        /// Unknown error while saving the settings to disk.
        /// </exception>
        public void Save()
        {
            // Changes made through the properties stay only in memory until Save is called.
            settings.Save(M1AuthStore);
        }
    }
}
