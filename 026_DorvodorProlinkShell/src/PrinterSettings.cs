namespace Dorvodor.Prolink.Shell
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Common;

    /// <summary>
    /// The configured printers, kept in Printers.xml in the application folder.
    /// </summary>
    public class PrinterSettings : IPrinterSettings
    {
        private readonly PersistSettings<List<Printer>> settings = new PersistSettings<List<Printer>>(Paths.ApplicationDirectory, "Printers.xml");

        public PrinterSettings()
        {
            Load();
        }

        public event EventHandler SettingsChanged;

        public List<Printer> Printers { get; private set; }

        /// <summary>
        /// Replaces the list with the stored one; with no file the list is left empty.
        /// </summary>
        public void Load()
        {
            Printers = File.Exists(settings.SettingsFullPath) ? settings.Load() : new List<Printer>();
        }

        public void Save()
        {
            settings.Save(Printers);
            SettingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
