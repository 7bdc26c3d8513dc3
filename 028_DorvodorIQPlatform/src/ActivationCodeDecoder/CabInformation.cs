using System;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// What a cab file says about itself, and where its setup files were extracted.
    /// </summary>
    public class CabInformation
    {
        public string Path { get; internal set; }

        public int ApplicationId { get; internal set; }

        public string ApplicationName { get; internal set; }

        public string ProviderName { get; internal set; }

        public Version Version { get; internal set; }

        public string LogoPath { get; internal set; }

        /// <summary>
        /// The extracted setup information file (*.000).
        /// </summary>
        public string ZeroFileName { get; internal set; }

        /// <summary>
        /// The extracted setup DLL (*.999).
        /// </summary>
        public string SetupFileName { get; internal set; }
    }
}
