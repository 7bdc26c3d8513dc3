using System.Linq;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Define the <see cref="FaultCodeGroup"/> structure.
    /// </summary>
    public struct FaultCodeGroup
    {
        private int cookie;
        private uint id;

        /// <summary>
        /// Parameters come as id then cookie, the reverse of the field order;
        /// default(FaultCodeGroup) has both zero.
        /// </summary>
        public FaultCodeGroup(uint id, int cookie)
        {
            this.id = id;
            this.cookie = cookie;
        }

        /// <summary>
        /// Gets the cookie.
        /// </summary>
        public int Cookie
        {
            get { return cookie; }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public uint Id
        {
            get { return id; }
        }

        /// <summary>
        /// Return a string from overridden <see cref="ToString"/> method.
        /// </summary>
        /// <returns>A string description fully qualified.</returns>
        public override string ToString()
        {
            // For example, id 5 and cookie -1 give "FaultCodeGroup: {ID = 5, Cookie = -1}".
            return "FaultCodeGroup: {ID = " + id + ", Cookie = " + cookie + "}";
        }
    }
}
