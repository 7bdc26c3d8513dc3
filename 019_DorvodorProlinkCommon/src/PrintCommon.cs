using System;
using System.Collections.Generic;
using System.Drawing;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// The fonts and the common sections (header, data point lists, freeze frames) of the printed
    /// reports.
    /// </summary>
    public static class PrintCommon
    {
        public static readonly Font Heading1Font = new Font("Arial", 14, FontStyle.Bold);

        public static readonly Font Heading2Font = new Font("Arial", 12, FontStyle.Bold);

        public static readonly Font Heading3Font = new Font("Arial", 10, FontStyle.Bold);

        public static readonly Font BodyTextFont = new Font("Arial", 10, FontStyle.Regular);

        /// <summary>
        /// A small font for the blank lines that space a heading from its section.
        /// </summary>
        public static readonly Font SpacingFont = new Font("Arial", 4, FontStyle.Regular);

        /// <summary>
        /// A report file name from the current time, without extension, e.g. "20240131_140509".
        /// </summary>
        public static string GetFileName()
        {
            return DateTime.Now.ToString("yyyyMMdd_HHmmss");
        }

        /// <summary>
        /// The report name and date, then the VIN, the vehicle ID and the owner where known.
        /// </summary>
        public static void DrawHeaderText(IPrintController printController, string filename, string vin, string vehicleId, Owner owner)
        {
            printController.DrawText(filename, Heading1Font);
            printController.DrawText(DateTime.Now.ToString("g"), BodyTextFont);
            DrawValue(printController, "VIN", vin);
            DrawValue(printController, "Vehicle ID", vehicleId);
            DrawValue(printController, "Owner", owner == null ? null : owner.FullName);
            printController.DrawText(string.Empty, BodyTextFont);
        }

        /// <summary>
        /// A heading, then one line per data point with its value and units.
        /// </summary>
        public static void DrawDatapointsText(IPrintController printController, string heading, IList<Datapoint> datapoints)
        {
            printController.DrawText(heading, Heading2Font);
            DrawDatapoints(printController, datapoints);
        }

        /// <summary>
        /// The data points alone, one line each, with no heading.
        /// </summary>
        public static void DrawDatapointsText(IPrintController printController, IList<Datapoint> datapoints)
        {
            DrawDatapoints(printController, datapoints);
        }

        /// <summary>
        /// A heading, then per fault its module and code line and its description.
        /// </summary>
        public static void DrawFaultCodesText(IPrintController printController, string heading, IList<FaultCode> faults)
        {
            printController.DrawText(heading, Heading2Font);
            foreach (FaultCode fault in faults)
            {
                string code = fault.Module.Name + ": " + fault.IdType.Value + " " + fault.Id.Value;
                if (!string.IsNullOrEmpty(fault.Fmi.Value))
                {
                    code += ", FMI " + fault.Fmi.Value;
                }
                printController.DrawText(code, Heading3Font);
                printController.DrawTextFlow(fault.Description, BodyTextFont);
            }
        }

        /// <summary>
        /// A heading, then per event its module, description and occurrence count.
        /// </summary>
        public static void DrawEventCodesText(IPrintController printController, string heading, IList<FaultCode> events)
        {
            printController.DrawText(heading, Heading2Font);
            foreach (FaultCode faultEvent in events)
            {
                printController.DrawText(faultEvent.Module.Name, Heading3Font);
                printController.DrawTextFlow(faultEvent.Description, BodyTextFont);
                DrawValue(printController, "Occurrences", faultEvent.Occurrences.Value);
            }
        }

        /// <summary>
        /// Each freeze frame's category, then its data points.
        /// </summary>
        public static void DrawFreezeFrameText(IPrintController printController, IList<FreezeFrame> freezeFrames)
        {
            foreach (FreezeFrame freezeFrame in freezeFrames)
            {
                printController.DrawText(freezeFrame.CategoryText, Heading3Font);
                if (freezeFrame.Datapoints != null)
                {
                    DrawDatapoints(printController, freezeFrame.Datapoints);
                }
            }
        }

        private static void DrawDatapoints(IPrintController printController, IEnumerable<Datapoint> datapoints)
        {
            foreach (Datapoint datapoint in datapoints)
            {
                printController.DrawTextFlow(datapoint.LongDescription + ": " + datapoint.ValueWithUnit, BodyTextFont);
            }
        }

        private static void DrawValue(IPrintController printController, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                printController.DrawText(name + ": " + value, BodyTextFont);
            }
        }
    }
}
