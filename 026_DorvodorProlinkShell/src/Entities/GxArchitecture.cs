namespace Dorvodor.Prolink.Shell.Entities
{
	public enum GxArchitecture
	{
		New,
		/// <summary>
		/// Classic shares this value, so ToString may return either name.
		/// </summary>
		Old,
		// The name SpecialTestPage uses for Old.
		Classic = Old
	}
}
