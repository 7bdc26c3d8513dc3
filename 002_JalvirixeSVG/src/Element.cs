using System;
using System.Drawing;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// This interface represents an element in an XML document.
    /// Elements may have attributes associated with them and 
    /// includes the common node APIs
    /// </summary>
    public class Element : Node
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iHandle"></param>
        public Element(IntPtr iHandle)
            : base(iHandle)
        {

        }

        /// <summary>
        /// Gets the name of the element
        /// </summary>
        public virtual string TagName
        {
            get
            {
                return (eSVGInterface.svg_getTagName2(iHandle));
            }
        }

        /// <summary>
        /// Gets the id of the element
        /// </summary>
        public virtual string Id
        {
            get
            {
                return (eSVGInterface.svg_getId2(iHandle));
            }
        }

        /// <summary>
        /// Returns the ‘visual bounding box’ of the element.
        /// </summary>
        public virtual RectangleF BoundingBox
        {
            get
            {
                float minX, minY, maxX, maxY;
                eSVGInterface.svg_getElementBoundingBox(iHandle, out minX, out minY, out maxX, out maxY);
                // The native call returns corners, which are turned into origin plus size. For
                // example, min (2, 3) and max (12, 8) give a rectangle at (2, 3) that is 10 by 5.
                return(new RectangleF(minX, minY, maxX - minX, maxY - minY));
            }
        }

        /// <summary>
        /// Returns the ‘total area bounding box’ of the element.
        /// </summary>
        public virtual RectangleF TotalArea
        {
            get
            {
                int minX, minY, maxX, maxY;
                // Integer corners, unlike BoundingBox; the Rectangle built here is converted
                // implicitly to RectangleF.
                eSVGInterface.svg_getObjectBoundingBox(iHandle, out minX, out minY, out maxX, out maxY);
                return (new Rectangle(minX, minY, maxX - minX, maxY - minY));
            }
        }

        /// <summary>
        /// Adds a new attribute and its value. 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        public virtual void setAttribute(string name, string val)
        {
            eSVGInterface.svg_setAttribute(iHandle, eSVGInterface.ConvertAutoToAnsi(name), eSVGInterface.ConvertAutoToAnsi(val));
        }

        /// <summary>
        /// <para>Retrieves an attribute value by name. </para> 
        /// <para>As same as
        /// the DOM function getAttribute(). </para> 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual string getAttribute(string name)
        {
            return (eSVGInterface.svg_getAttribute2(iHandle, eSVGInterface.ConvertAutoToAnsi(name)));
        }


        /// <summary>
        /// Returns an attribute of an element. 
        /// </summary>
        public virtual Node Style {
            get
            {
                return Node.CreateNode(eSVGInterface.svg_getStyle(iHandle));
            }
           
        }


        /// <summary>
        /// Removes an attribute by name.
        /// </summary>
        public virtual void removeAtribute(string name)
        {
            eSVGInterface.svg_removeAttribute(iHandle, eSVGInterface.ConvertAutoToAnsi(name));
        }


        /// <summary>
        /// Computes the rendered length of the text child node content.
        /// </summary>
        public virtual float ComputedTextLength
        {
            get
            {
                return (eSVGInterface.svg_getComputedTextLength(iHandle));
            }
        }


        /// <summary>
        /// Returns the full list of node descendents of this node
        /// with the specified name 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual NodeList getElementsByTagName(string name)
        {
            IntPtr res = eSVGInterface.svg_getElementsByTagName(iHandle, eSVGInterface.ConvertAutoToAnsi(name));
            // A zero native result becomes null, not an empty list.
            if (res == IntPtr.Zero)
                return (null);
            return (new NodeList(res));
        }

        /// <summary>
        /// Get a list of child nodes.
        /// </summary>
        public virtual NodeList ChildNodes
        {
            get
            {
                IntPtr res = eSVGInterface.svg_getChildNodes(iHandle);
                if (res == IntPtr.Zero)
                    return (null);
                return (new NodeList(res));
            }
        }


        /// <summary>
        /// Start the animation for a given element.
        /// </summary>
        public virtual void beginElement()
        {
            eSVGInterface.svg_beginElement(iHandle);
        }

        /// <summary>
        /// <para>Allows to get and set the current transformation
        /// matrix of the given node.</para>
        /// <para>Get or set the current transformation matrix of the given node. </para> 
        /// <para>The matrix is a [2x3] matrix in the
        /// form of a { a, b, c, d, e, f } array, defining a =[ a c e; b d f; 0 0 1].</para>
        /// </summary>
        public virtual SVGMatrix CTM
        {
            get
            {
                // The native code fills six values in the {a, c, e, b, d, f} layout that SVGMatrix
                // expects.
                float[] table=new float[6];
                eSVGInterface.svg_getCTM(iHandle,table);
                return (new SVGMatrix(table));
            }
            set
            {
                // The matrix's internal array is passed directly; value must not be null.
                eSVGInterface.svg_setCTM(iHandle, value.val);
            }
        }
    }
}
