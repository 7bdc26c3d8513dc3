/*
 * Maps native node handles to typed wrappers and forwards tree navigation and mutation to
 * eSVGInterface. CreateNode is the factory: it reads the native node type and picks the wrapper
 * class. Navigation and mutation results pass through it, so each call yields a new object.
 */
using System;

namespace Jalvirix.eSVG
{
	public class Node : EventTarget
	{
		public static Node CreateNode(IntPtr iHandle)
		{
			// A zero handle yields null, which the navigation getters hand straight to their
			// callers.
			if(iHandle == IntPtr.Zero) return null;
			int nNodeType = eSVGInterface.svg_getNodeType(iHandle);
			Node newNode = null;
			// Codes follow the DOM node types, so type 3 builds a Text. Any other code, such as a
			// comment, leaves newNode null, so an existing native node can still come back as
			// null.
			switch(nNodeType)
			{
				case 1: //Element
					newNode = new SVGElement(iHandle);
					break;
				case 2: //Attribute
					newNode = new Attr(iHandle);
					break;
				case 3: //Text
					newNode = new Text(iHandle);
					break;
				case 9: //Document
					newNode = new Document(iHandle);
					break;
			}
			return newNode;
		}

		public Node(IntPtr iHandle):base(iHandle)
		{
		}

		public virtual string NodeValue					
		{
			get {return eSVGInterface.svg_getNodeValue2(iHandle);}
			set {eSVGInterface.svg_setNodeValue(iHandle, eSVGInterface.ConvertAutoToAnsi(value));}
		}

		public virtual string NodeName					
		{
			get {return eSVGInterface.svg_getNodeName2(iHandle);}
		}

		public virtual short NodeType					
		{
			get {return (short)eSVGInterface.svg_getNodeType(iHandle);}
			set {eSVGInterface.svg_setNodeType(iHandle, value);}
		}

		public virtual Node ParentNode					
		{
			get {return Node.CreateNode(eSVGInterface.svg_getParentNode(iHandle));}
		}

		public virtual Node FirstChild	
		{
			get {return Node.CreateNode(eSVGInterface.svg_getFirstChild(iHandle));}
		}

		public virtual Node LastChild	
		{
			get {return Node.CreateNode(eSVGInterface.svg_getLastChild(iHandle));}
		}

		public virtual Node PreviousSibling
		{
			get {return Node.CreateNode(eSVGInterface.svg_getPreviousSibling(iHandle));}
		}

		public virtual Node NextSibling				
		{
			get {return Node.CreateNode(eSVGInterface.svg_getNextSibling(iHandle));}
		}

		public virtual Document OwnerDocument			
		{
			get 
			{
				// Built directly rather than through CreateNode, so the node type is not checked;
				// the local handle shadows the field.
				IntPtr iHandle = eSVGInterface.svg_getOwnerDocument(this.iHandle);
				if(iHandle == IntPtr.Zero)
					return null;
				else
					return new Document(iHandle);
			}
		}

		public virtual Node insertBefore (Node NewChild,Node RefChild)
		{
			// Each argument's handle is read directly, so a null argument throws
			// NullReferenceException before the native call; the returned handle is wrapped again
			// by its type.
			return Node.CreateNode(eSVGInterface.svg_insertBefore(iHandle, NewChild.iHandle, RefChild.iHandle));
		}

		public virtual Node replaceChild (Node NewChild,Node OldChild)
		{
			return Node.CreateNode(eSVGInterface.svg_replaceChild(iHandle, NewChild.iHandle, OldChild.iHandle));
		}

		public virtual Node removeChild (Node RefChild)
		{
			return Node.CreateNode(eSVGInterface.svg_removeChild(iHandle, RefChild.iHandle));
		}

		public virtual Node appendChild (Node NewChild)
		{
			return Node.CreateNode(eSVGInterface.svg_appendChild(iHandle, NewChild.iHandle));
		}

		public virtual Node cloneNode(bool bDeep)
		{
			return Node.CreateNode(eSVGInterface.svg_cloneNode(iHandle, bDeep));
		}

		public virtual bool hasChildNodes()
		{
			return eSVGInterface.svg_hasChildNodes(iHandle);
		}
	}
}
