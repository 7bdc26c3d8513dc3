using System; // docgen-force-dependency
using System.Windows.Forms; // docgen-force-dependency
using System.ComponentModel; // docgen-force-dependency
using System.Drawing; // docgen-force-dependency
using Dorvodor.CE.Windows.Forms; // docgen-force-dependency

namespace Dorvodor.Prolink.Controls {
	/// <summary>
	/// Represents a control that draws a gradient background
	/// </summary>
	public class GradientLabel : LabelEx {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes of all components within this control
        /// </summary>
        /// <param name="disposing">Specifies whether or not the components should be disposed</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Standard method to instantiate all components included in this class
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        private Color startColor;
        private Color endColor;

        private Dorvodor.CE.Drawing.FillDirection fillDirection;

		/// <summary>
		/// Create a new instance of GradientLabel
		/// </summary>
        public GradientLabel() {
            InitializeComponent();

            // Color.Empty marks a color as unset, and the gradient needs both colors set. A
            // transparent color from FromArgb does not compare equal to Color.Empty.
            startColor = Color.Empty;
            endColor = Color.Empty;

			fillDirection = Dorvodor.CE.Drawing.FillDirection.LeftToRight;
        }

		/// <summary>
		/// Get or set the color at the start of the gradient
		/// </summary>
		public Color StartColor {
			get { return startColor; }
			set {
				if (startColor != value) {
					startColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Get or set the color at the end of the gradient
		/// </summary>
		public Color EndColor {
			get { return endColor; }
			set {
				if (endColor != value) {
					endColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Get or set the direction in which the gradient is drawn
		/// </summary>
		public Dorvodor.CE.Drawing.FillDirection FillDirection {
			get { return fillDirection; }
			set {
				// Values outside the enum throw even when they equal the current value, because
				// validation comes before the change check.
				if (!Enum.IsDefined(typeof(Dorvodor.CE.Drawing.FillDirection), value)) {
					throw new ArgumentOutOfRangeException("value");
				}
				if (fillDirection != value) {
					fillDirection = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Paint the background of this label
		/// </summary>
		/// <param name="g">Graphics object used to draw</param>
		protected override void OnDrawBackground(Graphics g) {
			// When either color is unset, the label falls back to the base background.
			if (startColor != Color.Empty && endColor != Color.Empty) {
				Dorvodor.CE.Drawing.GraphicsEx.DrawGradient(g, ClientRectangle, startColor, endColor, fillDirection);
			}
			else {
				base.OnDrawBackground(g);
			}
		}

		/// <summary>
		/// The designer finds these Reset and ShouldSerialize pairs by name, so they work while
		/// private. Their defaults must match the constructor's values.
		/// </summary>
		private void ResetEndColor() {
			EndColor = Color.Empty;
		}

		private bool ShouldSerializeEndColor() {
			return endColor != Color.Empty;
		}

		private void ResetStartColor() {
			StartColor = Color.Empty;
		}

		private bool ShouldSerializeStartColor() {
			return startColor != Color.Empty;
		}

		private void ResetFillDirection() {
			FillDirection = Dorvodor.CE.Drawing.FillDirection.LeftToRight;
		}

		private bool ShouldSerializeFillDirection() {
			return fillDirection != Dorvodor.CE.Drawing.FillDirection.LeftToRight;
		}
	}
}
