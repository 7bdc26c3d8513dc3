/*
 * Carries one gauge prompt to event subscribers: the owning Module, a title and message, high and
 * low range limits, the current value, units and a reason code, all fixed at construction. The
 * constructor takes them in the same order as the XvdsApi.GaugeMsgCallback arguments, with a
 * Module where the callback passes an int handle.
 */
namespace Dorvodor.IQ.Xvds {

	using System;

	public class GaugeMessageReceivedEventArgs : EventArgs {
		private Module module;
		private string title;
		private string message;
		private int rangeHigh;
		private int rangeLow;
		private int value;
		private string units;
		private int reason;
		private bool handled;

		public GaugeMessageReceivedEventArgs(Module module, string title, string message, int rangeHigh, int rangeLow, int value, string units, int reason) {
			this.module = module;
			this.title = title;
			this.message = message;
			this.rangeHigh = rangeHigh;
			this.rangeLow = rangeLow;
			this.value = value;
			this.units = units;
			this.reason = reason;
		}

		/// <summary>
		/// Handled is the only settable member and starts as false; every other value stays as the
		/// constructor received it.
		/// </summary>
		public bool Handled {
			get {
				return this.handled;
			}
			set {
				this.handled = value;
			}
		}
		public string Message {
			get {
				return this.message;
			}
		}
		public Module Module {
			get {
				return this.module;
			}
		}
		public int RangeHigh {
			get {
				return this.rangeHigh;
			}
		}
		public int RangeLow {
			get {
				return this.rangeLow;
			}
		}
		public int Reason {
			get {
				return this.reason;
			}
		}
		public string Title {
			get {
				return this.title;
			}
		}
		public string Units {
			get {
				return this.units;
			}
		}
		public int Value {
			get {
				return this.value;
			}
		}
	}
}
