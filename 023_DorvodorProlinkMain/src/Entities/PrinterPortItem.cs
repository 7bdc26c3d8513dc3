namespace Dorvodor.Prolink.Main.Entities
{
    using Dorvodor.IQ.Reporting;

    /// <summary>
    /// Pairs a printer port with a display name for list controls, which show ToString.
    /// </summary>
    public class PrinterPortItem
    {
        public PrinterPortItem(Port port, string description)
        {
            Port = port;
            Description = description;
        }

        public Port Port
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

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
