/*
 * Binds one datapoint to a row of three labels, filling the description label from the datapoint's
 * long description. Callers set the speed and number labels directly, and toggle visibility for
 * all three labels together.
 */
using System;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Generic.Views
{
	public class WheelLineItem
	{
		#region Private variables 

		private Datapoint datapoint;
		private ProlinkLabel description;
		private ProlinkLabel speed;
		private ProlinkLabel number;

		#endregion

		#region Constructor

		/// <summary>
		/// With a null dp the description starts empty and Id returns 0; speed and number always
		/// start empty.
		/// </summary>
		public WheelLineItem(Datapoint dp, ProlinkLabel wheel, ProlinkLabel speed, ProlinkLabel order)
		{
			datapoint = dp;
			description = wheel;
			this.speed = speed;
			number = order;

			if (datapoint != null)
			{
				// Refreshes descriptions so LongDescription is current before it is read.
				datapoint.UpdateDescriptions();
				description.Text = datapoint.LongDescription;
			}
			else
				description.Text = string.Empty;

			number.Text = string.Empty;
			this.speed.Text = string.Empty;
		}

		#endregion

		#region Public properties

		public bool Visible
		{
			get
			{
				// Reads only the description label, since the setter keeps all three in step.
				return description.Visible;
			}
			set
			{
				description.Visible = value;
				speed.Visible = value;
				number.Visible = value;
			}
		}

		/// <summary>
		/// Write-only; rebinds the row and refreshes the description as the constructor does.
		/// </summary>
		public Datapoint DP
		{
			set
			{
				datapoint = value;
				datapoint.UpdateDescriptions();
				description.Text = datapoint.LongDescription;
			}
		}

		public UInt32 Id
		{
			get
			{
				if (datapoint == null)
					return 0;
				else
					return datapoint.Id;
			}
		}

		public string Speed
		{
			set
			{
				speed.Text = value;
			}
		}

		public string Number
		{
			get
			{
				return number.Text;
			}
			set
			{
				number.Text = value;
			}
		}

		#endregion
	}
}
