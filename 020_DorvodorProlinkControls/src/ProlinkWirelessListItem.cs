/*
 * A ProlinkListItem that also carries a SignalQuality value, passing any text straight to the base
 * constructor.
 */
using System;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Controls {
    public class ProlinkWirelessListItem : ProlinkListItem {
        private SignalQuality signalQuality;
        public ProlinkWirelessListItem() : base() { }

        public ProlinkWirelessListItem(String text) : base(text) { }

        public SignalQuality SignalQuality {
            get { return signalQuality; }
            set {
                // UpdateItem runs only when the value actually changes.
                if (signalQuality != value) {
                    signalQuality = value;
                    UpdateItem();
                }
            }
        }
    }
}
