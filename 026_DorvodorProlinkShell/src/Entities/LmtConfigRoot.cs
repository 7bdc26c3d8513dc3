/*
 * Reads a configuration tree from an XML file whose root element is Configuration, into a subtype
 * of LmtConfigCategory. Create is the only way to get an instance.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Dorvodor.Prolink.Shell.Entities
{
    [XmlRoot("Configuration")]
    public class LmtConfigRoot : LmtConfigCategory
    {
        private LmtConfigRoot()
        { 
        }

        /// <summary>
        /// Returns the deserialized root, or null if anything fails: a missing or unreadable file,
        /// malformed XML, or a root element that is not Configuration.
        /// </summary>
        public static LmtConfigRoot Create(string fileName)
        {
            try
            {

                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(LmtConfigRoot));
                    return ser.Deserialize(reader) as LmtConfigRoot;
                }
            }
            //Ignore the exception
            catch (Exception)
            {
                return null;
            }
                
        }        

    }
}
