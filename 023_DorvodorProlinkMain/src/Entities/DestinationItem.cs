/*
 * Holds a described path and a flag saying whether it is enabled.
 */
namespace Dorvodor.Prolink.Main.Entities
{
	public class DestinationItem
	{
		public string Description
		{
			get;
			set;
		}

		public bool Enabled
		{
			get;
			set;
		}

		public string Path
		{
			get;
			set;
		}
	}
}
