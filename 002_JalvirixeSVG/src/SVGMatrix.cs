using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// An SVG matrix
    /// </summary>
    public class SVGMatrix
    {

    /// <summary>
    /// The array is public and mutable. The layout is {a, c, e, b, d, f}, in row order, which is
    /// why B reads index 3 and C reads index 1.
    /// </summary>
    public float[] val=new float[6];

	/// <summary>
	/// Creates an SVG matrix
	/// </summary>
	/// <param name="arr"></param>
	public SVGMatrix(float[] arr)
	{
	    // The first six values are copied, so the caller's array can be reused afterwards. A
	    // shorter array throws an exception.
	    Array.Copy(arr,0,val,0,6);
	}

    /// <summary>
    /// Index mapping: A is val[0], B is val[3], C is val[1], D is val[4], E is val[2] and F is
    /// val[5]. For example, a translation by (5, 7) stores {1, 0, 5, 0, 1, 7}, giving E = 5 and F =
    /// 7.
    /// </summary>
    public virtual float A
    {
        get
        {
            return val[0];
        }
    }

    public virtual float B
    {
        get
        {
            return val[3];
        }
    }

    public virtual float C
    {
        get
        {
            return val[1];
        }
    }

    public virtual float D
    {
        get
        {
            return val[4];
        }
    }

    public virtual float E
    {
        get
        {
            return val[2];
        }
    }

    public virtual float F
    {
        get
        {
            return val[5];
        }
    }

    /// <summary>
    /// Multiplies two matrices and returns the result.
    /// </summary>
    /// <returns></returns>
    public static SVGMatrix operator*(SVGMatrix first, SVGMatrix second)
    {
        // Same as first.multiply(second); a null first operand throws an exception.
        return first.multiply(second);
    }

    /// <summary>
	/// Multiplies two matrices and returns the result.
    /// </summary>
    /// <param name="matrix"></param>
    /// <returns></returns>
    public virtual SVGMatrix multiply(SVGMatrix matrix)
    {
        // Every operation writes into a new array and returns a new matrix; this matrix is never
        // changed.
        float[] res=new float[6];

        // The operand order is this, then the argument; matrix products are not commutative, so
        // swapping them changes the result.
        eSVGInterface.svg_multiply(val, matrix.val, res);
		return (new SVGMatrix(res));
	}


    /// <summary>
    /// Returns the inverse of the matrix. 
    /// </summary>
    /// <returns></returns>
    public virtual SVGMatrix inverse()
    {
        float[] res = new float[6];

        // The native code fills res; it is not checked here whether the matrix can be inverted.
        eSVGInterface.svg_inverse(val, res);
        return (new SVGMatrix(res));
    }


    /// <summary>
    /// Returns a new matrix which is this matrix translated by the
    /// supplied vector. 
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public virtual SVGMatrix translate(float x, float y) 
    {
        float[] res = new float[6];
        eSVGInterface.svg_translate(val, x, y, res);
        return (new SVGMatrix(res));
    }

   

    /// <summary>
    /// Returns a new matrix which is this matrix scaled by the given
    /// amount. 
    /// </summary>
    /// <param name="scale"></param>
    /// <returns></returns>
    public virtual SVGMatrix scale(float scale)
    {
        float[] res = new float[6];

        eSVGInterface.svg_scale(val, scale, res);
        return (new SVGMatrix(res));
    }

   
    /// <summary>
    /// Returns a new matrix which is this matrix scaled by the given
    /// amounts in 
    /// the X and Y directions. 
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public virtual SVGMatrix scaleNonUniform(float x, float y)
    {
        float[] res = new float[6];
        eSVGInterface.svg_scaleNonUniform(val, x, y, res);
        return (new SVGMatrix(res));
    }



    /// <summary>
    /// Returns a new matrix which is this matrix rotated by the given angle. 
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    public virtual SVGMatrix rotate(float angle) 
    {
        float[] res = new float[6];
        eSVGInterface.svg_rotate(val, angle, res);
        return (new SVGMatrix(res));
    }


    /// <summary>
    /// <para>Returns a new matrix which is this matrix rotated by the angle
    /// which the given vector, when transformed by the matrix, will be
    /// rotated to the positive X axis.</para> 
    /// <para>For example: a 
    /// matrix transformed by rotateFromVector(sqrt(2), sqrt(2)),
    /// when applied to 45 degrees will yield a matrix equivalent to rotate(0)
    /// (or, equally, the identity matrix).</para>  
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public virtual SVGMatrix rotateFromVector(float x, float y)
    {
        float[] res = new float[6];
        eSVGInterface.svg_rotateFromVector(val, x, y, res);
        return (new SVGMatrix(res));
    }

    /// <summary>
    /// Returns a new matrix which is this matrix applied a skew of angle
    /// in X direction.
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    public virtual SVGMatrix skewX(float angle)
    {
        float[] res = new float[6];
        eSVGInterface.svg_skewX(val, angle, res);
        return (new SVGMatrix(res));
    }

    /// <summary>
    /// Returns a new matrix which is this matrix applied a skew of angle
    /// in Y direction.
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    public virtual SVGMatrix skewY(float angle)
    {
        float[] res = new float[6];
        eSVGInterface.svg_skewY(val, angle, res);
        return (new SVGMatrix(res));
    }

    /// <summary>
    /// Returns a new matrix which is this matrix mirrored
    /// along the X axis with respect to existing viewport.
    /// </summary>
    /// <returns></returns>
    public virtual SVGMatrix flipX()
    {
        float[] res = new float[6];
        eSVGInterface.svg_flipX(val, res);
        return (new SVGMatrix(res));
    }

    /// <summary>
    /// Returns a new matrix which is this matrix mirrored
    /// along the Y axis with respect to existing viewport.
    /// </summary>
    /// <returns></returns>
    public virtual SVGMatrix flipY()
    {
        float[] res = new float[6];
        eSVGInterface.svg_flipY(val, res);
        return (new SVGMatrix(res));
    }
}
}
