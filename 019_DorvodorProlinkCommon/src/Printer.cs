namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Printer object to be populated by the Windows printer helper.
    /// </summary>
    public class Printer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Printer"/> class.
        /// </summary>
        public Printer()
        {
            // -1 for Port and Driver and empty strings for text fields are the defaults seen
            // before the printer helper fills the object in.
            this.IsDefault = false;
            this.Port = -1;
            this.Name = string.Empty;
            this.Driver = -1;
            this.Location = string.Empty;
            // The credential fields stay empty strings, not null, so they can be read even when
            // RequiresAuthentication is false.
            this.RequiresAuthentication = false;
            this.Username = string.Empty;
            this.Password = string.Empty;
            this.Domain = string.Empty;
        }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value><c>true</c> if this instance is default; otherwise, <c>false</c>.</value>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the driver.
        /// </summary>
        /// <value>The driver.</value>
        public int Driver { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [requires authentication].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [requires authentication]; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresAuthentication { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }
        
        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        /// <value>The domain.</value>
        public string Domain { get; set; }
    }
}
