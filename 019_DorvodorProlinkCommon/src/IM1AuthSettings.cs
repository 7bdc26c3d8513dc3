/*
 * Contract holding an activation id and secret as strings, persisted through Load and Save.
 */
namespace Dorvodor.Prolink.Common
{
    public interface IM1AuthSettings
    {
		string ActivationId { get; set; }

        string ActivationSecret { get; set; }

		void Load();
		void Save();
    }
}
