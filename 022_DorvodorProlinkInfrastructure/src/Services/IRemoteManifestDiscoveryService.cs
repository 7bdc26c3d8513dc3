/*
 * Contract for discovering manifest items from a remote source, with a refresh state, refreshed
 * and new-guide events, and start, stop and refresh calls.
 */
using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IRemoteManifestDiscoveryService : IDisposable
    {
        event EventHandler ManifestItemsRefreshed;
        event EventHandler NewApplicationGuideAvailable;

        List<ManifestItem> ManifestItems { get; }
        RefreshState RefreshState { get; }
        Boolean Running { get; }

        void Refresh();
        void Start();
        void Stop();
    }
}
