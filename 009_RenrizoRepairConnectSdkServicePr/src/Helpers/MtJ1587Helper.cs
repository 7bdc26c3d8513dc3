/*
 * Converts XML text into sorted lists of MID, PID, SID and FMI codes. The four methods share one
 * pattern and no state. A null or empty string returns a new empty list. Otherwise the text is
 * parsed into an XDocument, written back to a string and deserialized by XmlSerializer into the
 * matching wrapper type, and the wrapper's collection is ordered by Name.
 */
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers
{
    public class MtJ1587Helper
    {
        public static List<MidCode> DeserializeMidCodes(string xmlData)
        {
            List<MidCode> midCodes = new List<MidCode>();

            if (!string.IsNullOrEmpty(xmlData))
            {
                // Malformed XML throws XmlException here and nothing catches it, so callers get
                // the exception rather than an empty list.
                XDocument doc = XDocument.Parse(xmlData);

                var serializer = new XmlSerializer(typeof(MtMidCodes));
                var mtMidCodes = (MtMidCodes)serializer.Deserialize(new StringReader(doc.ToString()));

                // With the default string comparer a null Name sorts before any text, so names
                // null, "B", "A" come out as null, "A", "B".
                midCodes = mtMidCodes.MidCodes.OrderBy(x => x.Name).ToList();
            }

            return midCodes;
        }

        public static List<PidCode> DeserializePidCodes(string xmlData)
        {
            List<PidCode> pidCodes = new List<PidCode>();

            if (!string.IsNullOrEmpty(xmlData))
            {
                XDocument doc = XDocument.Parse(xmlData);

                var serializer = new XmlSerializer(typeof(MtPidCodes));
                var mtPidCodes = (MtPidCodes)serializer.Deserialize(new StringReader(doc.ToString()));

                pidCodes = mtPidCodes.PidCodes.OrderBy(x => x.Name).ToList();
            }

            return pidCodes;
        }

        public static List<SidCode> DeserializeSidCodes(string xmlData)
        {
            List<SidCode> sidCodes = new List<SidCode>();

            if (!string.IsNullOrEmpty(xmlData))
            {
                XDocument doc = XDocument.Parse(xmlData);

                var serializer = new XmlSerializer(typeof(MtSidCodes));
                var mtSidCodes = (MtSidCodes)serializer.Deserialize(new StringReader(doc.ToString()));

                sidCodes = mtSidCodes.SidCodes.OrderBy(x => x.Name).ToList();
            }

            return sidCodes;
        }

        public static List<FmiCode> DeserializeFmiCodes(string xmlData)
        {
            List<FmiCode> fmiCodes = new List<FmiCode>();

            if (!string.IsNullOrEmpty(xmlData))
            {
                XDocument doc = XDocument.Parse(xmlData);

                var serializer = new XmlSerializer(typeof(MtFmiCodes));
                var mtFmiCodes = (MtFmiCodes)serializer.Deserialize(new StringReader(doc.ToString()));

                // If the deserialized wrapper holds a null collection, OrderBy throws
                // ArgumentNullException.
                fmiCodes = mtFmiCodes.FmiCodes.OrderBy(x => x.Name).ToList();
            }

            return fmiCodes;
        }
    }
}
