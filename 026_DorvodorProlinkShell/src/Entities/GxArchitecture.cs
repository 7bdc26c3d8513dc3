namespace Dorvodor.Prolink.Shell.Entities
{
	public enum GxArchitecture
	{
		New,
		Old
	}
}
