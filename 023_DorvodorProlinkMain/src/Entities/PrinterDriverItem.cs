namespace Dorvodor.Prolink.Main.Entities
{
    using Dorvodor.IQ.Reporting;

    /// <summary>
    /// Pairs a printer driver with a display name for list controls, which show ToString.
    /// </summary>
    public class PrinterDriverItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterDriverItem" /> class.
        /// </summary>
        /// <param name="driver">The driver.</param>
        /// <param name="description">The description.</param>
        public PrinterDriverItem(PrinterType driver, string description)
        {
            Driver = driver;
            Description = description;
        }

        /// <summary>
        /// Gets the driver.
        /// </summary>
        /// <value>The driver.</value>
        public PrinterType Driver
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // With no description the type name is shown, so the entry is never blank.
            if (string.IsNullOrEmpty(Description))
            {
                return base.ToString();
            }

            return Description;
        }
    }
}
