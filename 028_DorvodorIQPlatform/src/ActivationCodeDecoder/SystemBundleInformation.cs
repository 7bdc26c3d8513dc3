using System;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    public class SystemBundleInformation
    {
        internal SystemBundleInformation(Version version)
        {
            Version = version;
        }

        public Version Version { get; private set; }
    }
}
