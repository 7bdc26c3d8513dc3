/*
 * Contract for a getter-only TutorialVideos list, persisted through Load and Save, with a
 * SettingsChanged event.
 */
namespace Dorvodor.Prolink.Common
{
    using System;
    using System.Collections.Generic;

    public interface ITutorialVideoData
    {
        event EventHandler SettingsChanged;

        List<TutorialVideo> TutorialVideos { get; }

        void Load();
        void Save();
    }
}
