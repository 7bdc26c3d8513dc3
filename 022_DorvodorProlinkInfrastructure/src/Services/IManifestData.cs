/*
 * Contract for stored manifest items that can be loaded and saved, with a settings-changed event.
 */
using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IManifestData
    {
        event EventHandler SettingsChanged;

        List<ManifestItem> ManifestItems { get; }
        
        void Load();
        void Save();
    }
}
