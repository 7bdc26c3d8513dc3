using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Main.Entities
{
	/// <summary>
	/// A cab package of the manifest, or an installed application, as the installer and the
	/// application lists track it.
	/// </summary>
	public class CabItem : ICabItem
	{
		public CabItem()
		{
		}

		public CabItem( ManifestItem manifestItem, CabStatus status )
		{
			ManifestItem = manifestItem;
			Status = status;
		}

		public string ApplicationIconPath { get; set; }

		public object Error { get; set; }

		public long Length { get; set; }

		public string LocalPath { get; set; }

		public string LogoPath { get; set; }

		public ManifestItem ManifestItem { get; set; }

		/// <summary>
		/// As for the cab file itself, every package other than a full application needs a restart.
		/// </summary>
		public bool NeedRestart
		{
			get { return ManifestItem != null && ManifestItem.CabType != CabType.Full; }
		}

		public CabStatus Status { get; set; }

		public long Transferred { get; set; }

		public VehicleApplication VehicleApplication { get; set; }
	}
}
