/*
 * Shows a busy screen: a message is word-wrapped and centred in the upper half of the padded
 * client area, with an animated pin wheel centred just below it. The pin wheel animates only
 * between activation and deactivation. Its position follows the view's size and its back colour
 * follows the view's BackColor.
 */
using System.Drawing;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Shell.Views
{
    public class TaskView : ProlinkView
    {
        private const int TextPadding = 20;
        private string message;
        private System.ComponentModel.IContainer components;
        private ProlinkPinWheel prolinkPinWheel;

        public TaskView()
        {
            InitializeComponent();
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                base.BackColor = value;
                // Keeps the pin wheel's back colour matching the view so it blends into the
                // painted background.
                prolinkPinWheel.BackColor = value;
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
            }
        }

        public Rectangle TextBounds
        {
            get
            {
                var area = ClientRectangle;
                area.Inflate(-TextPadding, -TextPadding);
                // The client area is inset by TextPadding on every side and then cut to its upper
                // half, so an 800 by 600 client area gives (20, 20, 760, 280).
                return new Rectangle(area.X, area.Y, area.Width, (area.Height / 2));
            }
        }

        public override void OnActivated()
        {
            this.prolinkPinWheel.StartAnimation();
            base.OnActivated();
        }

        public override void OnDeactivated()
        {
            this.prolinkPinWheel.StopAnimation();
            base.OnDeactivated();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing into an offscreen bitmap and copying only the clip rectangle to the screen,
            // together with the empty OnPaintBackground, makes each repaint a single copy with no
            // separate background erase.
            using (var image = new Bitmap(Width, Height))
            {
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(this.BackColor);
                    var format = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    TextRenderer.DrawText(graphics, message, this.Font, this.TextBounds, this.ForeColor, format);
                    e.Graphics.DrawImage(image, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnResize(System.EventArgs e)
        {
            // The pin wheel is null until InitializeComponent creates it, so a resize before then
            // is skipped.
            if (this.prolinkPinWheel != null)
            {
                var area = ClientRectangle;
                area.Inflate(-TextPadding, -TextPadding);

                // The wheel is centred horizontally and placed one padding below the text area.
                // For 800 by 600 and a 32-pixel wheel, it lands at x = 20 + (760 - 32) / 2 = 384
                // and y = 20 + 280 + 20 = 320.
                this.prolinkPinWheel.Bounds = new Rectangle(
                    area.X + ((area.Width - this.prolinkPinWheel.Width) / 2),
                    area.Y + (area.Height / 2) + TextPadding,
                    this.prolinkPinWheel.Width,
                    this.prolinkPinWheel.Height);
            }

            base.OnResize(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.prolinkPinWheel = new ProlinkPinWheel();
            this.SuspendLayout();
            this.prolinkPinWheel.Location = new Point(0, 0);
            this.prolinkPinWheel.Name = "prolinkPinWheel";
            this.prolinkPinWheel.Size = new Size(32, 32);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.prolinkPinWheel);
            this.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.Name = "TaskView";
            this.ResumeLayout(false);
        }
    }
}
