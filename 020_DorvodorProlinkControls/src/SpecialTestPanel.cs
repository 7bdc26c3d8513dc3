using System.Windows.Forms; // docgen-force-dependency
using System.Drawing; // docgen-force-dependency

namespace Dorvodor.Prolink.Controls {

	/// <summary>
	/// Represents a ContainerControl with a blue title bar and gray border for Prolink special tests
	/// </summary>
	public class SpecialTestPanel : ContainerControl {
		private const int BorderWidth = 3;
		private const int HeadingHeight = 30;

	    private System.ComponentModel.IContainer components;

	    /// <summary>
		/// Create a new instance of SpecialTestPanel
		/// </summary>
		public SpecialTestPanel() {
			InitializeComponent();
		}
		
		private Rectangle HeadingBounds {
			get {
				Rectangle clientArea = ClientRectangle;
				// The heading is inset by the border on the left, right and top. A 200-wide client
				// gives (3, 3, 194, 30).
				return new Rectangle(clientArea.X + BorderWidth, ClientRectangle.Y + BorderWidth, ClientRectangle.Width - BorderWidth - BorderWidth, HeadingHeight);
			}
		}

		/// <summary>
		/// Change the text in the titlebar of this panel
		/// </summary>
		public override string Text {
			set {
				if (base.Text != value) {
					base.Text = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Paint this control
		/// </summary>
		/// <param name="e">Parameters for the event</param>
		protected override void OnPaint(PaintEventArgs e) {
			using (Pen pen = new Pen(Color.Gray)) {
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(156, 190, 255))) {
					// The whole control is drawn into a bitmap of its current size. Only the clip
					// area is then copied, so partial repaints stay consistent.
					using (Bitmap image = new Bitmap(Width, Height)) {
						using (Graphics offscreen = Graphics.FromImage(image)) {
							// Clearing to BackColor replaces the background that OnPaintBackground
							// skips.
							offscreen.Clear(BackColor);

							Rectangle headingBounds = HeadingBounds;
							offscreen.FillRectangle(brush, headingBounds);
							if (Text.Length > 0) {
								SizeF sizeF = offscreen.MeasureString(Text, Font);
								// The brush is reused for the text, so this must follow the
								// heading fill.
								brush.Color = ForeColor;
								// The text is centred in the heading. Text 80 wide in a 194-wide
								// heading starts at 3 + 57 = 60.
								offscreen.DrawString(Text, Font, brush, headingBounds.X + (headingBounds.Width - sizeF.Width) / 2, headingBounds.Y + (headingBounds.Height - sizeF.Height) / 2);
							}
							offscreen.DrawLine(pen, headingBounds.X, headingBounds.Bottom, headingBounds.Right, headingBounds.Bottom);					

							// The width is raised only after the heading line, so that line stays
							// one pixel wide.
							pen.Width = BorderWidth;
							// A pen of width 3 straddles its path. Integer division gives an inset
							// of 1, which keeps the stroke inside the client area.
							int halfWidth = BorderWidth / 2;
							offscreen.DrawRectangle(pen, ClientRectangle.X + halfWidth, ClientRectangle.Y + halfWidth, ClientRectangle.Width - BorderWidth, ClientRectangle.Height - BorderWidth);
							e.Graphics.DrawImage(image, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
						}
					}
				}
			}
		}

		/// <summary>
		/// Prevents this control from painting the background, which causes flickering
		/// </summary>
		/// <param name="e">Parameters for the event</param>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}

		/// <summary>
		/// When resized, repaint this control
		/// </summary>
		/// <param name="e">Parameters for the event</param>
		protected override void OnResize(System.EventArgs e) {
			// Invalidating on resize redraws the whole image, because the heading and border
			// depend on the size.
			Invalidate();
			base.OnResize(e);
		}

		/// <summary>
		/// Free any resources used by this control
		/// </summary>
		/// <param name="disposing">Indicates whether the control is being disposed</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
	    private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
		#endregion
	}
}
