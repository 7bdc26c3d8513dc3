/*
 * Keeps the list of manifest items in memory and persists it to Manifest.xml under the
 * Dorvodor\xVDS\Manifest folder of the root directory. The constructor starts with an empty list
 * and loads any saved file. Save writes the current list and then raises SettingsChanged.
 */
#region -- usings --

using System;
using System.Collections.Generic;
using System.IO;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.IQ.Common;

#endregion

namespace Dorvodor.Prolink.Main.Services
{
    #region -- Manifest Data --

    public class ManifestData : IManifestData
    {
        #region -- Constants --

        private const string ManifestFilename = "Manifest.xml";
        
        #endregion

        #region -- Fields --

        private List<ManifestItem> manifestItems;

        private PersistSettings<List<ManifestItem>> settings;

        #endregion

        #region -- Ctor --

        /// <summary>
        /// Creates the instance of the incoming files object
        /// </summary>
        public ManifestData()
        {
            // Create the incoming files list.
            manifestItems = new List<ManifestItem>();

            // Initialize the settings object
            settings = new PersistSettings<List<ManifestItem>>(
                Path.Combine(Paths.RootDirectory, @"Dorvodor\xVDS\Manifest"),
                ManifestFilename,
                false);

            // Load the stored settings
            Load();
        }

        #endregion

        #region -- IManifestData Implementation --

        public event EventHandler SettingsChanged;
        
        /// <summary>
        /// Returns the live list, so callers edit it in place and then call Save to persist the
        /// change.
        /// </summary>
        public List<ManifestItem> ManifestItems
        {
            get { return manifestItems; }
        }

        public void Load()
        {
            // If the file does not exist, we do not load it.
            if (File.Exists(settings.SettingsFullPath))
            {
                try
                {
                    // Replaces the list reference, so a list taken from ManifestItems earlier is
                    // no longer the one that gets saved.
                    manifestItems = settings.Load();
                }
                catch (Exception)
                {
                    // A file that fails to load is deleted, and the list already in memory is
                    // kept; on the first load that list is empty.
                    File.Delete(settings.SettingsFullPath);
                }
            }
        }

        public void Save()
        {
            settings.Save(manifestItems);
            OnSettingsChanged();
        }

        #endregion

        #region -- Event Handling --

        private void OnSettingsChanged()
        {
            if (SettingsChanged != null)
            {
                // Raised with a null sender rather than this instance.
                SettingsChanged(null, EventArgs.Empty);
            }
        }

        #endregion
    }

    #endregion 
} //Dorvodor.Prolink.Main.Services namespace
