/*
 * Contract for discovering manifest items locally, with a refresh state, a refreshed event, and
 * start, stop and refresh calls.
 */
using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ILocalManifestDiscoveryService : IDisposable
    {
        event EventHandler ManifestItemsRefreshed;

        List<ManifestItem> ManifestItems { get; }
        RefreshState RefreshState { get; }
        Boolean Running { get; }

        void Refresh();
        void Start();
        void Stop();
    }
}
