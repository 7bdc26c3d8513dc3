using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// An SVG point. SVGPoint objects have ‘x’ and ‘y’ properties.
    /// </summary>
    public class SVGPoint
    {

        /// <summary>
        /// Fixed at two values: index 0 is x and index 1 is y. Points are never changed after
        /// construction.
        /// </summary>
        private float[] coord=new float[2];

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="point"></param>
	public SVGPoint(float[] point)
	{
	    // The first two values are copied; a shorter array throws an exception.
	    Array.Copy(point,0,coord,0,2);
	}

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public SVGPoint(float x,float y)
    {
        coord[0] = x;
        coord[1] = y;
    }
    /// <summary>
    /// The X-axis component of the current point.
    /// </summary>
    public virtual float X
    {
        get
        {
            return coord[0];
        }
    }


    /// <summary>
    /// The Y-axis component of the current point.
    /// </summary>
    public virtual float Y
    {
        get
        {
            return coord[1];
        }
    }

    /// <summary>
    /// Returns a new SVGPoint object that is the result of
    /// translating and scaling the current SVGPoint with the given
    /// matrix.This method has no effect on the current point, it’s return
    /// value is a new SVGPoint object.
    /// </summary>
    /// <param name="matrix"></param>
    /// <returns></returns>
    public virtual SVGPoint matrixTransform(SVGMatrix matrix)
    {
        float[] res = new float[2];
        // The matrix's val array is passed in its {a, c, e, b, d, f} layout, and the result goes
        // into a new array.
        eSVGInterface.svg_matrixTransform(this.coord, matrix.val, res);
        return (new SVGPoint(res));
    }
}
}
