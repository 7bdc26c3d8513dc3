namespace Dorvodor.IQ.Common
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Keeps the device's proxy in a settings file (password encrypted with the rest): Load reads
    /// it, Save writes the proxy that GetProxy handed out and raises SettingsSaved.
    /// </summary>
    public class IqProxyProvider : IIqProxyProvider
    {
        private const string SettingsFile = "Proxy.xml";

        private readonly PersistSettings<ProxySettings> settings;
        private IqProxy proxy = new IqProxy();

        public IqProxyProvider()
            : this(Paths.XvdsDirectory)
        {
        }

        public IqProxyProvider(string directory)
        {
            this.settings = new PersistSettings<ProxySettings>(directory, SettingsFile);
        }

        public event EventHandler SettingsSaved;

        /// <summary>
        /// Reads the stored proxy; with no file, or one that can't be read, there is no proxy.
        /// </summary>
        public void Load()
        {
            this.proxy = new IqProxy();
            if (!File.Exists(this.settings.SettingsFullPath))
            {
                return;
            }

            try
            {
                ProxySettings stored = this.settings.Load();
                if (!string.IsNullOrEmpty(stored.Address))
                {
                    this.proxy.Address = new Uri(stored.Address);
                }

                this.proxy.BypassProxyOnLocal = stored.BypassProxyOnLocal;
                if (!string.IsNullOrEmpty(stored.UserName))
                {
                    this.proxy.Credentials = new NetworkCredential(stored.UserName, stored.Password, stored.Domain);
                }
            }
            catch (Exception)
            {
                this.proxy = new IqProxy();
            }
        }

        public IIqProxy GetProxy()
        {
            return this.proxy;
        }

        public void Save()
        {
            var stored = new ProxySettings
            {
                Address = this.proxy.Address?.ToString(),
                BypassProxyOnLocal = this.proxy.BypassProxyOnLocal,
                Domain = this.proxy.Credentials?.Domain,
                UserName = this.proxy.Credentials?.UserName,
                Password = this.proxy.Credentials?.Password
            };
            this.settings.Save(stored);
            this.SettingsSaved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The stored form of the proxy.
        /// </summary>
        public class ProxySettings
        {
            public string Address { get; set; }

            public bool BypassProxyOnLocal { get; set; }

            public string Domain { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }
        }
    }
}
