using System;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Abstract base class for Prolink buttons
    /// </summary>
    public abstract partial class ProlinkButtonBase : Control
    {
        private bool mouseDown;
        private DialogResult dialogResult;
        private Image image;
        private Size size;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProlinkButtonBase"/> class.
        /// </summary>
        protected ProlinkButtonBase()
        {
            InitializeComponent();
            this.dialogResult = DialogResult.None;

        }

        /// <summary>
        /// Gets or sets the dialog result for this button
        /// </summary>
        /// <value>The dialog result.</value>
        public DialogResult DialogResult
        {
            get { return this.dialogResult; }
            set
            {
                if (this.dialogResult != value)
                {
                    // Only values defined in DialogResult are accepted, so a cast such as
                    // (DialogResult)99 throws. The check runs only on a change, and the stored
                    // value is always a defined one.
                    if (!Enum.IsDefined(typeof(DialogResult), value))
                    {
                        throw new ArgumentOutOfRangeException("value");
                    }
                    this.dialogResult = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the image for the button
        /// </summary>
        /// <value>The image.</value>
        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                if (this.image != value)
                {
                    this.image = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the button is currently pressed
        /// </summary>
        /// <value><c>true</c> if this button is currently pressed; otherwise, <c>false</c>.</value>
        internal bool MouseIsDown
        {
            get { return this.mouseDown; }
        }

        /// <summary>
        /// Generates a Click event for the control.
        /// </summary>
        public void PerformClick()
        {
            // A disabled button raises no Click and leaves the form's DialogResult untouched.
            if (!Enabled)
            {
                return;
            }

            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Performs the click with an animated press.
        /// </summary>
        /// <param name="duration">The duration.</param>
        public void PerformAnimatedClick(int duration)
        {
            if (!Enabled)
            {
                return;
            }

            // This is a synthesised left-button press at the control origin, so OnMouseDown sets
            // the pressed state and focuses the button.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

            OnMouseDown(e);
            // Flushes any pending paint so the pressed look is on screen before the thread sleeps.
            Update();

            // Blocks the UI thread for duration milliseconds, and no messages are processed
            // meanwhile. A negative value other than -1 makes Thread.Sleep throw.
            Thread.Sleep(duration);

            // Click fires while the button is still drawn pressed. OnMouseUp afterwards clears
            // mouseDown and repaints.
            OnClick(EventArgs.Empty);

            OnMouseUp(e);

        }

        /// <summary>
        /// Raises the Click event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnClick(EventArgs e)
        {
            // The result goes only to a top-level Form and only when it is not None, so a None
            // button leaves the form's current DialogResult unchanged. It is set before the Click
            // handlers run.
            Form f = this.TopLevelControl as Form;

            if (f != null)
            {
                if (this.dialogResult != DialogResult.None)
                {
                    f.DialogResult = this.dialogResult;
                }
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Raises a click event for the button when it is double clicked.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            // This calls base.OnClick, so the second tap of a double tap raises Click, not
            // DoubleClick, and skips the DialogResult assignment in OnClick.
            base.OnClick(e);
        }

        /// <summary>
        /// Called when the enabled state of the control changes.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Invalidate();
        }

        /// <summary>
        /// Called when the control has received focus.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Called the the control lost focus.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button enters the pressed state, while OnMouseUp clears it for any
            // button.
            if (e.Button == MouseButtons.Left)
            {
                this.mouseDown = true;

                // focus this button when we get the mouse down
                if (!this.Focused)
                {
                    this.Focus();
                }

                // Force an immediate repaint. This is needed to allow the button to be disabled
                // via the MouseDown or Click events and still be updated immediately.
                Refresh();
            }
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.mouseDown = false;
            Invalidate();
        }

        /// <summary>
        /// Raises the paint event for the control.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // In the designer the button draws straight to the screen. At run time it is composed
            // in an off-screen bitmap the size of the control, and only the clip rectangle is
            // copied to the screen.
            Bitmap bitmap = null;
            Graphics graphics = null;

            //  check whether or not we are running in the Visual Studio designer
            if (this.Site != null && this.Site.DesignMode)
            {
                graphics = e.Graphics;
            }
            else
            {
                // create a bitmap to paint to before drawing to the
                // display to maintain image quality
                bitmap = new Bitmap(this.Width, this.Height);

                // create a graphics object for drawing to the bitmap
                graphics = Graphics.FromImage(bitmap);
            }

            // draw to the bitmap
            this.OnPaintButton(new PaintEventArgs
                (graphics, e.ClipRectangle));

            if (bitmap != null)
            {
                // draw the bitmap to the display
                e.Graphics.DrawImage(bitmap,
                    e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);

                // Only the bitmap's graphics is disposed here, because e.Graphics belongs to the
                // caller.
                graphics.Dispose();
                bitmap.Dispose();
            }

            // Paint handlers run after the button has been drawn, so they draw on top of it.
            base.OnPaint(e);
        }


        /// <summary>
        /// Called when the button needs to be painted.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected virtual void OnPaintButton(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Called when the paint background is called.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do nothing, this will prevent the flickering when the background is repainted.
        }

        /// <summary>
        /// Raises the <see cref="Control.Resize" /> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        /// <remarks>
        /// When the width or height changes, the control is invalidated and
        /// <see cref="OnResizeButton"/> is called.
        /// </remarks>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // size holds the last handled dimensions and starts at 0 by 0. A Resize with unchanged
            // width and height does not reach OnResizeButton. Before the handle exists the size is
            // left to OnHandleCreated: a region made then would create the window outside its
            // parent's.
            if (this.IsHandleCreated && (this.Width != size.Width || this.Height != size.Height))
            {
                size.Width = this.Width;
                size.Height = this.Height;

                this.Invalidate();

                this.OnResizeButton(EventArgs.Empty);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            size = this.Size;
            this.OnResizeButton(EventArgs.Empty);
        }

        /// <summary>
        /// Called when the button is resized.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnResizeButton(EventArgs e)
        {
        }

        /// <summary>
        /// Called when the text of the control has been changed.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }


        /// <summary>
        /// The Windows Forms designer finds ResetX and ShouldSerializeX methods by name through
        /// reflection, so these can stay private but must keep these names.
        /// </summary>
        private void ResetDialogResult()
        {
            this.DialogResult = DialogResult.None;
        }



        private void ResetImage()
        {
            Image = null;
        }

        private bool ShouldSerializeDialogResult()
        {
            return this.dialogResult != DialogResult.None;
        }


        private bool ShouldSerializeImage()
        {
            return this.image != null;
        }
    }
}
