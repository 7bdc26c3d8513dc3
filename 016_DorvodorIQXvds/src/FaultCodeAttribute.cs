using System.Linq;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Define the <see cref="FaultCodeAttribute"/> structure.
    /// </summary>
    public struct FaultCodeAttribute
    {
        private string description;
        private string name;
        private string value;

        /// <summary>
        /// No argument is checked; any of the three may be null, and default(FaultCodeAttribute)
        /// leaves all three fields null.
        /// </summary>
        public FaultCodeAttribute(string description, string name, string value)
        {
            this.description = description;
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return name; }
        }       

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Return a string from overridden <see cref="ToString"/> method.
        /// </summary>
        /// <returns>A string description fully qualified.</returns>
        public override string ToString()
        {
            // string.Format renders a null argument as empty text, so a default instance prints
            // "Description: , Name: , Value: " without throwing.
            return string.Format("Description: {0}, Name: {1}, Value: {2}", description, name, value);
        }
    }
}
