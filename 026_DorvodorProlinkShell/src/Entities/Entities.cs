/*
 * Defines XML-serializable configuration items: a base item carrying a Description attribute, and
 * a category holding child items written as Item elements.
 */
namespace Dorvodor.Prolink.Shell.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// These attributes let XmlSerializer handle the listed derived types wherever LmtConfigItem is
    /// declared, such as in ItemsImpl.
    /// </summary>
    [XmlIncludeAttribute(typeof(LmtConfigModule))]
    [XmlIncludeAttribute(typeof(LmtConfigCategory))]
    [XmlIncludeAttribute(typeof(LmtConfigVehicle))]
    public class LmtConfigItem
    {
        [XmlAttribute]
        public string Description { get; set; }
    }
    
    [XmlType("Category")]
    public class LmtConfigCategory : LmtConfigItem, ILmtConfigCategory
    {
        public LmtConfigCategory()
        {
            // Starts with an empty list so Items never reads null on a newly constructed category.
            ItemsImpl = new List<LmtConfigItem>();
        }
        
        [XmlAttribute]
        public string ChildNodeName { get; set; }
        
        [XmlElement("Item")]
        public List<LmtConfigItem> ItemsImpl { get; set; }
        
        /// <summary>
        /// Items builds a new list on each read, so adding to or removing from it leaves ItemsImpl
        /// unchanged.
        /// </summary>
        [XmlIgnore]
        public IList<ILmtConfigItem> Items { get { return ItemsImpl.Select(item => (ILmtConfigItem)item).ToList(); } }
    }
}
