using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// The character data interface
    /// </summary>
    public class CharacterData : Node
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iHandle"></param>
        public CharacterData(IntPtr iHandle)
            : base(iHandle)
        {
        }

        /// <summary>
        /// The number of characters that are available through Data
        /// and the substringData method below 
        /// </summary>
        public virtual int Length
        {
            get
            {
                return (eSVGInterface.svg_getLength(iHandle));
            }
        }

        /// <summary>
        /// Gets or sets the character data
        /// </summary>
        public virtual string Data
        {
            get
            {
                return (eSVGInterface.svg_getData2(iHandle));
            }
            set
            {
                // Setting Data replaces the whole content: it deletes Length characters starting
                // at 0, then appends. This takes two native calls, so between them the node is
                // briefly empty.
                deleteData(0, Length);
                appendData(value);
            }
        }

        /// <summary>
        /// Append the string to the end of the character data
        /// </summary>
        /// <param name="arg"></param>
        public virtual void appendData(string arg)
        {
            // The argument is converted to ANSI before the native call, as in insertData and
            // replaceData.
            eSVGInterface.svg_appendData(iHandle, eSVGInterface.ConvertAutoToAnsi(arg));
        }

        /// <summary>
        /// Insert a string at the specified offset 
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="arg"></param>
        public virtual void insertData(int offset, string arg)
        {
            eSVGInterface.svg_insertData(iHandle, offset, eSVGInterface.ConvertAutoToAnsi(arg));
        }

        /// <summary>
        /// Remove <paramref name="count"/> characters starting at the
        /// specified offset
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public virtual void deleteData(int offset, int count)
        {
            // Offset and count are passed through unchecked; the native side handles ranges.
            eSVGInterface.svg_deleteData(iHandle, offset, count);
        }


        /// <summary>
        /// Replace the characters starting at the specified offset with 
        /// the specified string.
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <param name="arg"></param>
        public virtual void replaceData(int offset, int count, string arg)
        {
            eSVGInterface.svg_replaceData(iHandle, offset, count, eSVGInterface.ConvertAutoToAnsi(arg));
        }
    }
}
