/*
 * Extends IProlinkService with a readable refresh state for threaded services.
 */
using Dorvodor.Prolink.Infrastructure.Entities;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IThreadedProlinkService : IProlinkService
    {
        RefreshState RefreshState { get; }
    }
}
