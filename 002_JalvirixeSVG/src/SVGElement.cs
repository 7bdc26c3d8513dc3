using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// Every element in an SVG document that can be directly rendered 
    /// implements the SVGElement interface.
    /// </summary>
    public class SVGElement : Element
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iHandle"></param>
        public SVGElement(IntPtr iHandle)
            : base(iHandle)
        {

        }

        /// <summary>
        /// <para>Allows to get and set the screen transformation
        /// matrix of the given node.</para>
        /// 
        /// <para>Get the transformation matrix from the user coordinate 
        /// system on the current element to the "screen" coordinate 
        /// system. </para>
        /// <para>The matrix is a [2x3] array, defining
        /// a =[ a c e; b d f; 0 0 1].</para>
        /// </summary>
        public virtual SVGMatrix ScreenCTM
        {
            get
            {
                float[] table=new float[6];
                // The native code fills six values in the layout that SVGMatrix expects.
                eSVGInterface.svg_getScreenCTM(iHandle,table);
                return (new SVGMatrix(table));
            }
            set
            {
                eSVGInterface.svg_setScreenCTM(iHandle, value.val);
            }
        }

        /// <summary>
        /// Get the transformation matrix from the user coordinate System on
        /// the current element to the user coordinate System on the
        /// specified element.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public virtual SVGMatrix getTransformToElement(SVGElement other)
        {
            float[] table = new float[6];
            // other must not be null, since its handle is read directly.
            eSVGInterface.svg_getTransformToElement(iHandle, other.iHandle, table);
            return (new SVGMatrix(table));
        }
    }
}
