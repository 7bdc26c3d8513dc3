using System;
using System.Collections.Generic;
using System.Text;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// A value the module's vehicle application publishes, identified by its VDS id. Values arrive
    /// through the DatapointReceived callback or are read on request with UpdateAttributes; the
    /// unit-dependent members (Value, Units, ValueWithUnit) follow the module's UnitType.
    /// </summary>
    public class Datapoint
    {
        private const int ValueLength = 256;

        private readonly Module module;
        private readonly uint id;
        private Category category;

        private uint timestamp;
        private NotificationType valueType;
        private string rawValue = string.Empty;
        private string englishValue = string.Empty;
        private string metricValue = string.Empty;
        private string alternateValue = string.Empty;

        private string englishUnits = string.Empty;
        private string metricUnits = string.Empty;
        private string alternateUnits = string.Empty;

        private string minimumValue = string.Empty;
        private string maximumValue = string.Empty;
        private string englishValueMinimum = string.Empty;
        private string englishValueMaximum = string.Empty;
        private string metricValueMinimum = string.Empty;
        private string metricValueMaximum = string.Empty;

        private string longDescription = string.Empty;
        private string shortDescription = string.Empty;
        private string referenceUrl = string.Empty;
        private bool isReadOnly;
        private List<DatapointEnum> enumerations = new List<DatapointEnum>();

        internal Datapoint(Module module, uint id)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }

            this.module = module;
            this.id = id;
        }

        public Module Module
        {
            get { return module; }
        }

        public uint Id
        {
            get { return id; }
        }

        /// <summary>
        /// The category the datapoint was listed from, else the first category that holds it.
        /// </summary>
        public Category Category
        {
            get
            {
                if (category == null)
                {
                    int[] ids = GetContainerCategoryIds();
                    if (ids.Length > 0)
                    {
                        category = module.GetCategoryById(ids[0]);
                    }
                }
                return category;
            }
            internal set { category = value; }
        }

        public uint Timestamp
        {
            get { return timestamp; }
            internal set { timestamp = value; }
        }

        public NotificationType ValueType
        {
            get { return valueType; }
            internal set { valueType = value; }
        }

        public string RawValue
        {
            get { return rawValue; }
            internal set { rawValue = value; }
        }

        public string EnglishValue
        {
            get { return englishValue; }
            internal set { englishValue = value; }
        }

        public string MetricValue
        {
            get { return metricValue; }
            internal set { metricValue = value; }
        }

        public string AlternateValue
        {
            get { return alternateValue; }
            internal set { alternateValue = value; }
        }

        /// <summary>
        /// The value in the module's unit type.
        /// </summary>
        public string Value
        {
            get
            {
                switch (module.UnitType)
                {
                    case UnitType.English: return englishValue;
                    case UnitType.Metric: return metricValue;
                    case UnitType.Alternate: return alternateValue;
                    default: return rawValue;
                }
            }
        }

        /// <summary>
        /// The units in the module's unit type; raw values have none.
        /// </summary>
        public string Units
        {
            get
            {
                switch (module.UnitType)
                {
                    case UnitType.English: return englishUnits;
                    case UnitType.Metric: return metricUnits;
                    case UnitType.Alternate: return alternateUnits;
                    default: return string.Empty;
                }
            }
        }

        public string ValueWithUnit
        {
            get
            {
                string units = Units;
                return string.IsNullOrEmpty(units) ? Value : Value + " " + units;
            }
        }

        public string EnglishUnits
        {
            get { return englishUnits; }
        }

        public string MetricUnits
        {
            get { return metricUnits; }
        }

        /// <summary>
        /// True when the last value read or received carries no error.
        /// </summary>
        public bool IsValidValue
        {
            get { return (valueType & NotificationType.ErrorValue) == 0 && !string.IsNullOrEmpty(Value); }
        }

        /// <summary>
        /// The limits as the server gives them, in the module's unit type at the time they were
        /// read. The English and metric pairs are filled only while the module uses that unit type.
        /// </summary>
        public string MinimumValue
        {
            get { return minimumValue; }
        }

        public string MaximumValue
        {
            get { return maximumValue; }
        }

        public string EnglishValueMinimum
        {
            get { return englishValueMinimum; }
        }

        public string EnglishValueMaximum
        {
            get { return englishValueMaximum; }
        }

        public string MetricValueMinimum
        {
            get { return metricValueMinimum; }
        }

        public string MetricValueMaximum
        {
            get { return metricValueMaximum; }
        }

        public string LongDescription
        {
            get { return longDescription; }
        }

        public string ShortDescription
        {
            get { return shortDescription; }
        }

        public string ReferenceUrl
        {
            get { return referenceUrl; }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
        }

        /// <summary>
        /// The predefined values, filled by UpdateEnumerations.
        /// </summary>
        public DatapointEnum[] Enumerations
        {
            get { return enumerations.ToArray(); }
        }

        public bool Subscribed
        {
            get
            {
                lock (module.listSubscribedDatapoints)
                {
                    return module.listSubscribedDatapoints.Contains(this);
                }
            }
        }

        public void Subscribe()
        {
            module.SubscribeDatapoints(new Datapoint[] { this });
        }

        public void Unsubscribe()
        {
            module.UnsubscribeDatapoints(new Datapoint[] { this });
        }

        /// <summary>
        /// Reads the selected attributes from the server. Failed reads leave the previous text.
        /// </summary>
        public void UpdateAttributes(DatapointAttributes attributes)
        {
            if ((attributes & (DatapointAttributes.Descriptions | DatapointAttributes.Symbol)) != 0)
            {
                UpdateDescriptions();
            }

            if ((attributes & DatapointAttributes.Value) != 0)
            {
                ReadValue(module.UnitType);
            }
            if ((attributes & DatapointAttributes.EnglishValue) != 0)
            {
                ReadValue(UnitType.English);
            }
            if ((attributes & DatapointAttributes.MetricValue) != 0)
            {
                ReadValue(UnitType.Metric);
            }
            if ((attributes & DatapointAttributes.AlternateValue) != 0)
            {
                ReadValue(UnitType.Alternate);
            }
            if ((attributes & DatapointAttributes.RawValue) != 0)
            {
                ReadValue(UnitType.Raw);
            }

            bool units = (attributes & DatapointAttributes.Units) != 0;
            if (units && module.UnitType == UnitType.English || (attributes & DatapointAttributes.EnglishUnits) != 0)
            {
                ReadAttribute(XvdsAttribute.EnglishUnit, ref englishUnits);
            }
            if (units && module.UnitType == UnitType.Metric || (attributes & DatapointAttributes.MetricUnits) != 0)
            {
                ReadAttribute(XvdsAttribute.MetricUnit, ref metricUnits);
            }
            if (units && module.UnitType == UnitType.Alternate || (attributes & DatapointAttributes.AlternateUnits) != 0)
            {
                ReadAttribute(XvdsAttribute.AltUnit, ref alternateUnits);
            }

            if ((attributes & DatapointAttributes.Limits) != 0)
            {
                ReadAttribute(XvdsAttribute.LowValue, ref minimumValue);
                ReadAttribute(XvdsAttribute.HighValue, ref maximumValue);
                if (module.UnitType == UnitType.English)
                {
                    englishValueMinimum = minimumValue;
                    englishValueMaximum = maximumValue;
                }
                else if (module.UnitType == UnitType.Metric)
                {
                    metricValueMinimum = minimumValue;
                    metricValueMaximum = maximumValue;
                }
            }

            if ((attributes & DatapointAttributes.ReferenceUrl) != 0)
            {
                ReadAttribute(XvdsAttribute.ReferenceUrl, ref referenceUrl);
            }

            if ((attributes & DatapointAttributes.ReadOnly) != 0)
            {
                string readOnly = null;
                if (ReadAttribute(XvdsAttribute.ReadOnly, ref readOnly))
                {
                    isReadOnly = readOnly == "1" || string.Equals(readOnly, "true", StringComparison.OrdinalIgnoreCase);
                }
            }

            if ((attributes & DatapointAttributes.Enumerations) != 0)
            {
                UpdateEnumerations();
            }
        }

        /// <summary>
        /// Reads the long and short descriptions from the module's bin file.
        /// </summary>
        public void UpdateDescriptions()
        {
            string symbolicName;
            StringBuilder description = new StringBuilder(XvdsApi.LongTextLength);
            if (XvdsApi.WI_GetDatapointBinInfo(module.Handle, id, DescriptionType.Long, description,
                (short)description.Capacity, out symbolicName, (short)XvdsApi.LongTextLength) == 0)
            {
                longDescription = description.ToString();
            }

            description = new StringBuilder(XvdsApi.LongTextLength);
            if (XvdsApi.WI_GetDatapointBinInfo(module.Handle, id, DescriptionType.Short, description,
                (short)description.Capacity, out symbolicName, (short)XvdsApi.LongTextLength) == 0)
            {
                shortDescription = description.ToString();
            }
        }

        /// <summary>
        /// Reads the predefined values of every enumeration group of the datapoint.
        /// </summary>
        public void UpdateEnumerations()
        {
            List<DatapointEnum> list = new List<DatapointEnum>();
            short groupCount;
            if (XvdsApi.WI_GetDPEnumGroupCount(module.Handle, id, out groupCount) == 0)
            {
                for (short group = 0; group < groupCount; group++)
                {
                    short itemCount;
                    if (XvdsApi.WI_GetDPEnumGroupItemCount(module.Handle, id, group, out itemCount) != 0)
                    {
                        continue;
                    }

                    for (short item = 0; item < itemCount; item++)
                    {
                        int itemId, resourceId, value;
                        string format;
                        if (XvdsApi.WI_GetDPEnumGroupItemInfo(module.Handle, id, group, item, out itemId, out resourceId, out value, out format) != 0)
                        {
                            continue;
                        }

                        StringBuilder description = new StringBuilder(XvdsApi.LongTextLength);
                        XvdsApi.WI_LoadResourceString(module.Handle, resourceId, DescriptionType.Long, description, (short)description.Capacity);
                        list.Add(new DatapointEnum(description.ToString(), itemId, resourceId, value));
                    }
                }
            }
            enumerations = list;
        }

        /// <summary>
        /// Gets the categories of the given type that hold this datapoint.
        /// </summary>
        public IList<Category> GetContainerCategories(CategoryType categoryType)
        {
            List<Category> categories = new List<Category>();
            foreach (int categoryId in GetContainerCategoryIds())
            {
                Category container = module.GetCategoryById(categoryId);
                if (container.Type == categoryType)
                {
                    categories.Add(container);
                }
            }
            return categories;
        }

        public override bool Equals(object obj)
        {
            Datapoint datapoint = obj as Datapoint;
            return datapoint != null && datapoint.id == id && datapoint.module == module;
        }

        public override int GetHashCode()
        {
            return (int)id ^ module.GetHashCode();
        }

        private int[] GetContainerCategoryIds()
        {
            int[] ids = new int[XvdsApi.LongTextLength];
            short count = (short)ids.Length;
            if (XvdsApi.WI_GetDPContainerCategoriesID(module.Handle, id, ids, ref count) != 0)
            {
                return new int[0];
            }
            Array.Resize(ref ids, count);
            return ids;
        }

        private void ReadValue(UnitType unitType)
        {
            NotificationType type;
            int length;
            StringBuilder value = new StringBuilder(ValueLength);
            if (XvdsApi.WI_GetDatapointValue(module.Handle, id, unitType, out type, value, value.Capacity, out length) != 0)
            {
                valueType = NotificationType.ErrorValue;
                return;
            }

            valueType = type;
            switch (unitType)
            {
                case UnitType.English: englishValue = value.ToString(); break;
                case UnitType.Metric: metricValue = value.ToString(); break;
                case UnitType.Alternate: alternateValue = value.ToString(); break;
                default: rawValue = value.ToString(); break;
            }
        }

        private bool ReadAttribute(XvdsAttribute attribute, ref string text)
        {
            int length;
            StringBuilder value = new StringBuilder(XvdsApi.MaxStringParamLength);
            if (XvdsApi.WI_GetDatapointAttribute(module.Handle, id, XvdsTime.CurrentTime, attribute,
                ReturnType.Formatted, value, value.Capacity, out length) != 0)
            {
                return false;
            }

            text = value.ToString();
            return true;
        }
    }
}
