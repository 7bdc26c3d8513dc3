/*
 * Contract for a view that displays a set of wireless network settings and reports user requests
 * to add, connect to, forget or modify a network through events.
 */
namespace Dorvodor.Prolink.Main.Views {
	using Dorvodor.Prolink.Infrastructure.Interfaces;
	using Prolink.Main.Entities;
	using OpenNETCF.IoC;
	using OpenNETCF.IoC.UI;
	using System;
	using System.Collections.Generic;
	
	
	public interface IWirelessNetworksView : IProlinkView, ISmartPart, IDisposable {
		
		/// <summary>
		/// Unlike the other three events, this one carries no settings payload.
		/// </summary>
		event EventHandler AddNetwork;
		
		event EventHandler<GenericEventArgs<WirelessSettings>> ConnectNetwork;
		
		event EventHandler<GenericEventArgs<WirelessSettings>> ForgetNetwork;
		
		event EventHandler<GenericEventArgs<WirelessSettings>> ModifyNetwork;
		
		void DisplayWirelessNetworks(IEnumerable<WirelessSettings> wirelessSettings);
	}
}
