namespace Dorvodor.IQ.AlphaControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows an AlphaImage placed by SizeMode: at the top left (Normal), centred (CenterImage),
    /// filling the control (StretchImage), as large as fits keeping its shape (Zoom), or with the
    /// control sized to it (AutoSize).
    /// </summary>
    public class AlphaPictureBox : AlphaControl
    {
        private AlphaImage image;
        private PictureBoxSizeMode sizeMode = PictureBoxSizeMode.Normal;

        public AlphaImage Image
        {
            get { return image; }
            set
            {
                image = value;
                // Under AutoSize the control is resized first; a null image leaves the size as it
                // is.
                FitSize();
                Invalidate();
            }
        }

        public PictureBoxSizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                sizeMode = value;
                // Switching to AutoSize fits the control at once; leaving it keeps the current
                // size.
                FitSize();
                Invalidate();
            }
        }

        protected override void OnDraw(Graphics graphics)
        {
            if (image == null)
            {
                return;
            }
            Rectangle area = DrawBounds;
            Rectangle bounds;
            switch (sizeMode)
            {
                case PictureBoxSizeMode.StretchImage:
                    bounds = area;
                    break;
                case PictureBoxSizeMode.CenterImage:
                    // A larger image gets negative offsets and is cut equally on both sides.
                    bounds = new Rectangle(area.X + (area.Width - image.Width) / 2, area.Y + (area.Height - image.Height) / 2, image.Width, image.Height);
                    break;
                case PictureBoxSizeMode.Zoom:
                    // The largest scale that fits both ways: an area of 200x100 with an image of
                    // 400x100 gives min(0.5, 1) = 0.5, so the image is 200x50, centred 25 pixels
                    // down.
                    float scale = Math.Min((float)area.Width / image.Width, (float)area.Height / image.Height);
                    Size size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                    bounds = new Rectangle(area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2, size.Width, size.Height);
                    break;
                default:
                    // Normal and AutoSize both draw at natural size from the top left of
                    // DrawBounds.
                    bounds = new Rectangle(area.Location, new Size(image.Width, image.Height));
                    break;
            }
            image.Draw(graphics, bounds);
        }

        private void FitSize()
        {
            if (sizeMode == PictureBoxSizeMode.AutoSize && image != null)
            {
                Size = new Size(image.Width, image.Height);
            }
        }
    }
}
