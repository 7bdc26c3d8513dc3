/*
 * Declares a start/stop storage card watcher that lists attached cards as strings and raises
 * attach and detach events, each carrying one card string.
 */
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IStorageCardService : IDisposable
    {
        event EventHandler<GenericEventArgs<String>> StorageCardAttached;
        event EventHandler<GenericEventArgs<String>> StorageCardDetached;
        List<String> AttachedStorageCards { get; }
        void Start();
        void Stop();
    }
}
