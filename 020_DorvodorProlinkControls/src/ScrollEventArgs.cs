/*
 * Describes one scroll change: its type, its orientation and the old and new values. Only NewValue
 * can be changed after construction.
 */
using System;
using System.Security.Permissions;

namespace Dorvodor.Prolink.Controls
{
	public class ScrollEventArgs : EventArgs
	{
		// Fields
		private int newValue;
		private int oldValue;
		private ScrollOrientation scrollOrientation;
		private readonly ScrollEventType type;

		// Methods
		public ScrollEventArgs(ScrollEventType type, int oldValue, int newValue, ScrollOrientation scroll)
		{
			// The -1 is overwritten by the oldValue argument below, so OldValue reports what the
			// caller passed.
			this.oldValue = -1;
			this.type = type;
			this.newValue = newValue;
			this.scrollOrientation = scroll;
			this.oldValue = oldValue;
		}

		// Properties
		public int NewValue
		{
			get
			{
				return this.newValue;
			}
			set
			{
				this.newValue = value;
			}
		}

		public int OldValue
		{
			get
			{
				return this.oldValue;
			}
		}

		public ScrollOrientation ScrollOrientation
		{
			get
			{
				return this.scrollOrientation;
			}
		}

		public ScrollEventType Type
		{
			get
			{
				return this.type;
			}
		}
	}
}
