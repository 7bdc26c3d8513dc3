using System;
using System.Drawing;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using PowerNotificationMgr = Dorvodor.IQ.Platform.PowerNotificationMgr;

namespace Dorvodor.Prolink.Controls
{
	/// <summary>
	/// Battery control.
	/// </summary>
	public partial class Battery : AlphaControl
	{
		/// <summary>
		/// The battery image is drawn in a fixed 48 by 24 box centred in DrawBounds. With a
		/// DrawBounds width of 100, the box starts at X + 26.
		/// </summary>
		const int BatteryHeight = 24;
		const int BatteryWidth = 48;

		private int lifePercent;
		private PowerNotificationMgr.DeviceBatteryStatus status;
		private PowerNotificationMgr.DevicePowerSource powerSource;

		private AlphaImage alphaImageAC;
		private AlphaImage alphaImageBatteryFull;
		private AlphaImage alphaImageBatteryHalf;
		private AlphaImage alphaImageBatteryQuarter;

		/// <summary>
		/// Initializes an instance of the <see cref="Battery"/> class.
		/// </summary>
		public Battery()
		{
			InitializeComponent();

			// These defaults must match ResetBatteryStatus, ResetPowerSource and the
			// ShouldSerialize methods, or the designer will store or drop the wrong values.
			this.status = PowerNotificationMgr.DeviceBatteryStatus.Unknown;
			this.powerSource = PowerNotificationMgr.DevicePowerSource.Battery;

			// Images load only on Windows CE. On other platforms the fields stay null, so drawing
			// skips the images but still draws the percentage, and Dispose checks for null.
			if ( Environment.OSVersion.Platform != PlatformID.Win32NT )
			{
				alphaImageAC = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.PowerPlug.png" );
				alphaImageBatteryFull = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.BatteryPower_Full.png" );
				alphaImageBatteryHalf = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.BatteryPower_Half.png" );
				alphaImageBatteryQuarter = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.BatteryPower_Quarter.png" );
			}

			this.TabStop = false;
		}

		/// <summary>
		/// Gets or sets life percent to be displayed.
		/// </summary>
		/// <value>Life percent to display.</value>
		/// <remarks>Valid values between 0 and 100.</remarks>
		public int LifePercent
		{
			get { return this.lifePercent; }
			set
			{
				// The accepted range is 0 to 100 inclusive. A value outside it throws and leaves
				// the previous value in place.
				if ( ( value < 0 ) || ( value > 100 ) )
				{
					throw new ArgumentOutOfRangeException( "value" );
				}

				// The control repaints only when the value actually changes.
				if ( this.lifePercent != value )
				{
					this.lifePercent = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets battery status.
		/// </summary>
		/// <value>Battery status.</value>
		public PowerNotificationMgr.DeviceBatteryStatus BatteryStatus
		{
			get { return this.status; }
			set
			{
				if ( this.status != value )
				{
					this.status = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets power source.
		/// </summary>
		/// <value>Power source.</value>
		public PowerNotificationMgr.DevicePowerSource PowerSource
		{
			get { return this.powerSource; }
			set
			{
				if ( this.powerSource != value )
				{
					this.powerSource = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Draws the control.
		/// </summary>
		/// <param name="graphics">Graphics context.</param>
		protected override void OnDraw( Graphics graphics )
		{
			base.OnDraw( graphics );

			switch ( powerSource )
			{
				case PowerNotificationMgr.DevicePowerSource.Battery:
				case PowerNotificationMgr.DevicePowerSource.UPS:
					DrawBatteryPower( graphics );
					break;

				case PowerNotificationMgr.DevicePowerSource.ACLineStatus:
				case PowerNotificationMgr.DevicePowerSource.ExternalPowerSource:
					DrawACPower( graphics );
					break;

				// Any other power source draws nothing beyond the base drawing.
				default:
					return;
			}
		}

		/// <summary>
		/// Draws battery power.
		/// </summary>
		/// <param name="graphics">Graphics context.</param>
		private void DrawBatteryPower( Graphics graphics )
		{
			// Determine battery size rectangle.
			Rectangle batteryBounds = new Rectangle(
				this.DrawBounds.X + ( this.DrawBounds.Width - BatteryWidth ) / 2,
				this.DrawBounds.Y + ( this.DrawBounds.Height - BatteryHeight ) / 2,
				BatteryWidth,
				BatteryHeight );

			// Determine appropriate image.
			AlphaImage alphaImage = null;
			// Levels are 51 to 100 for full, 26 to 50 for half, and 0 to 25 for quarter. For
			// example, 50 shows half and 25 shows quarter.
			if ( lifePercent > 50 )
			{
				// Full.
				alphaImage = alphaImageBatteryFull;
			}
			else if ( lifePercent > 25 )
			{
				// Half full.
				alphaImage = alphaImageBatteryHalf;
			}
			else
			{
				// Quarter full.
				alphaImage = alphaImageBatteryQuarter;
			}

			// Draw battery.
			if ( alphaImage != null )
			{
				alphaImage.Draw( graphics, batteryBounds );
			}

			// Determine life percent string.
			string lifePercentString = this.LifePercent.ToString() + CustomResourceManager.Instance.Culture.NumberFormat.PercentSymbol;
			SizeF stringSize = graphics.MeasureString( lifePercentString, this.Font );

			// Draw life percent.
			using ( Brush brush = new SolidBrush( this.ForeColor ) )
			{
				// The text starts 16 px into the battery box. It is centred vertically on the full
				// control height, not on DrawBounds. With a Height of 30 and text 14 high, y is 8.
				graphics.DrawString( lifePercentString, this.Font, brush, batteryBounds.X + 16, ( this.Height - stringSize.Height ) / 2 );
			}
		}

		/// <summary>
		/// Draws AC power.
		/// </summary>
		/// <param name="graphics">Graphics context.</param>
		private void DrawACPower( Graphics graphics )
		{
			if ( alphaImageAC != null )
			{
				// The plug is drawn at its own size, centred in DrawBounds.
				Rectangle plugBounds = new Rectangle(
					this.DrawBounds.X + ( this.DrawBounds.Width - alphaImageAC.Width ) / 2,
					this.DrawBounds.Y + ( this.DrawBounds.Height - alphaImageAC.Height ) / 2,
					alphaImageAC.Width,
					alphaImageAC.Height );

				alphaImageAC.Draw( graphics, plugBounds );
			}
		}

		/// <summary>
		/// Parent changed event handler.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnParentChanged( EventArgs e )
		{
			// Match background color to parent.
			if ( this.Parent != null )
			{
				// The colour is copied only when the parent changes. Later changes to the parent's
				// BackColor are not followed.
				this.BackColor = this.Parent.BackColor;
			}

			base.OnParentChanged( e );
		}

		/// <summary>
		/// Resets the power source.
		/// </summary>
		private void ResetPowerSource()
		{
			this.PowerSource = PowerNotificationMgr.DevicePowerSource.Battery;
		}

		/// <summary>
		/// Resets the battery status.
		/// </summary>
		private void ResetBatteryStatus()
		{
			this.BatteryStatus = PowerNotificationMgr.DeviceBatteryStatus.Unknown;
		}

		/// <summary>
		/// Determines whether to serialize the power source.
		/// </summary>
		/// <returns>true if should be serialized, false otherwise.</returns>
		private bool ShouldSerializePowerSource()
		{
			return ( this.powerSource != PowerNotificationMgr.DevicePowerSource.Battery );
		}

		/// <summary>
		/// Determines whether to serialize the battery status.
		/// </summary>
		/// <returns>true if should be serialized, false otherwise.</returns>
		private bool ShouldSerializeBatteryStatus()
		{
			return ( this.status != PowerNotificationMgr.DeviceBatteryStatus.Unknown );
		}
	}
}
