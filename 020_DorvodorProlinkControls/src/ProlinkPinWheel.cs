/*
 * Busy indicator that cycles through eight frames. A 250 ms timer advances the frame index, wraps
 * it from 7 back to 0 and invalidates the control. OnPaint fills an off-screen bitmap with the
 * back colour, draws the current frame on it and copies the clipped area to the screen. Frames are
 * loaded only when the platform is not Win32NT, so on Win32NT only the background is painted.
 * StartAnimation and StopAnimation only enable or disable the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.Prolink.Controls
{
	public class ProlinkPinWheel : Control
	{
		private Dorvodor.IQ.AlphaControls.AlphaImage[] waitingImages;
		private Size waitingSize;
		private int waitingStep;
		private Bitmap buffer;

		public ProlinkPinWheel()
		{
			this.InitializeComponent();

			waitingImages = new AlphaImage[8];

			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				waitingImages[0] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 1.png");
				waitingImages[1] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 2.png");
				waitingImages[2] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 3.png");
				waitingImages[3] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 4.png");
				waitingImages[4] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 5.png");
				waitingImages[5] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 6.png");
				waitingImages[6] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 7.png");
				waitingImages[7] = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.Waiting 8.png");
			}

			this.waitingSize = Properties.Resources.Waiting_1.Size;
			this.TabStop = false;
		}

		public void StartAnimation()
		{
			timerUpdate.Enabled = true;
		}

		public void StopAnimation()
		{
			timerUpdate.Enabled = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (Graphics g = Graphics.FromImage(buffer))
			using (Brush brush = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(brush, ClientRectangle);

				// The frames exist only on Windows CE (see the constructor), as in ProlinkPinWheelWithText.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					if (waitingImages[waitingStep] != null)
				{
					waitingImages[waitingStep].Draw(g, ClientRectangle);
				}
				}

				// The clip rectangle serves as both source and destination because the buffer and
				// the control share coordinates.
				e.Graphics.DrawImage(buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
			}

			base.OnPaint(e);
		}

		/// <summary>
		/// Left empty so the background is painted only into the buffer in OnPaint, with no
		/// separate erase on screen.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnParentChanged(EventArgs e)
		{
			if (Parent != null)
			{
				// Takes the parent's colour, which OnPaint uses to fill behind the frame.
				this.BackColor = Parent.BackColor;
			}

			base.OnParentChanged(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			if (buffer != null)
			{
				buffer.Dispose();
			}

			// Math.Max keeps the bitmap at least 1x1, because Bitmap rejects a zero width or
			// height.
			buffer = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
		}

		private void OnTimerUpdateTick(object sender, EventArgs e)
		{
			waitingStep++;

			// Eight is the length of waitingImages, so the index stays in range 0 to 7.
			if (waitingStep == 8)
			{
				waitingStep = 0;
			}

			Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (buffer != null)
				{
					buffer.Dispose();
				}

				// Frames are null on Win32NT, so each one is checked before it is disposed.
				foreach (AlphaImage image in waitingImages)
				{
					if (image != null)
					{
						image.Dispose();
					}
				}
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.timerUpdate = new System.Windows.Forms.Timer();

			this.SuspendLayout();

			this.timerUpdate.Interval = 250;
			this.timerUpdate.Tick += new System.EventHandler(this.OnTimerUpdateTick);

			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Timer timerUpdate;
	}
}
