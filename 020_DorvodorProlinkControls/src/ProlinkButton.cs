/*
 * A button drawn by ProlinkButtonRenderer, adding an optional AlphaImage, a second line of
 * sub-text with its own font and colour, and a shading flag. Each visual property setter repaints
 * only when the value actually changes. OnPaintButton passes the current focus, shading and
 * disabled or pushed state to the renderer, and OnResizeButton rebuilds a window region that trims
 * the corners.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using ButtonState = Dorvodor.CE.Windows.Forms.ButtonState;
    using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
    using System.Windows.Forms;
    using Dorvodor.IQ.AlphaControls;
    using Dorvodor.IQ.TouchControls;
    using Microsoft.Win32;

    public class ProlinkButton : ProlinkButtonBase
    {
        private bool shading;
        private string subText;
        private Color subTextColor;
        private Font subTextFont;
        private AlphaImage alphaImage;
        private IContainer components;


        /// <summary>
        /// Sets the default fonts. SubTextColor copies ForeColor once here and does not follow
        /// later ForeColor changes.
        /// </summary>
        public ProlinkButton()
        {
            this.Font = new Font("Tahoma", 12, FontStyle.Bold);
            this.SubTextColor = this.ForeColor;
            this.SubTextFont = new Font("Tahoma", 10, FontStyle.Regular);

            this.InitializeComponent();
        }

        public AlphaImage AlphaImage
        {
            get { return this.alphaImage; }
            set
            {
                if (this.alphaImage != value)
                {
                    this.alphaImage = value;
                    this.Invalidate();
                }
            }
        }

        public bool Shading
        {
            get { return this.shading; }
            set
            {
                if (this.shading != value)
                {
                    this.shading = value;
                    this.Invalidate();
                }
            }
        }

        public string SubText
        {
            // Never returns null: an unset sub-text reads as an empty string.
            get { return this.subText == null ? string.Empty : this.subText; }
            set
            {
                if (this.subText != value)
                {
                    this.subText = value;
                    this.Invalidate();
                }
            }
        }

        public Color SubTextColor
        {
            get { return this.subTextColor; }
            set
            {
                if (this.subTextColor != value)
                {
                    this.subTextColor = value;
                    this.Invalidate();
                }
            }
        }

        public Font SubTextFont
        {
            get { return this.subTextFont; }
            set
            {
                // Fonts are compared with Equals, so an equal new Font is not stored; while no
                // font is set any value is taken.
                if (this.subTextFont == null || !this.subTextFont.Equals(value))
                {
                    this.subTextFont = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Builds renderer flags: Normal, plus Inactive when disabled and Pushed while the mouse is
        /// down; both can be set together.
        /// </summary>
        private ButtonState ButtonState
        {
            get
            {
                var state = ButtonState.Normal;

                if (!this.Enabled)
                    state |= ButtonState.Inactive;

                if (this.MouseIsDown)
                    state |= ButtonState.Pushed;

                return state;
            }
        }
        
        /*----------------------------------------------------------
        • Constants 
        -----------------------------------------------------------*/
        private const TextFormatFlags TextRenderFlags = TextFormatFlags.HorizontalCenter
            | TextFormatFlags.VerticalCenter
            | TextFormatFlags.WordBreak;
        /*----------------------------------------------------------
        • Methods 
        -----------------------------------------------------------*/
        protected override void OnPaintButton(PaintEventArgs e)
        {
            base.OnPaintButton(e);
            // Base painting runs first; the renderer then draws the text centred both ways with
            // word wrap, along with the image, sub-text and state.
            ProlinkButtonRenderer.DrawButton(
                e.Graphics, this.ClientRectangle, this.Text, this.Font, TextRenderFlags,
                this.AlphaImage, this.Focused, this.shading, this.ButtonState, this.ForeColor,
                this.SubText, this.SubTextFont, this.SubTextColor);
        }

        /// <summary>
        /// The region depends on Width and Height, so it is rebuilt on every resize.
        /// </summary>
        protected override void OnResizeButton(EventArgs e)
        {
            base.OnResizeButton(e);
            this.UpdateRegion();
        }

        /// <summary>
        /// Builds the clip region row by row: rows 0 and Height-1 lose 2 pixels at each end, rows 1
        /// and Height-2 lose 1, and the rows between are full width. Example: Width 100 keeps x 2
        /// to 97 on the top row.
        /// </summary>
        private void UpdateRegion()
        {
            // Starts as a zero-height, empty region that each piece below is ORed into.
            var topRegion    = NativeMethods.CreateRectRgn(0, 0, this.Width, 0);

            var topEdgeRgn   = NativeMethods.CreateRectRgn(2, 0, this.Width - 2, 1);
            NativeMethods.CombineRgn(topRegion, topRegion, topEdgeRgn, NativeMethods.RGN.OR);
            // Each temporary region is deleted once combined, because CombineRgn writes the result
            // into the target region.
            NativeMethods.DeleteObject(topEdgeRgn);

            var topFillRgn   = NativeMethods.CreateRectRgn(1, 1, this.Width - 1, 2);
            NativeMethods.CombineRgn(topRegion, topRegion, topFillRgn, NativeMethods.RGN.OR);
            NativeMethods.DeleteObject(topFillRgn);

            var centerRgn    = NativeMethods.CreateRectRgn(0, 2, this.Width, this.Height - 2);
            NativeMethods.CombineRgn(topRegion, topRegion, centerRgn, NativeMethods.RGN.OR);
            NativeMethods.DeleteObject(centerRgn);

            var bottomFillRgn = NativeMethods.CreateRectRgn(1, this.Height - 2, this.Width - 1, this.Height - 1);
            NativeMethods.CombineRgn(topRegion, topRegion, bottomFillRgn, NativeMethods.RGN.OR);
            NativeMethods.DeleteObject(bottomFillRgn);

            var bottomEdgeRgn = NativeMethods.CreateRectRgn(2, this.Height - 1, this.Width - 2, this.Height);
            NativeMethods.CombineRgn(topRegion, topRegion, bottomEdgeRgn, NativeMethods.RGN.OR);
            NativeMethods.DeleteObject(bottomEdgeRgn);

            // After SetWindowRgn the system owns the region, so it is not deleted here; the true
            // argument asks for a redraw.
            NativeMethods.SetWindowRgn(this.Handle, topRegion, true);
        }

        /// <summary>
        /// The image held in AlphaImage is disposed along with the button, so it must not be shared
        /// with controls that still draw it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.alphaImage != null)
                alphaImage.Dispose();

            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
