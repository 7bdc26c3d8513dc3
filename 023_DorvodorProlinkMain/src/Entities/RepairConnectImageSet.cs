/*
 * Holds one image set for selection: a component, its list of image items and an image type, on
 * top of the shared selectable-item fields.
 */
using System.Collections.Generic;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;

namespace Dorvodor.Prolink.Main.Entities
{
	public class RepairConnectImageSet : SelectableItem
	{
		#region Constructors
		
		public RepairConnectImageSet()
			: base()
		{
		}

		#endregion

		#region Properties
		
		public Component Component
		{
			get;
			set;
		}
		
		public IList<ImageItem> ImageItems
		{
			get;
			set;
		}
		
		public RepairConnectImageType ImageType
		{
			get;
			set;
		}

		#endregion
	}
}
