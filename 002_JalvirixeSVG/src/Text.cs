using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// Class to support character data
    /// </summary>
    public class Text : CharacterData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iHandle"></param>
        public Text(IntPtr iHandle)
            : base(iHandle)
        {
        }
    }
}
