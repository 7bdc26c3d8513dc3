using System.Windows.Forms; // docgen-force-dependency
using System.Drawing; // docgen-force-dependency

namespace Dorvodor.Prolink.Controls {
	/// <summary>
	/// Represents a container whose children are laid out in a vertical list that is scrollable
	/// </summary>
	public class ControlList : ContainerControl  {
		/// <summary>
		/// Gap in pixels between the edges and the text drawn while the list is empty.
		/// </summary>
		private const int Padding = 10;
		/// <summary>
		/// Sum of the children's heights, kept in step by Add, Remove, Clear and RelocateControls
		/// and read by every scroll check.
		/// </summary>
		private int totalControlHeight;
		/// <summary>
		/// Offset added to each child's Top. It is normally zero or negative, and zero means the
		/// first child sits at the top edge.
		/// </summary>
		private int vScrollLocation;
		private int vScrollChange = 20;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Create a new instance of ControlList
		/// </summary>
		public ControlList() {
			InitializeComponent();
			vScrollChange = 20;
			vScrollLocation = 0;
		}

		/// <summary>
		/// Set the text shown when the list holds no controls
		/// </summary>
		public override string Text {
			set {
				base.Text = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Change scrolling amount by pixel
		/// </summary>
		public int VScrollChange {
			get { return vScrollChange; }
			set { vScrollChange = value; }
		}

        /// <summary>
        /// Overwrites how the control will store child controls
        /// </summary>
        /// <returns>A ControlCollection representing a collection of Control</returns>
        protected override Control.ControlCollection CreateControlsInstance() {
            // Routing Add, Remove and Clear through the nested collection keeps totalControlHeight
            // and vScrollLocation in step with the children.
            return new ControlList.ControlCollection(this);
        }

		/// <summary>
		/// Redraws the ControlList after it has been enabled/disabled
		/// </summary>
		/// <param name="e">Standard event arguments</param>
		protected override void OnEnabledChanged(System.EventArgs e) {
			Invalidate();
			base.OnEnabledChanged(e);
		}

        /// <summary>
        /// Draw text if no controls have been drawn.
        /// </summary>
        /// <param name="e">Standard event arguments</param>
		protected override void OnPaint(PaintEventArgs e) {
			// The Text placeholder is painted only while there are no children, in gray when the
			// list is disabled.
			if (Controls.Count <= 0) {
				Color color = this.Enabled ? this.ForeColor : SystemColors.GrayText;
				
				using (SolidBrush brush = new SolidBrush(color)) {
					e.Graphics.DrawString(Text, Font, brush, Padding, Padding);
				}
			}

			base.OnPaint(e);
		}

		/// <summary>
		/// Relocate children controls when resized
		/// </summary>
		/// <param name="e">Standard event arguments</param>
		protected override void OnResize(System.EventArgs e) {
			base.OnResize(e);
						
			// Runs after the base handler so children are stretched to the new width and
			// restacked.
			RelocateControls();			
		}

        /// <summary>
        /// This method repositions all the controls positioned on this control
        /// </summary>
		public void RelocateControls() {
			int newTop = 0;
			// This check uses the total stored by the previous layout or by Add/Remove. When
			// everything fits, scrolling is dropped so the list starts at the top.
			if (this.totalControlHeight <= this.Height) {
				this.vScrollLocation = 0;
			}
			SuspendLayout();
			foreach (Control control in Controls) {		
				// Children are stacked in collection order with no gap. With a scroll of -40 and
				// heights 30 and 50, they land at -40 and -10.
				control.Top = newTop + this.vScrollLocation;
				control.Width = this.Width;

				newTop = newTop + control.Height;
			}
			ResumeLayout();
			this.totalControlHeight = newTop;
		}

        /// <summary>
        /// Scrolls the contained controls up
        /// </summary>
		public void ScrollUp() {
			// Same guard as CanScrollUp.
			if (this.vScrollLocation < 0 && this.totalControlHeight > this.Height) {
				int step = this.vScrollChange;
				// The step is shortened so the offset never rises above zero. With an offset of
				// -15 and a step of 20, the step becomes 15 and the offset 0.
				if (this.vScrollLocation + step > 0) {
					step = -this.vScrollLocation;
				}
				SuspendLayout();
				foreach (Control control in Controls) {
					// The compound assignment moves Top once, and Location then reapplies that
					// same value. A Top of 40 with a step of 20 ends at 60, not 80.
					control.Location = new System.Drawing.Point (control.Left, control.Top += step);
				}
				ResumeLayout();
				this.vScrollLocation = this.vScrollLocation + step;
			}
		}

        /// <summary>
        /// Scrolls the contained controls down
        /// </summary>
		public void ScrollDown() {
			// Same guard as CanScrollDown. The full step is taken whenever any content remains
			// below the bottom edge.
			if (this.totalControlHeight + this.vScrollLocation > this.Height) {
				int step = this.vScrollChange;

				SuspendLayout();
				foreach (Control control in Controls) {
					control.Location = new System.Drawing.Point (control.Left, control.Top -= step);
				}
				ResumeLayout();
				this.vScrollLocation = this.vScrollLocation - step;
			}
		}

        /// <summary>
        /// Determines if the control can scroll further up
        /// </summary>
        /// <returns>True if scroll location is less than 0, AND the height of all child controls is greater 
        /// than that of this control</returns>
		public bool CanScrollUp() {
			if (this.vScrollLocation < 0 && this.totalControlHeight > this.Height) {
				return true;
			}
			return false;
		}

        /// <summary>
        /// Determines if the control can scroll further down
        /// </summary>
        /// <returns>True if the total height of all child controls + scroll location is greater than
        /// the height of this control</returns>
		public bool CanScrollDown() {
			if (this.totalControlHeight + this.vScrollLocation > this.Height) {
				return true;
			}
			return false;
		}

        /// <summary>
        /// Raised by the nested collection after a control has been added and placed.
        /// </summary>
        public event Dorvodor.CE.Windows.Forms.ControlEventHandler ControlAdded;

        protected virtual void OnControlAdded(Dorvodor.CE.Windows.Forms.ControlEventArgs e) {
            if (ControlAdded != null) {
                ControlAdded(this, e);
            }
        }

        /// <summary>
        /// Raised after the control has left the collection, before the remaining children are
        /// restacked.
        /// </summary>
        public event Dorvodor.CE.Windows.Forms.ControlEventHandler ControlRemoved;

        protected virtual void OnControlRemoved(Dorvodor.CE.Windows.Forms.ControlEventArgs e) {
            if (ControlRemoved != null) {
                ControlRemoved(this, e);
            }
        }


        /// <summary>
        /// Release unmanaged resources by calling Dispose on all components the class contains
        /// </summary>
        /// <param name="disposing">Tells the method if it should release the unmanaged resources</param>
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
		#endregion

        /// <summary>
        /// Represents a collection of controls
        /// </summary>
        private class ControlCollection : Control.ControlCollection {

            private ControlList owner;

            /// <summary>
            /// Initializes a new instance of the ControlCollection class.
            /// </summary>
            /// <param name="owner">The Control that owns the control collection</param>
            public ControlCollection(ControlList owner)
                : base(owner) {
                if (owner == null) {
                    throw new System.ArgumentNullException("owner");
                }
                this.owner = owner;
            }

            /// <summary>
            /// Adds a child control to the collection
            /// </summary>
            /// <param name="value">The control to add</param>
            public override void Add(System.Windows.Forms.Control value) {
                // Null and already contained controls are ignored without raising ControlAdded.
                if ((value != null) && !this.Contains(value)) {
                    // Anchoring to both sides keeps the child's width tied to the list's width.
                    value.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    // The new control goes directly below the last one, shifted by the current
                    // scroll. A total of 100 with a scroll of -40 gives a Top of 60.
                    value.Bounds = new System.Drawing.Rectangle(0, this.owner.totalControlHeight + this.owner.vScrollLocation, 
                        this.owner.Width, value.Height);
                    this.owner.totalControlHeight += value.Height;
                    base.Add(value);
                    this.owner.OnControlAdded(new Dorvodor.CE.Windows.Forms.ControlEventArgs(value));
                }
            }

            public override void Clear() {
                base.Clear();
                // Only the bookkeeping is reset here; no relayout follows.
                this.owner.totalControlHeight = 0;
                this.owner.vScrollLocation = 0;
            }

            /// <summary>
            /// Removes a control from the collection
            /// </summary>
            /// <param name="value">The control to remove</param>
            public override void Remove(System.Windows.Forms.Control value) {
                // Controls parented elsewhere are ignored.
                if ((value != null) && (value.Parent == this.owner)) {
                    base.Remove(value);
                    this.owner.totalControlHeight -= value.Height;

                    // The offset moves toward zero by the removed height and is capped at zero.
                    // -30 with a height of 50 gives 0, and -80 gives -30.
                    if (this.owner.vScrollLocation < 0) {
                        int addedHeight = this.owner.vScrollLocation + value.Height;                        

                        if (addedHeight > 0) {
                            this.owner.vScrollLocation = 0;
                        }
                        else {
                            this.owner.vScrollLocation += value.Height;
                        }
                    }
                    
                    this.owner.OnControlRemoved(new Dorvodor.CE.Windows.Forms.ControlEventArgs(value));
                    // Closes the gap left by the removed control.
                    this.owner.RelocateControls();
                }
            }
        }
	}
}
