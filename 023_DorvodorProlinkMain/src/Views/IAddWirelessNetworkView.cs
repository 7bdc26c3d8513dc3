/*
 * A wireless network form contract: callers supply the authentication modes, cipher modes and key
 * indices to offer, then read or set the network's name, visibility, preference, password and key
 * index.
 */
using System;
using System.Collections.Generic;
using NativeWifi;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    public interface IAddWirelessNetworkView : IProlinkView, ISmartPart
    {
        /// <summary>
        /// This event is separate from Connect and Modify, so listeners get the authentication
        /// selection as its own signal.
        /// </summary>
        event EventHandler AuthenticationSelected;
        event EventHandler Connect;
        event EventHandler Modify;
        string NetworkName { get; set; }
        bool Hidden { get; set; }
        bool IsPreferred { get; set; }
        string Password { get; set; }
        int PasswordIndex { get; set; }
        Wlan.Dot11AuthAlgorithm AuthenticationMode { get; set; }
        Wlan.Dot11CipherAlgorithm Security { get; set; }
        void DisplayAuthenticationModes(IEnumerable<Wlan.Dot11AuthAlgorithm> authenticationModes);
        void DisplayEncryptionModes(IEnumerable<Wlan.Dot11CipherAlgorithm> encryptionModes);
        /// <summary>
        /// Supplies the values that PasswordIndex can take, and the caller chooses which indices
        /// are offered.
        /// </summary>
        void DisplayNetworkKeyIndices(IEnumerable<int> indices);
        void ShowErrorMessage(string message);
    }
}
