/*
 * A selectable list entry with text, subtext, an id, a free-form tag and an enabled flag.
 */
namespace Dorvodor.Prolink.Main.Entities
{
	public class SelectableItem
	{
		#region Constructors
		
		public SelectableItem()
		{
			// Every constructor path goes through here, so new items start enabled.
			Enabled = true;
		}
		
		public SelectableItem(
			string text)
			: this()
		{
			Text = text;
		}

		#endregion

		#region Properties
		
		public bool Enabled
		{
			get;
			set;
		}
		
		public int Id
		{
			get;
			set;
		}
		
		public string SubText
		{
			get;
			set;
		}
		
		public object Tag
		{
			get;
			set;
		}
		
		public string Text
		{
			get;
			set;
		}
		
		#endregion
	}
}
