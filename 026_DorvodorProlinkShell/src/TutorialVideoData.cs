namespace Dorvodor.Prolink.Shell
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Common;

    /// <summary>
    /// The tutorial videos known to the device (where each is downloaded from and kept), in
    /// TutorialVideos.xml in the application folder.
    /// </summary>
    public class TutorialVideoData : ITutorialVideoData
    {
        private readonly PersistSettings<List<TutorialVideo>> settings = new PersistSettings<List<TutorialVideo>>(Paths.ApplicationDirectory, "TutorialVideos.xml", false);

        public TutorialVideoData()
        {
            Load();
        }

        public event EventHandler SettingsChanged;

        public List<TutorialVideo> TutorialVideos { get; private set; }

        public void Load()
        {
            TutorialVideos = File.Exists(settings.SettingsFullPath) ? settings.Load() : new List<TutorialVideo>();
        }

        public void Save()
        {
            settings.Save(TutorialVideos);
            SettingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
