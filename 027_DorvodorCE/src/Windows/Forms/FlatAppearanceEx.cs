namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The flat look of a ButtonEx or CheckBoxEx: border size, a colour of the background image
    /// that is drawn transparent, and for a check box the image shown while it is checked.
    /// </summary>
    public class FlatAppearanceEx
    {
        private readonly ButtonBase owner;
        private Color transparentColor = Color.Empty;
        private Image image;
        private Image checkedImage;

        internal FlatAppearanceEx(ButtonBase owner)
        {
            this.owner = owner;
            CheckBox checkBox = owner as CheckBox;
            if (checkBox != null)
            {
                checkBox.CheckedChanged += (sender, e) =>
                {
                    if (checkedImage != null)
                    {
                        Apply();
                    }
                };
            }
        }

        /// <summary>
        /// Shown instead of the background image while the owning check box is checked.
        /// </summary>
        public Image CheckedImage
        {
            get { return checkedImage; }
            set
            {
                checkedImage = value;
                Apply();
            }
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
            CheckBox checkBox = owner as CheckBox;
            Image shown = checkBox != null && checkBox.Checked && checkedImage != null ? checkedImage : image;
            Bitmap bitmap = shown as Bitmap;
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
