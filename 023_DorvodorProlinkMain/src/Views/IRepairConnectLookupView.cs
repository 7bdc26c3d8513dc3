using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for selecting ECM information in preparation for a look up
    /// </summary>
    public interface IRepairConnectLookupView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the lokup button is clicked.
        /// </summary>
        event EventHandler Lookup;

        /// <summary>
        /// Fired when the user picks a lookup type, which can change which selections are needed.
        /// </summary>
        event EventHandler LookupTypeSelected;

        /// <summary>
        /// Fired when an ECM is selected from the list given to DisplayEcms.
        /// </summary>
        event EventHandler EcmSelected;

        /// <summary>
        /// Fired when a make is selected; the list of models can depend on it.
        /// </summary>
        event EventHandler MakeSelected;

        /// <summary>
        /// Fired when a model is selected; the list of ECMs can depend on it.
        /// </summary>
        event EventHandler ModelSelected;

        /// <summary>
        /// Fired when a year is selected; the list of makes can depend on it.
        /// </summary>
        event EventHandler YearSelected;

        /// <summary>
        /// Gets or sets the error message shown to the user.
        /// </summary>
        string ErrorMessage { get; set; }

        /// <summary>
        /// Gets the selected lookup type, one of the strings passed to DisplayLookupTypes.
        /// </summary>
        string LookupType { get; }

        /// <summary>
        /// Gets the currently selected ECM.
        /// </summary>
        Ecm Ecm { get; }

        /// <summary>
        /// Gets the currently selected make.
        /// </summary>
        Make Make { get; }

        /// <summary>
        /// Gets the currently selected model.
        /// </summary>
        Model Model { get; }

        /// <summary>
        /// Gets the currently selected year.
        /// </summary>
        Year Year { get; }

        /// <summary>
        /// Gets or sets the VIN entered for the lookup.
        /// </summary>
        string Vin { get; set; }

        /// <summary>
        /// Displays the lookup types the user can choose from.
        /// </summary>
        void DisplayLookupTypes(IEnumerable<string> lookupTypes);

        /// <summary>
        /// Displays a list of years.
        /// </summary>
        /// <param name="years">The years to display.</param>
        void DisplayYears(IEnumerable<Year> years);

        /// <summary>
        /// Displays a list of makes.
        /// </summary>
        /// <param name="makes">The makes to display</param>
        void DisplayMakes(IEnumerable<Make> makes);

        /// <summary>
        /// Displays a list of models.
        /// </summary>
        /// <param name="models">The models to display</param>
        void DisplayModels(IEnumerable<Model> models);

        /// <summary>
        /// Displays a list of ecms.
        /// </summary>
        /// <param name="ecms">The ecms to display</param>
        void DisplayEcms(IEnumerable<Ecm> ecms);
    }
}
