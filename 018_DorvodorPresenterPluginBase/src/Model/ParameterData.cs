/*
 * Collects per-datapoint results: raw samples go into DataBuffer and summaries into CylinderData
 * as minimum, maximum and average.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    public class ParameterData
    {
        public Datapoint Datapoint;
        public List<DataCollected> CylinderData = new List<DataCollected>();
        public List<double> DataBuffer = new List<double>();
        public ParameterData(Datapoint dp)
        {
            Datapoint = dp;
        }

        public override string ToString()
        {
            // The lists are concatenated directly, so they appear by their type name and not by
            // their items.
            return Datapoint + "::" + CylinderData + "::" + DataBuffer;
        }
    }

    /// <summary>
    /// Encapsulates collected data.
    /// </summary>
    public struct DataCollected
    {
        public double Minimum;
        public double Maximum;
        public double Average;

        public DataCollected(double min, double max, double avg)
        {
            Minimum = min;
            Maximum = max;
            Average = avg;
        }

        public override string ToString()
        {
            // Printed in minimum, average, maximum order; for example, 1, 2.5 and 4 print as "1 --
            // 2.5 -- 4".
            return Minimum + @" -- " + Average + @" -- " + Maximum;
        }
    }
}
