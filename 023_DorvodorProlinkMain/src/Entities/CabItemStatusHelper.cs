/*
 * Turns a cab item's status into the text shown for it. Most statuses map straight to a fixed
 * localized string. A failed install or uninstall instead builds its text from the item's error
 * object through GetErrorText. Idle, UninstallCompleted and any status not listed give an empty
 * string.
 */
using CabStatus=Dorvodor.IQ.CabSupport.CabStatus;

namespace Dorvodor.Prolink.Main.Entities
{
    using System;
    using Dorvodor.IQ.CabSupport;
    using Dorvodor.Prolink.Infrastructure.Entities;

    /// <summary>
    /// Helps get the description of a status for various states of a sart pack.
    /// </summary>
    public static class CabItemStatusHelper
    {
        /// <summary>
        /// cabItem must not be null, because its Status is read straight away; Error is read only
        /// for the two failure statuses.
        /// </summary>
        public static string GetStatusDescription(ICabItem cabItem)
        {
            switch(cabItem.Status)
            {
                case CabStatus.Idle:
                    return string.Empty;
                case CabStatus.DownloadStarted:
                    return Strings.Downloading;
                case CabStatus.DownloadCompleted:
                    return Strings.Downloaded;
                case CabStatus.DownloadFailed:
                    return Strings.DownloadFailed;
                case CabStatus.CopyCabStarted:
                    return Strings.Copying;
                case CabStatus.CopyCabCompleted:
                    return Strings.CopySucceeded;
                case CabStatus.CopyCabFailed:
                    return Strings.CopyFailed;
                case CabStatus.InstallStarted:
                    return Strings.Installing;
                case CabStatus.InstallCompleted:
                    return Strings.InstallSucceeded;
                case CabStatus.InstallFailed:
                    // A failed install shows text derived from the error object rather than a
                    // fixed message, so the user sees why it failed.
                    return GetErrorText(cabItem.Error);
                case CabStatus.UninstallCompleted:
                    return string.Empty;
                case CabStatus.UninstallStarted:
                    return Strings.Uninstalling;
                case CabStatus.UninstallQueued:
                    return Strings.Uninstalled;
                case CabStatus.UninstallFailed:
                    return GetErrorText(cabItem.Error);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Checks the error's runtime type in a fixed order, and the first match wins.
        /// FileNotFoundException gives the not-found text and FormatException gives the not-valid
        /// text. WceLoadError gives a text that includes its Code. Any other object, including a
        /// null one, falls through to the generic format, which inserts the object's string form.
        /// </summary>
        private static string GetErrorText(object error)
        {
            var file = error as System.IO.FileNotFoundException;
            if(file != null)
            {
                return Strings.CabFileNotFound;
            }

            var formatException = error as FormatException;
            if(formatException != null)
            {
                return Strings.CabFileNotValid;
            }

            var wceLoad = error as WceLoadError;
            if(wceLoad != null)
            {
                // The numeric result code is placed into the localized format so it can be read on
                // screen.
                return string.Format(Strings.FormatWceLoadReturned, wceLoad.Code);
            }

            return string.Format(Strings.FormatError, error);
        }
    }
}
