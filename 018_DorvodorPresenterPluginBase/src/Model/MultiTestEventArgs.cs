namespace Dorvodor.Presenter.Plugin.Base.Model
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The multiple test event arguments needed for tests with multiple parts.
	/// </summary>
	public class MultiTestEventArgs : EventArgs, IDisposable
	{
		private List<object> args = new List<object>();

		/// <summary>
		/// Out-of-range reads return null and out-of-range writes are ignored, so the list only
		/// grows through Add; a negative index still throws.
		/// </summary>
		public object this[int index]
		{
			get
			{
				if (index < args.Count)
				{
					return args[index];
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (index < args.Count)
				{
					args[index] = value;
				}
			}
		}

		/// <summary>
		/// Gets the size of the argument list.
		/// </summary>
		public int Size
		{
			get
			{
				return args.Count;
			}
		}

		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Add(object item)
		{
			this.args.Add(item);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			string result = string.Empty;
			foreach (object o in args)
			{
				// Null entries and empty strings both print as "empty".
				if (o == null || (o is string && string.IsNullOrEmpty((string) o)))
				{
					result += "empty ";
				}
				else
				{
					result += o.ToString() + " ";
				}
			}
			return result;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Disposing only empties the list; the instance can still be used.
			this.args.Clear();
		}
	}
}
