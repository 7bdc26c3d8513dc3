/*
 * Describes one cab package being handled: its manifest entry, local and logo paths, progress as
 * Transferred against Length, status, error object and whether a restart is needed.
 */
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public interface ICabItem
    {
        object Error { get; }
        ManifestItem ManifestItem { get; set;}
        long Length { get; set; }
        string LocalPath { get; set; }
        string LogoPath { get; set; }
        bool NeedRestart { get; }
        CabStatus Status { get; set; }
        long Transferred { get; set; }
        VehicleApplication VehicleApplication { get; set; }
    }
}
