/*
 * View contract combining smart part and disposal, with events for disposal and back navigation.
 */
using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Infrastructure.Interfaces
{
    public interface IProlinkView : ISmartPart, IDisposable
    {
        event EventHandler Disposed;
        event EventHandler NavigateBack;
        bool IsDisposed { get; }
    }
}
