namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The flat look of a ButtonEx or CheckBoxEx: border size and a colour of the background
    /// image that is drawn transparent.
    /// </summary>
    public class FlatAppearanceEx
    {
        private readonly ButtonBase owner;
        private Color transparentColor = Color.Empty;
        private Image image;

        internal FlatAppearanceEx(ButtonBase owner)
        {
            this.owner = owner;
        }

        public int BorderSize
        {
            get { return owner.FlatAppearance.BorderSize; }
            set { owner.FlatAppearance.BorderSize = value; }
        }

        public Color TransparentColor
        {
            get { return transparentColor; }
            set
            {
                transparentColor = value;
                Apply();
            }
        }

        internal Image BackgroundImage
        {
            get { return image; }
            set
            {
                image = value;
                Apply();
            }
        }

        private void Apply()
        {
            Image shown = image;
            Bitmap bitmap = image as Bitmap;
            if (bitmap != null && !transparentColor.IsEmpty && transparentColor.A != 0)
            {
                Bitmap copy = new Bitmap(bitmap);
                copy.MakeTransparent(transparentColor);
                shown = copy;
            }
            owner.BackgroundImage = shown;
        }
    }
}
