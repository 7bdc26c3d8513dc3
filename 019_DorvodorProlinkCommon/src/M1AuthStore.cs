using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Used as the store for the M1 Auth settings.
    /// </summary>
    public class M1AuthStore
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="M1AuthStore"/> class.
        /// </summary>
        public M1AuthStore()
        {
        }

        /// <summary>
        /// Gets or sets the activation id.
        /// </summary>
        /// <value>The activation id.</value>
        public string ActivationId { get; set; }

        /// <summary>
        /// Gets or sets the activation secret.
        /// </summary>
        /// <value>The activation secret.</value>
        public string ActivationSecret { get; set; }
    }
}
