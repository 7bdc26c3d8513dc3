/*
 * Shows a single message, drawn word-wrapped and centered, filling the whole view, with one shell
 * button whose action and text the caller sets. Each paint draws the text into an off-screen
 * bitmap and copies the invalidated part to the screen. When the view is activated it looks for
 * the nearest control in its parent chain that implements IButtonSupporter and asks it to refresh
 * the buttons, so they reflect this view's IButtonSupport values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Controls;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class RepairConnectMessageView :
        ProlinkView, Interfaces.IButtonSupport
    {
        public RepairConnectMessageView()
        {
            InitializeComponent();
        }

        private string message;

        public string Message
        {
            get { return message; }
            // Invalidate schedules a repaint so the new text appears; nothing else redraws the
            // view.
            set { message = value;  Invalidate(); }
        }

        public override void OnActivated()
        {
            Dorvodor.Prolink.Shell.Interfaces.IButtonSupporter buttonSupporter = FindButtonSupporter(this);
            if (buttonSupporter != null)
            {
                buttonSupporter.UpdateButtons();
            }

            base.OnActivated();
        }

        /// <summary>
        /// The search starts with the control itself, then follows Parent upward and returns the
        /// first match. It returns null once the chain runs out.
        /// </summary>
        private static Dorvodor.Prolink.Shell.Interfaces.IButtonSupporter FindButtonSupporter(Control control)
        {
            if (control == null)
            {
                return null;
            }

            Dorvodor.Prolink.Shell.Interfaces.IButtonSupporter support = control as Dorvodor.Prolink.Shell.Interfaces.IButtonSupporter;
            if (support != null)
            {
                return support;
            }

            return FindButtonSupporter(control.Parent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A new bitmap the size of the view is made on every paint, so text is never drawn
            // straight onto the screen. Only the clip rectangle is copied across.
            using (Bitmap bufferBitmap = new Bitmap(this.Width, this.Height))
            {
                using (Graphics bufferGraphics = Graphics.FromImage(bufferBitmap))
                {
                    bufferGraphics.Clear(this.BackColor);
                    TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter;
                    Rectangle rect = this.ClientRectangle;
                    // Shrinks the text area 15 px on each side horizontally: a 700 px wide view
                    // wraps text within x 15 to 685.
                    rect.Inflate(-15, 0);
                    TextRenderer.DrawText(bufferGraphics, this.Message, this.Font, rect, this.ForeColor, flags);

                    e.Graphics.DrawImage(bufferBitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty because OnPaint already fills every pixel it copies with BackColor through
        /// the buffer.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do nothing.
        }

		#region IButtonSupport

        public bool BackButtonVisible { get { return false; } }
        /// <summary>
        /// Only Button1 is configurable, and it is always enabled. Button2 has no action or text,
        /// and the back button stays hidden.
        /// </summary>
        public Action Button1Action { get; set; }
		public bool Button1Enabled { get { return true; } }
        public string Button1Text { get; set; }
		public Action Button2Action { get { return null; } }
		public bool Button2Enabled { get { return false; } }
		public string Button2Text { get { return null; } }

		#endregion
	}
}
