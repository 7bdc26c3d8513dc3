using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main.Entities;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for selecting a save/print destination
    /// </summary>
    public interface ISelectDestinationView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when a user chooses a destination type
        /// </summary>
        event EventHandler<GenericEventArgs<DestinationItem>> DestinationSelected;

        /// <summary>
        /// Prompts the user for a filename
        /// </summary>
        /// <param name="initialDirectory">The Initial directory</param>
        /// <param name="initialFilename">The initial filename</param>
        /// <returns>Either the filename the user selected, or an empty string if choose not to save.</returns>
        string PromptForFilename(string initialDirectory, string initialFilename);

        /// <summary>
        /// Display the list of destinations for a user to choose
        /// </summary>
        /// <param name="items">The items to display</param>
        void SetDestinations(IEnumerable<DestinationItem> items);

        /// <summary>
        /// updates a specific destination item
        /// </summary>
        /// <param name="item">the destination item to update</param>
        void UpdateDestination(DestinationItem item);
    }
}
