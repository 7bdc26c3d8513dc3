/*
 * Declares a disposable, start/stop service that exposes manifest items as updates. It keeps
 * separate refresh states for local and remote sources and raises an event after refreshing.
 */
using Dorvodor.Prolink.Infrastructure.Entities;
using System;
using System.Collections.Generic;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ISoftwareUpdateService : IDisposable
    {
        event EventHandler UpdatesRefreshed;
        RefreshState LocalUpdatesRefreshState { get; }
        RefreshState RemoteUpdatesRefreshState { get; }
        Boolean Running { get; }
        IList<ManifestItem> Updates { get; }
        void Refresh();
        void RefreshUpdatesOnly();
        void Start();
        void Stop();
    }
}
