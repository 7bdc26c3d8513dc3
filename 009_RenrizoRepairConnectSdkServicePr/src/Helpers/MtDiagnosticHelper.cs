using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers
{
    /// <summary>
    /// Turns component XML replies into lists sorted by Name.
    /// </summary>
    public class MtDiagnosticHelper
    {
        /// <summary>
        /// Null or empty input gives an empty list; malformed XML throws from XDocument.Parse.
        /// </summary>
        public static List<Component> DeserializeComponents(string xmlData)
        {
            List<Component> components = new List<Component>();

            if (!string.IsNullOrEmpty(xmlData))
            {
                XDocument doc = XDocument.Parse(xmlData);

                var serializer = new XmlSerializer(typeof(MtComponents));
                var mtComponents = (MtComponents)serializer.Deserialize(new StringReader(doc.ToString()));

                components = mtComponents.Components.OrderBy(x => x.Name).ToList();
            }

            return components;
        }
    }
}
