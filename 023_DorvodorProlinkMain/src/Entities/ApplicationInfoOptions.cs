/*
 * Pairs a cab item with the kind of application information wanted; both are set at construction
 * and can still be replaced later through the public setters.
 */
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;

namespace Dorvodor.Prolink.Main.Entities
{
	public class ApplicationInfoOptions
	{
		public ApplicationInfoOptions( ICabItem cabItem, ApplicationInfoType infoType )
		{
			CabItem = cabItem;
			InfoType = infoType;
		}

		public ICabItem CabItem
		{
			get;
			set;
		}

		public ApplicationInfoType InfoType
		{
			get;
			set;
		}
	}
}
