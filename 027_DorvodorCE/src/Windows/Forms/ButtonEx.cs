namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// BackgroundImage reads and writes the image held by FlatAppearanceEx, not the base Button's.
    /// </summary>
    public class ButtonEx : Button
    {
        private readonly FlatAppearanceEx flatAppearance;

        public ButtonEx()
        {
            flatAppearance = new FlatAppearanceEx(this);
        }

        public new FlatAppearanceEx FlatAppearance
        {
            get { return flatAppearance; }
        }

        public new Image BackgroundImage
        {
            get { return flatAppearance.BackgroundImage; }
            set { flatAppearance.BackgroundImage = value; }
        }

        public new ImageLayout BackgroundImageLayout
        {
            // The casts rely on both ImageLayout enums listing None, Tile, Center, Stretch, Zoom
            // in the same order.
            get { return (ImageLayout)base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = (System.Windows.Forms.ImageLayout)value; }
        }
    }
}
