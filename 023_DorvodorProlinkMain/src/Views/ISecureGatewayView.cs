using System;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The View for enabling or disabling the Secure Gateway.
    /// </summary>
    public interface ISecureGatewayView : IProlinkView
    {
        /// <summary>
        /// Event fired when the save button is clicked.
        /// </summary>
        event EventHandler<GenericEventArgs<SecureGatewayChoices>> ChoiceSelected;

        /// <summary>
        /// Gets or sets the user choices.
        /// </summary>
        SecureGatewayChoices Choices { get; set; }

        /// <summary>
        /// Gets or sets the gateway status message.
        /// </summary>
        SecureGatewayStatusMessage Status { get; set; }
    }
}
