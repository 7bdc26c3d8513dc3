using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Event data carrying the datapoint whose value was received.
    /// </summary>
    public class DatapointReceivedEventArgs : EventArgs
    {
        Datapoint datapoint;

        public DatapointReceivedEventArgs(Datapoint datapoint)
        {
            this.datapoint = datapoint;
        }

        public Datapoint Datapoint
        {
            get { return datapoint; }
        }
    }
}
