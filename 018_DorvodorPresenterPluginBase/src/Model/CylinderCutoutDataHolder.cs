using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Holder for the data.
    /// </summary>
    public class CylinderCutoutDataHolder
    {
        /// <summary>
        /// Datapoint.
        /// </summary>
        public Datapoint Datapoint { get; set; }
        /// <summary>
        /// Number of cylinders.
        /// </summary>
        public int NumberOfCylinders { get; set; }
        /// <summary>
        /// Cylinder datapoint labels.
        /// </summary>
        public List<String> CylinderLabels { get; set; }
        /// <summary>
        /// Minimum cutout time.
        /// </summary>
        public int MinCutoutTime { get; set; }
        /// <summary>
        /// Maximum cutout time.
        /// </summary>
        public int MaxCutoutTime { get; set; }
        /// <summary>
        /// Header label.
        /// </summary>
        public String HeaderLabel { get; set; }
        /// <summary>
        /// Static Precondition value.
        /// </summary>
        public double StaticPreconditionValue { get; set; }
        /// <summary>
        /// Multi-Cylinder Cutout flag.
        /// </summary>
        public bool AllowMultiCylinderCutout { get; set; }
        /// <summary>
        /// Fixed cutout time.
        /// </summary>
        public String FixedCutoutTime { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CylinderCutoutDataHolder()
        {
            // The datapoint stays null until assigned, so readers must check it before use.
            Datapoint = null;
            NumberOfCylinders = 0;
            CylinderLabels = new List<String>();
            MinCutoutTime = 0;
            MaxCutoutTime = 0;
            HeaderLabel = String.Empty;
            StaticPreconditionValue = 0.0;
            AllowMultiCylinderCutout = false;
            // The fixed cutout time defaults to the text "10", while the min and max times start
            // at zero. Only zero, one or the other, is numeric.
            FixedCutoutTime = "10";
        }
    }
}
