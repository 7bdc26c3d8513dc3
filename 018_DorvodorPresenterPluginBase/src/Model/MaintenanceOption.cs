using System;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// A reset option of an aftertreatment maintenance test; options sort by value.
    /// </summary>
    public class MaintenanceOption : IComparable<MaintenanceOption>
    {
        public int Value { get; set; }

        public string Description { get; set; }

        public int CompareTo(MaintenanceOption other)
        {
            return other == null ? 1 : Value.CompareTo(other.Value);
        }
    }
}
