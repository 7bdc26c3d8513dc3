namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Repair Connect store for protected credentials.
    /// </summary>
    public class RepairConnectStore
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepairConnectStore"/> class.
        /// </summary>
        public RepairConnectStore()
        {
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string Username { get; set; }
    }
}
