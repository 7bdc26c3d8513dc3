using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// Clase Attr
    /// </summary>
    public class Attr : Node
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iHandle"></param>
        public Attr(IntPtr iHandle)
            : base(iHandle)
        {
        }

        /// <summary>
        /// Returns the name of this attribute
        /// </summary>
        public virtual string Name
        {
            get
            {
                // Each access is a fresh native call; nothing is cached, so the value reflects the
                // current DOM.
                return (eSVGInterface.svg_getName2(iHandle));
            }
        }

        /// <summary>
        /// Returns the value of this attribute
        /// </summary>
        public virtual string Value
        {
            get
            {
                return (eSVGInterface.svg_getValue2(iHandle));
            }
            set
            {
                // The value is converted to ANSI before being passed to native code, the same as
                // the other string setters here.
                eSVGInterface.svg_setValue(iHandle,
                              eSVGInterface.ConvertAutoToAnsi(value));
            }
        }

        /// <summary>
        /// Gets the value of the named property.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual string getPropertyValue(string name)
        {
            return (eSVGInterface.svg_getPropertyValue2(iHandle, eSVGInterface.ConvertAutoToAnsi(name)));
        }

        /// <summary>
        /// Sets the named property to the given value and with the given priority.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        public virtual void setProperty(string name, string val)
        {
            eSVGInterface.svg_setProperty(iHandle, eSVGInterface.ConvertAutoToAnsi(name), eSVGInterface.ConvertAutoToAnsi(val));
        }

        /// <summary>
        /// The Element node this attribute is attached to or null if
        /// this attribute is not in use
        /// </summary>
        public virtual Node getOwnerElement()
        {
            // The owner is wrapped through Node.CreateNode, so the concrete subclass returned
            // depends on the native node.
            return (Node.CreateNode(eSVGInterface.svg_getOwnerElement(iHandle)));
        }
    }
}
