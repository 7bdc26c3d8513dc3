/*
 * Wraps a native document handle reached from a control through its window. Lookups and creation
 * calls pass that handle to eSVGInterface and wrap each returned handle through Node.CreateNode,
 * so each access builds a new wrapper object.
 */
using System;

namespace Jalvirix.eSVG
{
	public class Document : Node
	{
		public static Document GetDocumentFromControl(IntPtr control)
		{
			// Both lookups must succeed; a zero handle at either step returns null instead of a
			// wrapper around a zero handle.
			IntPtr window = eSVGInterface.svg_getWindowHandle(control);
			if(window == IntPtr.Zero) return null;
			IntPtr documnet = eSVGInterface.svg_document(window);
			if(documnet == IntPtr.Zero) return null;
			return new Document(documnet);
		}

		public Document(IntPtr iHandle):base(iHandle)
		{
		}

		public virtual SVGElement DocumentElement
		{
			get {return (SVGElement)Node.CreateNode(eSVGInterface.svg_getDocumentElement(iHandle));}
		}

		public virtual SVGElement RootElement	
		{
			get {return this.DocumentElement;}
		}

		public virtual SVGElement getElementById(string elementId)
		{
			return (SVGElement)Node.CreateNode(eSVGInterface.svg_getElementById(iHandle, eSVGInterface.ConvertAutoToAnsi(elementId)));
		}

		public virtual NodeList getElementsByTagName(string tagName)
		{
			// The local variable shadows the field, so this.iHandle is needed to name the
			// document.
			IntPtr iHandle = eSVGInterface.svg_getElementsByTagName(this.iHandle, eSVGInterface.ConvertAutoToAnsi(tagName));
			if(iHandle == IntPtr.Zero) 
				return null;
			else
				return new NodeList(iHandle);
		}

		public virtual SVGElement createElement(string data)
		{
			return (SVGElement)Node.CreateNode(eSVGInterface.svg_createElement(iHandle, eSVGInterface.ConvertAutoToAnsi(data)));
		}

		public virtual Text createTextNode(string data)
		{
			return (Text)Node.CreateNode(eSVGInterface.svg_createTextNode(iHandle, eSVGInterface.ConvertAutoToAnsi(data)));
		}
	}
}
