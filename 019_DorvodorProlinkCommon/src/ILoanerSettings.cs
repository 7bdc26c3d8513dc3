/*
 * Contract for a Loaner record persisted through Load and Save, with a SettingsChanged event.
 */
namespace Dorvodor.Prolink.Common
{
    using System;

    public interface ILoanerSettings
    {
        event EventHandler SettingsChanged;

        Loaner Loaner { get; set; }

        void Load();
		void Save();
    }
}
