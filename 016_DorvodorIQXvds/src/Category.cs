using System;
using System.Collections.Generic;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// A group of datapoints in the module's bin file. A category is addressed by its vehicle and
    /// category index when it was listed (its id is then -1), or by its id when it was looked up by
    /// id (its index is then -1).
    /// </summary>
    public class Category
    {
        private const short MaxDatapoints = 1024;

        private readonly Module module;
        private readonly string description;
        private readonly string symbolicName;
        private readonly short vehicleIndex;
        private readonly short categoryIndex;
        private readonly int categoryId;
        private readonly CategoryType type;

        internal Category(Module module, string description, string symbolicName, short vehicleIndex,
            short categoryIndex, int categoryId, CategoryType type)
        {
            this.module = module;
            this.description = description;
            this.symbolicName = symbolicName;
            this.vehicleIndex = vehicleIndex;
            this.categoryIndex = categoryIndex;
            this.categoryId = categoryId;
            this.type = type;
        }

        public Module Module
        {
            get { return module; }
        }

        public string ApplicationName
        {
            get { return module.ApplicationName; }
        }

        public int CategoryId
        {
            get { return categoryId; }
        }

        public string Description
        {
            get { return description; }
        }

        public string SymbolicName
        {
            get { return symbolicName; }
        }

        public CategoryType Type
        {
            get { return type; }
        }

        public IList<Datapoint> GetDatapoints()
        {
            return GetDatapoints(DatapointAttributes.None, false, false);
        }

        /// <summary>
        /// Lists the category's datapoints with their values and units. The attributes are a filter:
        /// Hidden leaves out the datapoints the server hides.
        /// </summary>
        public IList<Datapoint> GetDatapoints(DatapointAttributes attributes)
        {
            return GetDatapoints(DatapointAttributes.ValueWithUnits, true, (attributes & DatapointAttributes.Hidden) != 0);
        }

        /// <summary>
        /// Lists the category's datapoints and reads the given attributes of each.
        /// </summary>
        /// <param name="attributes">The attributes to read for each datapoint.</param>
        /// <param name="updateDescriptions">Whether to read each datapoint's descriptions.</param>
        /// <param name="visibleOnly">Whether to leave out the datapoints the server hides.</param>
        public IList<Datapoint> GetDatapoints(DatapointAttributes attributes, bool updateDescriptions, bool visibleOnly)
        {
            List<Datapoint> datapoints = new List<Datapoint>();
            uint[] ids = new uint[MaxDatapoints];
            short count = MaxDatapoints;
            short result;
            if (categoryIndex >= 0)
            {
                result = XvdsApi.WI_GetCategoryDPIDsByIndex(module.Handle, vehicleIndex, categoryIndex, ids, ref count);
            }
            else
            {
                short index;
                result = XvdsApi.WI_GetCategoryDPs(module.Handle, vehicleIndex, categoryId, ids, ref count, out index);
            }

            if (result != 0)
            {
                return datapoints;
            }

            for (int i = 0; i < count; i++)
            {
                bool visible;
                if (visibleOnly && (XvdsApi.WI_GetDatapointVisibility(module.Handle, ids[i], out visible) != 0 || !visible))
                {
                    continue;
                }

                Datapoint datapoint = module.CreateDatapoint(ids[i]);
                datapoint.Category = this;
                if (updateDescriptions)
                {
                    datapoint.UpdateDescriptions();
                }
                datapoint.UpdateAttributes(attributes);
                datapoints.Add(datapoint);
            }

            return datapoints;
        }

        /// <summary>
        /// Makes this the module's selected category and tells the server.
        /// </summary>
        public void Select()
        {
            XvdsApi.WI_CategorySelectionNotify(module.Handle, symbolicName);
            module.SelectedCategory = this;
        }

        /// <summary>
        /// Categories are equal when they belong to the same module and have the same symbolic
        /// name, however they were looked up: each lookup makes a new instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as Category;
        }

        public override int GetHashCode()
        {
            return module.GetHashCode() ^ (symbolicName == null ? 0 : symbolicName.GetHashCode());
        }

        public static bool operator ==(Category category1, Category category2)
        {
            if (object.ReferenceEquals(category1, category2))
            {
                return true;
            }

            if ((object)category1 == null || (object)category2 == null)
            {
                return false;
            }

            return category1.module == category2.module && category1.symbolicName == category2.symbolicName;
        }

        public static bool operator !=(Category category1, Category category2)
        {
            return !(category1 == category2);
        }
    }
}
