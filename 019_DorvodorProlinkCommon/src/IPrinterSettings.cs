/*
 * Contract for a getter-only Printers list, persisted through Load and Save, with a
 * SettingsChanged event.
 */
namespace Dorvodor.Prolink.Common
{
    using System;
    using System.Collections.Generic;

    public interface IPrinterSettings
    {
        event EventHandler SettingsChanged;
        List<Printer> Printers { get; }

        void Load();
        void Save();
    }
}
