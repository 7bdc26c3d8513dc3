using System;
using System.IO;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Represents the loaner settings that are manipulated on the loaner setup view.
    /// </summary>
    public class LoanerSettings : ILoanerSettings
    {
        private PersistSettings<Loaner> settings;
        private Loaner loaner;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoanerSettings"/> class.
        /// </summary>
        public LoanerSettings(string path)
        {
            // Only null is rejected here; a path without a directory part goes on to
            // PersistSettings as it stands.
            if (path == null)
            {
                throw new System.ArgumentNullException("path");
            }

            var file = Path.GetDirectoryName(path);
            var filename = Path.GetFileName(path);

            this.settings = new PersistSettings<Loaner>(file, filename, true);
            // When the file is missing, loaner stays null until it is set or Save creates a
            // default one.
            this.Load();
        }

        /// <summary>
        /// Occurs when settings have been changed and are saved.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Gets the loaner data.
        /// </summary>
        /// <value>The loaner.</value>
        public Loaner Loaner
        {
            get
            {
                return this.loaner;
            }

            set
            {
                this.loaner = value;
            }
        }

        #region ISettings<Loaner>

        /// <summary>
        /// Loads the settings.
        /// </summary>
        public void Load()
        {
            // Unlike M1AuthSettings, a missing file leaves loaner unchanged rather than replacing
            // it with a new object.
            if (File.Exists(this.settings.SettingsFullPath))
            {
                this.loaner = this.settings.Load();
            }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        public void Save()
        {
            // Save always writes a record, so when nothing was set a new default Loaner is stored.
            if (this.loaner == null)
            {
                this.loaner = new Loaner();
            }
            this.settings.Save(this.loaner);
            this.OnSettingsChanged();
        }

        #endregion ISettings<Loaner>

        private void OnSettingsChanged()
        {
            if (this.SettingsChanged != null)
            {
                // The sender passed is always null, so handlers cannot tell which instance raised
                // the event.
                this.SettingsChanged(null, EventArgs.Empty);
            }
        }
    }
}
