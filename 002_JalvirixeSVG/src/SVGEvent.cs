/*
 * Wraps a native event handle and reads its target, coordinates, key codes, type and button
 * through eSVGInterface on each property access, with nothing cached.
 */
using System;

namespace Jalvirix.eSVG
{
	public class SVGEvent
	{
		/// <summary>
		/// This class does not derive from EventTarget, so it keeps its own handle field.
		/// </summary>
		protected internal IntPtr iHandle;

		public IntPtr Handle { get {return iHandle;} }

		public SVGEvent(IntPtr iHandle)
		{
			this.iHandle = iHandle;
		}

		public virtual SVGElement Target 
		{
			// A target that is not an element node makes the cast throw InvalidCastException; a
			// zero handle or unknown type gives null.
			get {return (SVGElement)Node.CreateNode(eSVGInterface.svg_getTarget(iHandle));}
		}

		public virtual SVGElement CurrentTarget 
		{
			get {return (SVGElement)Node.CreateNode(eSVGInterface.svg_getCurrentTarget(iHandle));}
		}

		public virtual int ClientX 
		{
			get {return eSVGInterface.svg_getClientX(iHandle);}
		}

		public virtual int ClientY 
		{
			get {return eSVGInterface.svg_getClientY(iHandle);}
		}

		public virtual int ScreenX 
		{
			get {return eSVGInterface.svg_getScreenX(iHandle);}
		}

		public virtual int ScreenY 
		{
			get {return eSVGInterface.svg_getScreenY(iHandle);}
		}

		public virtual int KeyCode 
		{
			get {return eSVGInterface.svg_getKeyCode(iHandle);}
		}

		public virtual int CharCode 
		{
			get {return eSVGInterface.svg_getCharCode(iHandle);}
		}

		public virtual string Type 
		{
			get {return eSVGInterface.svg_getType2(iHandle);}
		}

		public virtual int Button 
		{
			get {return eSVGInterface.svg_getButton(iHandle);}
		}
	}
}
