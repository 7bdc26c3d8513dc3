/*
 * Sub-item of a ProlinkListItem that adds an AutoShrinkTextToFit flag and reads its image list
 * from the item that owns it.
 */
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Controls
{
	public class ProlinkListSubItem : TouchListSubItem
	{
		#region Public Constructors

		/// <summary>
		/// Both shorter constructors pass an index of -1, and this one also passes no owner.
		/// </summary>
		public ProlinkListSubItem()
			: this(null, string.Empty, -1)
		{
		}

		public ProlinkListSubItem(ProlinkListItem owner, string text)
			: this(owner, text, -1)
		{
		}

		public ProlinkListSubItem(ProlinkListItem owner, string text, int index)
			: base(owner, text, index)
		{
		}

		#endregion

		#region Public Properties

		public AlphaImageList AlphaImageList
		{
			// Reads through ProlinkListItem, which is null when the owner is not a
			// ProlinkListItem, because of the as cast.
			get { return ProlinkListItem.AlphaImageList; }
		}

		public bool AutoShrinkTextToFit
		{
			get;
			set;
		}

		public ProlinkListItem ProlinkListItem
		{
			get { return TouchListItem as ProlinkListItem; }
			internal set { TouchListItem = value; }
		}

		#endregion
	}
}
