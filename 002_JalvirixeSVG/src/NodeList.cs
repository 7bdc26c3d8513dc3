using System;
using System.Runtime.InteropServices;

namespace Jalvirix.eSVG
{
    /// <summary>
    ///  The NodeList interface provides the abstraction of an ordered
    /// collection of nodes. 
    /// </summary>
    public class NodeList
    {
        private IntPtr[] list;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="list"></param>
        public NodeList(IntPtr list)
        {
            // Native layout: a 32-bit count, followed by that many 32-bit pointers. For example,
            // for entry 2 the offset is 4 + 4 × 2 = 12.
            int count = Marshal.ReadInt32(list);
            this.list = new IntPtr[count];
            for (int i = 0; i != count; i++)
            {
                // Each entry is read as a 32-bit value, which assumes 4-byte pointers. The handles
                // are copied once, so later DOM changes are not reflected in the list.
                int pointer = Marshal.ReadInt32(list, 4 + 4 * i);
                this.list[i] = new IntPtr(pointer);
            }
        }

        /// <summary>
        /// Gets the number of the list
        /// </summary>
        public virtual int Length
        {
            get
            {
                return (list.Length);
            }
        }

        /// <summary>
        /// Returns the indexth item in the collection.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual Node item(int index)
        {
            // An out-of-range index throws IndexOutOfRangeException from the array.
            return (Node.CreateNode(list[index]));
        }

        /// <summary>
        /// Returns the indexth item in the collection.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual Node this[int index]
        {
            get
            {
                return (Node.CreateNode(list[index]));
            }
        }
    }
}
