/*
 * Carries the Graphics surface and the Key to draw on it to a key-drawing handler; the constructor
 * sets both once and they are read-only afterwards.
 */
using System;
using System.Drawing;

using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.Prolink.Controls
{
	public class DrawKeyEventArgs : EventArgs
	{
		#region Protected Fields

		private Graphics graphics;
		private Key key;

		#endregion

		#region Public Constructors

		public DrawKeyEventArgs(Graphics graphics, Key key)
		{
			this.graphics = graphics;
			this.key = key;
		}

		#endregion

		#region Public Properties

		public Graphics Graphics
		{
			get { return graphics; }
		}

		public Key Key
		{
			get { return key; }
		}

		#endregion
	}
}
