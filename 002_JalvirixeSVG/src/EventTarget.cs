/*
 * Holds the native handle that the node wrappers build on, and forwards listener calls to
 * eSVGInterface after converting both strings and turning useCapture into 1 or 0.
 */
using System;

namespace Jalvirix.eSVG
{
	public class EventTarget
	{
		/// <summary>
		/// Assigned by the constructor and handed by derived wrappers to their interop calls.
		/// </summary>
		protected internal IntPtr iHandle;

		public IntPtr Handle { get {return iHandle;} }

		public EventTarget(IntPtr iHandle)
		{
			this.iHandle = iHandle;
		}

		public virtual void addEventListener(string strType, string strExpression, bool useCapture )
		{
			eSVGInterface.svg_addEventListener(iHandle, eSVGInterface.ConvertAutoToAnsi(strType), eSVGInterface.ConvertAutoToAnsi(strExpression), useCapture ? 1: 0);
		}

		public virtual void removeEventListener(string strType, string strListener, bool useCapture)
		{
			eSVGInterface.svg_removeEventListener(iHandle, eSVGInterface.ConvertAutoToAnsi(strType), eSVGInterface.ConvertAutoToAnsi(strListener), useCapture ? 1: 0);
		}
	}
}
