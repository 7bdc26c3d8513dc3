/*
 * Declares an enum with exactly two values, UltraHelpVideo and EdgeHelpVideo.
 */
namespace Dorvodor.IQ.Registration
{
    using System.Web.Services;

    using Dorvodor.IQ.Platform;

    public enum CloudItemType
    {
        UltraHelpVideo, EdgeHelpVideo
    }
}
