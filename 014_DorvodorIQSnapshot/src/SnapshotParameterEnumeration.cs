namespace Dorvodor.IQ.Snapshot
{
    using System;

    /// <summary>
    /// Defines a parameter enumeration.
    /// </summary>
    public class SnapshotParameterEnumeration
    {
        /// <summary>
        /// Both fields are mutable and start as 0 and null when the parameterless constructor is
        /// used.
        /// </summary>
        private int value;
        private string description;

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotParameterEnumeration"/> class.
        /// </summary>
        public SnapshotParameterEnumeration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotParameterEnumeration"/> class.
        /// </summary>
        /// <param name="value">The enum value.</param>
        /// <param name="description">The enum description.</param>
        public SnapshotParameterEnumeration(int value, string description)
        {
            this.value = value;
            this.description = description;
        }

        /// <summary>
        /// Gets or sets the enum value.
        /// </summary>
        public int Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the enum description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Determines whether this instance is equal to another object instance.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>True if this object's data equals to another object's data; else, false.</returns>
        public override bool Equals(object obj)
        {
            // Check for null values.
            if (obj == null)
            {
                return false;
            }

            // Check for type equality.
            SnapshotParameterEnumeration data = obj as SnapshotParameterEnumeration;
            if (data == null)
            {
                return false;
            }

            // Both operands are typed as this class, so this calls the overloaded operator and
            // compares value and description rather than references.
            return data == this;
        }

        /// <summary>
        /// Gets the hash code of the value of this instance.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            base.GetHashCode();

            if (this.description == null)
            {
                // A null description hashes by value alone, so two instances with equal value and
                // null description still hash alike.
                return this.value.GetHashCode();
            }

            // The hash follows the public setters, so changing Value or Description after adding
            // an instance to a hash-based collection leaves it under the old hash.
            return this.description.GetHashCode() ^ this.value.GetHashCode();
        }

        /// <summary>
        /// Rerturns a value whether the supplied enum objects are equal.
        /// </summary>
        /// <param name="enum1">Enum instance for comparison.</param>
        /// <param name="enum2">Enum instance for comparison.</param>
        /// <returns>True if both instances contains the same data; else, false.</returns>
        public static bool operator ==(SnapshotParameterEnumeration enum1, SnapshotParameterEnumeration enum2)
        {
            // Check for referential equality.
            if (object.ReferenceEquals(enum1, enum2))
            {
                return true;
            }

            // Check if one of the objects is a null refernece.
            if (((object)enum1 == null) || ((object)enum2 == null))
            {
                // Reached only when exactly one side is null, because two nulls matched by
                // reference above. The object casts keep the test from re-entering this operator.
                return false;
            }

            // Check if the data contained are the same.
            return enum1.value == enum2.value && enum1.description == enum2.description;
        }

        /// <summary>
        /// Returns a value whether the supplied enum objects are not equal.
        /// </summary>
        /// <param name="enum1">Enum instance for comparison.</param>
        /// <param name="enum2">Enum instance for comparison.</param>
        /// <returns>True if the data of the instances are different; else, false.</returns>
        public static bool operator !=(SnapshotParameterEnumeration enum1, SnapshotParameterEnumeration enum2)
        {
            // Defined through == so the two operators can never disagree.
            return !(enum1 == enum2);
        }
    }
}
