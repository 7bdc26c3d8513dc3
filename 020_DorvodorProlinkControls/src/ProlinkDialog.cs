using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Controls
{
	/// <summary>
	/// Prolink dialog.
	/// </summary>
	public class ProlinkDialog : Form
	{
		/// <summary>
		/// This must equal the three one-pixel rectangles drawn in OnPaint. DisplayRectangle is
		/// inset by it, so a 360 by 200 client gives (3, 3, 354, 194).
		/// </summary>
		const int BorderWidth = 3;
		private Size minimumSize;
		private Size maximumSize;
		/// <summary>
		/// The accept button.
		/// </summary>
		protected ProlinkButton acceptButton;
		/// <summary>
		/// The cancel button.
		/// </summary>
		protected ProlinkButton cancelButton;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProlinkDialog"/> class.
		/// </summary>
		public ProlinkDialog() :
			base()
		{
			InitializeComponent();

			// Size.Empty means no limit. For the minimum it is 0 by 0, which never forces growth.
			this.minimumSize = Size.Empty;
			this.maximumSize = Size.Empty;

			// These handlers are removed in Dispose. Until then the Keyboard events keep a
			// reference to this dialog.
			Keyboard.Hidden += new EventHandler( Keyboard_Hidden );
			Keyboard.Shown += new EventHandler( Keyboard_Shown );

			// Reading Handle here creates the window, so OnHandleCreated runs before the
			// constructor returns.
			Win32Window.UpdateWindowStyleExtended( this.Handle, 0, 0x04000000 );
		}

		#region Public Properties

		/// <summary>
		/// Gets the display rectangle.
		/// </summary>
		/// <value>The display rectangle.</value>
		public new Rectangle DisplayRectangle
		{
			get
			{
				// Because this hides the base member with new, only callers using a ProlinkDialog
				// reference get the bordered rectangle.
				Rectangle display = ClientRectangle;
				display.Inflate( -BorderWidth, -BorderWidth );

				return display;
			}
		}

		/// <summary>
		/// Gets or sets the minimum size.
		/// </summary>
		/// <value>The minimum size.</value>
		public new Size MinimumSize
		{
			get { return this.minimumSize; }
			set
			{
				// Setting the current value returns before validation, so it never throws.
				if ( this.minimumSize != value )
				{
					if ( ( value.Width < 0 ) || ( value.Height < 0 ) )
					{
						throw new ArgumentOutOfRangeException( "MinimumSize" );
					}

					// The form grows to the new minimum, one dimension at a time.
					Size size = this.Size;
					if ( ( size.Width < value.Width ) || ( size.Height < value.Height ) )
					{
						this.Size = new Size( Math.Max( size.Width, value.Width ), Math.Max( size.Height, value.Height ) );
					}

					this.minimumSize = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum size.
		/// </summary>
		/// <value>The maximum size.</value>
		public new Size MaximumSize
		{
			get { return this.maximumSize; }
			set
			{
				if ( this.maximumSize != value )
				{
					if ( ( value.Width < 0 ) || ( value.Height < 0 ) )
					{
						throw new ArgumentOutOfRangeException( "MaximumSize" );
					}

					Size size = this.Size;
					// An empty maximum, including 0 by 0, removes the upper limit instead of
					// shrinking the form.
					if ( !value.IsEmpty )
					{
						if ( ( size.Width > value.Width ) || ( size.Height > value.Height ) )
						{
							// Each dimension is clamped on its own. A 300 by 300 form with a 360
							// by 250 maximum becomes 300 by 250.
							this.Size = new Size( Math.Min( size.Width, value.Width ), Math.Min( size.Height, value.Height ) );
						}
					}

					this.maximumSize = value;
				}
			}
		}

		#endregion // Public Properties

		#region Protected Properties

		/// <summary>
		/// Gets or sets the accept button.
		/// </summary>
		/// <value>The accept button.</value>
		protected ProlinkButton AcceptButton
		{
			get { return this.acceptButton; }
			set { this.acceptButton = value; }
		}

		/// <summary>
		/// Gets or sets the cancel button.
		/// </summary>
		/// <value>The cancel button.</value>
		protected ProlinkButton CancelButton
		{
			get { return this.cancelButton; }
			set { this.cancelButton = value; }
		}

		#endregion // Protected Properties

		#region Public Methods

		/// <summary>
		/// Displays form as dialog.
		/// </summary>
		/// <returns></returns>
		public new DialogResult ShowDialog()
		{
			// The keyboard is hidden before the modal loop, because base.ShowDialog does not
			// return until the dialog closes.
			Keyboard.Hide();
			return base.ShowDialog();
		}

		/// <summary>
		/// Positions the dialog.
		/// </summary>
		protected virtual void PositionDialog()
		{
			Point location = new Point();

			// Determine display rectangle.
			Rectangle displayRectangle = Screen.PrimaryScreen.WorkingArea;
			// The dialog is centred only in the area left after subtracting the keyboard's height.
			// With a working area of 480 by 640, a keyboard 200 high and a dialog of 360 by 200,
			// the location is (60, 120).
			if ( KeyboardForm.Instance.Visible )
			{
				displayRectangle.Height -= KeyboardForm.Instance.Height;
			}

			// Set location.
			location.X = displayRectangle.X + ( displayRectangle.Width - this.Width ) / 2;
			location.Y = displayRectangle.Y + ( displayRectangle.Height - this.Height ) / 2;
			this.Location = location;
		}

		/// <summary>
		/// Raises the <see cref="Form.Closing"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"/> that contains the event data. </param>
		protected override void OnClosing( CancelEventArgs e )
		{
			// The keyboard is hidden even if a Closing handler later cancels the close.
			Keyboard.Hide();

			base.OnClosing( e );
		}

		/// <summary>
		/// Raises the <see cref="Form.HandleCreated"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data. </param>
		protected override void OnHandleCreated( EventArgs e )
		{
			if ( DevicePlatform.IsWindowsEmbeddedCompact )
			{
				// On Windows Embedded Compact, this stops the system input panel from deploying
				// automatically for this window.
				NativeMethods.SHSipSetAutoDeploy( this.Handle, NativeMethods.SIP_AUTODEPLOY_STATE.DISABLE );
			}

			base.OnHandleCreated( e );
		}

		/// <summary>
		/// Raises the <see cref="Control.KeyDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"/> that contains the event data. </param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// KeyPreview is set in InitializeComponent, so keys pressed in child controls also
			// reach this method. Setting DialogResult on a modal form closes it. Enter or Escape
			// with no matching button does nothing.
			base.OnKeyDown( e );

			switch ( e.KeyCode )
			{
				case Keys.Enter:
					if ( this.acceptButton != null )
					{
						this.DialogResult = this.acceptButton.DialogResult;
					}
					break;

				case Keys.Escape:
					if ( this.cancelButton != null )
					{
						this.DialogResult = this.cancelButton.DialogResult;
					}
					break;
			}
		}

		/// <summary>
		/// Raises the <see cref="Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint( PaintEventArgs e )
		{
			// Everything is drawn to an offscreen bitmap the size of the form, and only the clip
			// rectangle is copied to the screen. OnPaintBackground is empty, so nothing is painted
			// underneath first.
			using ( Bitmap doubleBuffer = new Bitmap( this.Width, this.Height ) )
			{
				using ( Graphics doubleGraphics = Graphics.FromImage( doubleBuffer ) )
				{
					// Clear.
					doubleGraphics.Clear( this.BackColor );

					using ( Pen pen = new Pen( Color.Black ) )
					{
						// Draw border.
						doubleGraphics.DrawRectangle( pen, 0, 0, this.Width - 1, this.Height - 1 );
						// The lines below repaint the top and left edges in light grey and white.
						// Only the bottom and right edges keep the black and dark grey.
						pen.Color = Color.FromArgb( 132, 130, 132 );
						doubleGraphics.DrawRectangle( pen, 1, 1, this.Width - 3, this.Height - 3 );
						pen.Color = Color.FromArgb( 198, 195, 198 );
						doubleGraphics.DrawRectangle( pen, 2, 2, this.Width - 5, this.Height - 5 );

						doubleGraphics.DrawLines( pen, new Point[] {
								new Point(0, this.Height - 2),
								new Point(0, 0),
								new Point(this.Width - 1, 0)
							} );
						pen.Color = Color.White;
						doubleGraphics.DrawLines( pen, new Point[] {
								new Point(1, this.Height - 3),
								new Point(1, 1),
								new Point(this.Width - 2, 1)
							} );
					}

					// Wrap for client area drawing.
					// Create clip region.
					Region previousRegion = e.Graphics.Clip;

					// Determine client rectangle.
					Rectangle rectangle = this.DisplayRectangle;
					// The clip confines OnPaintClientArea to the area inside the border and to the
					// invalidated part.
					rectangle.Intersect( e.ClipRectangle );

					// Set region.
					doubleGraphics.Clip = new Region( rectangle );

					// Draw in context region.
					PaintEventArgs doubleE = new PaintEventArgs( doubleGraphics, rectangle );
					// Subclasses draw their content by overriding this method, not OnPaint.
					this.OnPaintClientArea( doubleE );

					// Restore region.
					e.Graphics.Clip = previousRegion;

					// Draw to screen.
					e.Graphics.DrawImage( doubleBuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel );
				}
			}

			// The base call comes after the copy to screen, so Paint handlers draw on top of the
			// dialog.
			base.OnPaint( e );
		}

		/// <summary>
		/// Raises the <b>PaintBackground</b> event.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
			// Prevent default system background drawing.
		}

		/// <summary>
		/// Raises the <b>PaintClient</b> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected virtual void OnPaintClientArea( PaintEventArgs e )
		{
		}

		/// <summary>
		/// Raises the <see cref="Control.Resize"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data. </param>
		protected override void OnResize( EventArgs e )
		{
			Size size = this.Size;
			if ( ( size.Width < minimumSize.Width ) || ( size.Height < minimumSize.Height ) )
			{
				// Setting Size here raises OnResize again. That second pass finds the size already
				// in range.
				this.Size = new Size( Math.Max( size.Width, minimumSize.Width ), Math.Max( size.Height, minimumSize.Height ) );
			}
			if ( !maximumSize.IsEmpty )
			{
				if ( ( size.Width > maximumSize.Width ) || ( size.Height > maximumSize.Height ) )
				{
					this.Size = new Size( Math.Min( size.Width, maximumSize.Width ), Math.Min( size.Height, maximumSize.Height ) );
				}
			}

			// The dialog is re-centred after every resize, so callers never need to set Location
			// themselves.
			PositionDialog();

			base.OnResize( e );
		}

		#endregion // Public Methods

		#region Event Handlers

		/// <summary>
		/// Handles the keyboard being hidden.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Keyboard_Hidden( object sender, EventArgs e )
		{
			// The dialog is re-centred over the larger free area once the keyboard is gone.
			PositionDialog();
		}

		/// <summary>
		/// Handles the keyboard being shown.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Keyboard_Shown( object sender, EventArgs e )
		{
			// The dialog is re-centred above the keyboard.
			PositionDialog();
		}

		#endregion // Event Handlers

		/// <summary>
		/// Resets the maximum size.
		/// </summary>
		private void ResetMaximumSize()
		{
			this.MaximumSize = Size.Empty;
		}

		/// <summary>
		/// Resets the minimum size.
		/// </summary>
		private void ResetMinimumSize()
		{
			this.MinimumSize = Size.Empty;
		}

		/// <summary>
		/// Determines whether to serialize the maximum size.
		/// </summary>
		/// <returns>true if should be serialized, false otherwise.</returns>
		private bool ShouldSerializeMaximumSize()
		{
			return ( this.maximumSize != Size.Empty );
		}

		/// <summary>
		/// Determines whether to serialize the minimum size.
		/// </summary>
		/// <returns>true if should be serialized, false otherwise.</returns>
		private bool ShouldSerializeMinimumSize()
		{
			return ( this.minimumSize != Size.Empty );
		}

		#region Generated Code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if disposing</param>
		protected override void Dispose( bool disposing )
		{
			// The handlers are removed whether or not disposing is true.
			Keyboard.Hidden -= new EventHandler( Keyboard_Hidden );
			Keyboard.Shown -= new EventHandler( Keyboard_Shown );

			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Initializes the components.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DialogBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size( 360, 200 );
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Name = "DialogBase";
			this.ResumeLayout( false );
		}

		#endregion // Generated Code
	}
}
