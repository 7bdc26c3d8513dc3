using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The bus diagnostics view
    /// </summary>
    public interface IBusDiagnosticsView : IProlinkView
    {
        /// <summary>
        /// Event that is fired when the diagnostic protocol changes
        /// </summary>
        event EventHandler<GenericEventArgs<string>> ProtocolChanged;

        /// <summary>
        /// Event that is fired when the user opens the connection
        /// </summary>
        event EventHandler OpenConnection;

        /// <summary>
        /// Event that is fired when the user closes the connection
        /// </summary>
        event EventHandler CloseConnection;

        /// <summary>
        /// Event that is fired when the message timer is enabled.
        /// </summary>
        event EventHandler MessageTimerEvent;

        /// <summary>
        /// Gets or sets the bus status
        /// </summary>
        BusStatus BusStatus { get; set; }

        /// <summary>
        /// Gets or sets the connnected state
        /// </summary>
        bool Connected { get; set; }

        /// <summary>
        /// Gets or sets the connection speed
        /// </summary>
        string ConnectionSpeed { get; set; }

        /// <summary>
        /// Gets the message fetch buffer size
        /// </summary>
        short FetchMessageListSize { get; }

        /// <summary>
        /// Shows an RP1210 Error message
        /// </summary>
        /// <param name="message">the message to display</param>
        void ShowRp1210Error(string message);

        /// <summary>
        /// Adds a list of status bytes to the display
        /// </summary>
        /// <param name="messageList">The messages to add</param>
        /// <param name="messageCount">The number to display</param>
        void AddMessageList(List<List<byte>> messageList, int messageCount);

        /// <summary>
        /// Shows a list of available protocols
        /// </summary>
        /// <param name="protocols">The protocols to show</param>
        void ShowProtocols(IEnumerable<string> protocols);

        /// <summary>
        /// Updates the current module list
        /// </summary>
        /// <param name="moduleList">The module list to update with</param>
        void UpdateModuleList(SortedList<string, double> moduleList);
    }
}
