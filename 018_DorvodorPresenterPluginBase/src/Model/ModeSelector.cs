/*
 * Holds an automatic-mode flag and a cutout time kept as text.
 */
namespace Dorvodor.Presenter.Plugin.Base.Model
{
	public class ModeSelector
	{
		public bool IsAutomatic { get; set; }
		public string CutoutTime { get; set; }
	}
}
