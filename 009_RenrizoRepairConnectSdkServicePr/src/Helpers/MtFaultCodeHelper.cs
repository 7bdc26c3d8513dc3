/*
 * Turns XML text for fault code types and fault code details into lists sorted by Name. Each
 * method parses the string, deserializes it into a wrapper type and returns the wrapper's list
 * ordered by name; null or empty input gives an empty list instead of null.
 */
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers
{
    public class MtFaultCodeHelper
    {
        public static List<FaultCodeType> DeserializeFaultCodeTypes(string xmlData)
        {
            List<FaultCodeType> faultCodeTypes = new List<FaultCodeType>();

            if (!string.IsNullOrEmpty(xmlData))
            {
                // XDocument.Parse throws XmlException on malformed text, so bad XML fails here
                // before the serializer sees it.
                XDocument doc = XDocument.Parse(xmlData);

                var serializer = new XmlSerializer(typeof(MtFaultCodeTypes));
                var mtFaultCodeTypes = (MtFaultCodeTypes)serializer.Deserialize(new StringReader(doc.ToString()));

                faultCodeTypes = mtFaultCodeTypes.FaultCodeTypes.OrderBy(x => x.Name).ToList();
            }

            return faultCodeTypes;
        }

        public static List<FaultCodeDetail> DeserializeFaultCodeDetails(string xmlData)
        {
            List<FaultCodeDetail> faultCodeDetails = new List<FaultCodeDetail>();

            if (!string.IsNullOrEmpty(xmlData))
            {
                XDocument doc = XDocument.Parse(xmlData);

                var serializer = new XmlSerializer(typeof(MtFaultCodeDetails));
                var mtFaultCodeDetails = (MtFaultCodeDetails)serializer.Deserialize(new StringReader(doc.ToString()));

                // OrderBy is stable, so details that share a Name keep the order they had in the
                // XML.
                faultCodeDetails = mtFaultCodeDetails.FaultCodeDetails.OrderBy(x => x.Name).ToList();
            }

            return faultCodeDetails;
        }
    }
}
