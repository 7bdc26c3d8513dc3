using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data for the extended fault information a module sends.
    /// </summary>
    public class FaultInformationReceivedEventArgs : EventArgs
    {
        string headerText;
        string faultText;

        /// <summary>
        /// Only the header and fault text are kept, stored as given, null included.
        /// </summary>
        public FaultInformationReceivedEventArgs(Module module, string headerText, string faultText, bool freezeFrameAvailable, int freezeFrameCategoryId, string freezeFrameCategoryName)
        {
            this.headerText = headerText;
            this.faultText = faultText;
        }

        public string FaultText
        {
            get { return faultText; }
        }

        public string HeaderText
        {
            get { return headerText; }
        }
    }
}
