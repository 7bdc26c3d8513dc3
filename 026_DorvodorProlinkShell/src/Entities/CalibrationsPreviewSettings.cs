/*
 * Holds a module together with a calibrations path. Both values are set once by the constructor
 * and cannot be changed from outside the class.
 */
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Shell.Entities
{
    class CalibrationsPreviewSettings
    {
        #region Properties

        public Module Module { get; private set; }
        public string CalibrationsPath { get; private set; }

        #endregion

        #region Constructors

        public CalibrationsPreviewSettings(Module module, string calibrationsPath)
        {
            Module = module;
            CalibrationsPath = calibrationsPath;
        }
        #endregion
    }
}
