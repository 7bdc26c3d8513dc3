/*
 * Adds tutorial video downloading to a threaded service, with a video list, an event when the list
 * is available and one per downloaded video.
 */
using Dorvodor.Prolink.Common;
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IVideoDownloadService : IThreadedProlinkService
    {
        event EventHandler<GenericEventArgs<TutorialVideo>> VideoDownloaded;
        event EventHandler VideoListAvailable;
        List<TutorialVideo> Videos { get; }
    }
}
