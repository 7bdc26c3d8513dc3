namespace Dorvodor.CE.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// BackgroundImage goes to FlatAppearanceEx; the base CheckBox property is left untouched.
    /// </summary>
    public class CheckBoxEx : CheckBox
    {
        private readonly FlatAppearanceEx flatAppearance;

        public CheckBoxEx()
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
    }
}
