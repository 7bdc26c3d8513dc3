/*
 * A text label control that paints its own text instead of relying on a native label. It builds
 * text format flags from the alignment and ellipsis settings and hands them to the Dorvodor
 * TextRenderer. At runtime, painting goes into an off-screen bitmap that is then copied to the
 * screen; in design mode, it draws straight onto the paint surface. Each property setter repaints
 * only when the value really changes, and changes to size, text and enabled state also trigger a
 * repaint. The border style is applied by changing window style bits on the control's handle.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using Dorvodor.CE.Windows.Win32;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkLabel : Control
    {
        /// <summary>
        /// Backing fields read by OnDraw and the border logic; textAlign and borderStyle are also
        /// checked by the ShouldSerialize methods against the defaults set in the constructor.
        /// </summary>
        private BorderStyle borderStyle;
        private ContentAlignmentEx textAlign;
        private bool autoEllipsis;

        /// <summary>
        /// Only assigned by InitializeComponent and only disposed in Dispose.
        /// </summary>
        private IContainer components;

        public ProlinkLabel()
        {
            // Sets TopLeft and None, the same defaults that ResetTextAlign, ResetBorderStyle and
            // the ShouldSerialize methods treat as unchanged.
            textAlign = ContentAlignmentEx.TopLeft;
            BorderStyle = BorderStyle.None;
            TabStop = false;
        }

        public bool AutoEllipsis
        {
            get { return autoEllipsis; }
            set
            {
                // Skipping equal values avoids a needless repaint.
                if (autoEllipsis != value)
                {
                    autoEllipsis = value;
                    Invalidate();
                }
            }
        }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }

            set
            {
                if (borderStyle != value)
                {
                    borderStyle = value;

                    // Each case passes the 0x800000 style bit and WS_EX_CLIENTEDGE in either the
                    // first or second argument: None puts both in the first, Fixed3D puts 0x800000
                    // first and client edge second, and FixedSingle does the reverse.
                    switch (borderStyle)
                    {
                        case BorderStyle.Fixed3D:
                            Win32Window.UpdateWindowStyle(Handle, 0x800000, 0);
                            Win32Window.UpdateWindowStyleExtended(Handle, 0,
                                                                  (int)WindowStyleExtended.WS_EX_CLIENTEDGE);
                            break;

                        case BorderStyle.FixedSingle:
                            Win32Window.UpdateWindowStyle(Handle, 0, 0x800000);
                            Win32Window.UpdateWindowStyleExtended(Handle,
                                                                  (int)WindowStyleExtended.WS_EX_CLIENTEDGE, 0);
                            break;

                        case BorderStyle.None:
                            Win32Window.UpdateWindowStyle(Handle, 0x800000, 0);
                            Win32Window.UpdateWindowStyleExtended(Handle,
                                                                  (int)WindowStyleExtended.WS_EX_CLIENTEDGE, 0);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Declared with new, so the repaint only happens when the property is set through a
        /// ProlinkLabel reference; setting it through a Control reference goes straight to the base
        /// property.
        /// </summary>
        public new Font Font
        {
            get { return base.Font; }

            set
            {
                if (!Font.Equals(value))
                {
                    base.Font = value;
                    Invalidate();
                }
            }
        }

        public new Color ForeColor
        {
            get { return base.ForeColor; }

            set
            {
                if (!ForeColor.Equals(value))
                {
                    base.ForeColor = value;
                    Invalidate();
                }
            }
        }

        public ContentAlignmentEx TextAlign
        {
            get { return textAlign; }

            set
            {
                if (textAlign != value)
                {
                    textAlign = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Public, and usable with any Graphics; it clears the whole surface to BackColor before
        /// drawing, so it needs no separate background erase.
        /// </summary>
        public void OnDraw(Graphics graphics)
        {
            graphics.Clear(BackColor);

            // Insets the text by one pixel on every side, e.g. a 100x20 client area gives the
            // rectangle (1,1,98,18).
            Rectangle bounds = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 2,
                                             ClientRectangle.Height - 2);
            Color foreColor = Enabled ? ForeColor : SystemColors.GrayText;
            TextFormatFlags textFormatFlags = TextFormatFlags.NoPrefix;

            // Ellipsis and word wrapping are exclusive: with AutoEllipsis the text stays on one
            // line and is cut with an ellipsis, otherwise it wraps.
            if (autoEllipsis)
            {
                textFormatFlags |= TextFormatFlags.EndEllipsis;
            }
            else
            {
                textFormatFlags |= TextFormatFlags.WordBreak;
            }

            // Maps each of the nine alignments to one vertical and one horizontal flag; a value
            // outside these cases adds no alignment flag, leaving only NoPrefix plus the wrap or
            // ellipsis flag.
            switch (textAlign)
            {
                case ContentAlignmentEx.TopLeft:
                    textFormatFlags |= TextFormatFlags.Top | TextFormatFlags.Left;
                    break;

                case ContentAlignmentEx.TopCenter:
                    textFormatFlags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
                    break;

                case ContentAlignmentEx.TopRight:
                    textFormatFlags |= TextFormatFlags.Top | TextFormatFlags.Right;
                    break;

                case ContentAlignmentEx.MiddleLeft:
                    textFormatFlags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
                    break;

                case ContentAlignmentEx.MiddleCenter:
                    textFormatFlags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                    break;

                case ContentAlignmentEx.MiddleRight:
                    textFormatFlags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
                    break;

                case ContentAlignmentEx.BottomLeft:
                    textFormatFlags |= TextFormatFlags.Bottom | TextFormatFlags.Left;
                    break;

                case ContentAlignmentEx.BottomCenter:
                    textFormatFlags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;

                case ContentAlignmentEx.BottomRight:
                    textFormatFlags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
            }

            TextRenderer.DrawText(graphics, Text, Font, bounds, foreColor, textFormatFlags);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The text colour depends on Enabled, so the control must be redrawn.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A new bitmap the size of the whole control is created and disposed on every paint.
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Graphics onDrawGraphics = e.Graphics;

                    // Outside design mode, or when there is no site, drawing goes to the bitmap;
                    // in design mode, OnDraw paints directly on e.Graphics and the bitmap stays
                    // unused.
                    if (this.Site == null || !this.Site.DesignMode)
                    {
                        onDrawGraphics = graphics;
                    }

                    OnDraw(onDrawGraphics);

                    if (this.Site == null || !this.Site.DesignMode)
                    {
                        // Copies only the clip rectangle, using the same rectangle for source and
                        // destination, so bitmap pixels land at their own client coordinates.
                        e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                    }
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty so the background is not erased separately; OnDraw clears to BackColor
        /// itself, and at runtime the screen is updated in one image copy.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // The text rectangle and wrapping depend on the client size, so any resize needs a
            // full redraw.
            Invalidate();
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// ResetBorderStyle, ResetTextAlign and the ShouldSerialize methods follow the designer
        /// naming pattern, which finds them by name even though they are private.
        /// </summary>
        private void ResetBorderStyle()
        {
             BorderStyle = BorderStyle.None;
        }

        private void ResetTextAlign()
        {
            TextAlign = ContentAlignmentEx.TopLeft;
        }

        private bool ShouldSerializeBorderStyle()
        {
            return borderStyle != BorderStyle.None;
        }

        private bool ShouldSerializeTextAlign()
        {
            return textAlign != ContentAlignmentEx.TopLeft;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, and only if
            // InitializeComponent created it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
