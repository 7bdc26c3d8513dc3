using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.AlphaControls;

using Dorvodor.CE.Drawing;



namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A custom titlebar used at the top of most Prolink forms.
    /// </summary>
    public partial class Titlebar : AlphaPanel
    {
        private Font font;
        private Color gradientEndColor;
        private Color gradientStartColor;
        private int gradientFreeWidth;
        private bool showProductName;
        private string title;


        /// <summary>
        /// Initializes a new instance of the <see cref="Titlebar"/> class.
        /// </summary>
        public Titlebar()
        {
            InitializeComponent();
            // The title is always drawn with this font; the control's Font property is not used by
            // OnDraw.
            this.font = new Font("Tahoma", 14, FontStyle.Regular);
            this.gradientEndColor = Color.FromArgb(198, 223, 239);
            this.gradientStartColor = Color.FromArgb(0, 116, 169);
            this.BackColor = Color.White;
        }

        /// <summary>
        /// Gets or sets the end color of the gradient.
        /// </summary>
        /// <value>The end color of the gradient.</value>
        public Color GradientEndColor
        {
            get
            {
                return this.gradientEndColor;
            }
            set
            {
                // Only ARGB values are compared, so switching between a named colour and an
                // unnamed one with the same value does not repaint.
                if (this.gradientEndColor.ToArgb() != value.ToArgb())
                {
                    this.gradientEndColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the start color of the gradient.
        /// </summary>
        /// <value>The start color of the gradient.</value>
        public Color GradientStartColor
        {
            get
            {
                return this.gradientStartColor;
            }
            set
            {
                if (this.gradientStartColor.ToArgb() != value.ToArgb())
                {
                    this.gradientStartColor = value;
                     Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the gradient free.
        /// </summary>
        /// <value>The width of the gradient free.</value>
        public int GradientFreeWidth
        {
            get
            {
                return this.gradientFreeWidth;
            }
            set
            {
                if (this.gradientFreeWidth != value)
                {
                    this.gradientFreeWidth = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show the product name in the title.
        /// </summary>
        /// <value><c>true</c> if the product name will be shown; otherwise, <c>false</c>.</value>
        public bool ShowProductName
        {
            get
            {
                return this.showProductName;
            }
            set
            {
                if (this.showProductName != value)
                {
                    this.showProductName = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the text to show the title.
        /// </summary>
        /// <value>The text to show for the title.</value>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                // Ordinal string comparison; assigning an equal string does not repaint.
                if (this.title != value)
                {
                    this.title = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws a custom User Control.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnDraw(PaintEventArgs e)
        {
            // clear the background color
            e.Graphics.Clear(Color.White);

            // The gradient leaves GradientFreeWidth pixels on the right and the bottom 4 pixels
            // unfilled, and those stay white from the Clear. With Width 240, Height 40 and
            // GradientFreeWidth 40 the gradient is 200 by 36.
            Rectangle gradient = new Rectangle(0, 0, this.Width - this.gradientFreeWidth, this.Height - 4);

            // draw the background gradient
            e.Graphics.DrawGradient(gradient, 
                this.gradientStartColor, this.gradientEndColor, FillDirection.Horizontal);

            // draw the bottom bar
            using (Pen pen = new Pen(this.gradientStartColor, 2))
            {
                // A 2-pixel line centred on Height - 2 fills the lower part of the 4-pixel strip
                // below the gradient.
                e.Graphics.DrawLine(pen, 0, this.Height - 2, this.Width - 1, this.Height - 2);
            }

            // measure the title text
            SizeF s = e.Graphics.MeasureString(Title, this.font);

            // draw the title text
            int x = gradient.Left + 3;
            // The text is centred in the gradient, not the whole control. Gradient height 36 and
            // text height 22 give y = 7.
            int y = (gradient.Height - (int)s.Height) / 2;

            // The text colour depends on Enabled, which is why OnEnabledChanged has to invalidate.
            Color color = this.Enabled ? Color.White : SystemColors.GrayText;
            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.DrawString(Title, this.font, brush, x, y);
            }
        }

        /// <summary>
        /// Called when the enabled is changed.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Invalidate();
        }
    }
}
