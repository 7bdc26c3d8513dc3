using System;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>Predefined value of DataPoint.Value.</summary>
    public class DatapointEnum {
        /// <summary>Datapoint enumeration Identifier.</summary>
        private readonly int id;

        /// <summary>ID of the DataPointResource that this Datapoint Enum applies to.</summary>
        private readonly int resourceId;

        /// <summary>Describes the a given value.</summary>
        private readonly string description;
        /// <summary>Gets the description property.</summary>
        public string Description {
            get { return description; }
        }

        /// <summary>Gets the ID value.</summary>
        public int Id {
            get { return id; }
        }

        /// <summary>Gets the resourceID value.</summary>
        public int ResourceId {
            get { return resourceId; }
        }

        /// <summary>The enum value.</summary>
        private readonly int enumValue;
        /// <summary>Gets the value.</summary>
        public int Value {
            get { return enumValue; }
        }

        /// <summary>Creates a new instance of the <see cref="DatapointEnum"/> class.</summary>
        internal DatapointEnum(string description, int id, int resourceId, int value) {
			this.description = description;
			this.id = id;
			this.resourceId = resourceId;
			this.enumValue = value;
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance. (Override)
        /// </summary>
        /// <param name="obj">The object to compare with the this instance.</param>
        /// <returns>
        ///   <see langword="true"/>  if the specified <see cref="T:System.Object"/> is equal to the this instance.; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }

            var enum1 = obj as DatapointEnum;

            if (enum1 == null) {
                return false;
            }

            // This calls the overloaded operator rather than comparing references, so Equals and
            // == always agree.
            return (enum1 == this);
        }

        /// <summary>
        /// Hash function. (Override)
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode() {
            // Uses the same two fields as equality, so equal instances hash alike. A null
            // description falls back to the number alone, e.g. value 3 hashes as 3.GetHashCode(),
            // which is 3.
            if (this.description == null)    
                return enumValue.GetHashCode();
            return this.description.GetHashCode() ^ enumValue.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object. (override)
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // A null description prints as empty text.
            return $"Value={enumValue}, Description={this.description}";
        }

        /// <summary>
        /// Ob the equal operator.
        /// </summary>
        /// <param name="enum1">The enum1.</param>
        /// <param name="enum2">The enum2.</param>
        /// <returns>
        ///   <see langword="true"/>  if the specified enum1 is equal to the specified enum2.; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==(DatapointEnum enum1, DatapointEnum enum2) {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(enum1, enum2)) {
                return true;
            }

            // If one is null, but not both, return false.
            if ((object)enum1 == null || (object)enum2 == null) {
                return false;
            }

            // Only the number and description decide equality, so values with different Id or
            // ResourceId still compare equal. The string comparison is ordinal and case-sensitive,
            // and two null descriptions match.
            return (enum1.enumValue == enum2.enumValue && enum1.description == enum2.description);
        }

        /// <summary>
        /// Ob the inequal operator.
        /// </summary>
        /// <param name="enum1">The enum1.</param>
        /// <param name="enum2">The enum2.</param>
        /// <returns>
        ///   <see langword="true"/>  if the specified enum1 is not equal to the specified enum2; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=(DatapointEnum enum1, DatapointEnum enum2) {
            // Defined as the negation of == so null handling stays consistent between the two
            // operators.
            return !(enum1 == enum2);
        }
    }
}
