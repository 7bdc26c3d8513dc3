/*
 * Contract for an Owner record that implementers read with Load and write with Save.
 */
namespace Dorvodor.Prolink.Common
{
    public interface IOwnerSettings
    {
        Owner Owner { get; set; }

        void Load();
		void Save();
    }
}
