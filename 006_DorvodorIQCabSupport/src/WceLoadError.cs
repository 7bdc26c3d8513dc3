/*
 * Wraps a nonzero exit code from the install or unload process so a Result can hold it in Error
 * and format it with the invariant culture.
 */
using System;
using System.Globalization;

namespace Dorvodor.IQ.CabSupport
{
    public class WceLoadError
    {
        private readonly int code;

        public int Code
        {
            get
            {
                return this.code;
            }
        }

        public WceLoadError(int exitCode)
        {
            code = exitCode;
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "wceload.exe returned {0}", code);
        }
    }
}
