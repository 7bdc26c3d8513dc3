/*
 * Contract holding a username and password as strings, persisted through Load and Save.
 */
namespace Dorvodor.Prolink.Common
{
    public interface IRepairConnectSettings
    {
        string Username { get; set; }
        string Password { get; set; }

        void Load();
        void Save();
    }
}
