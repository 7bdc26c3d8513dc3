namespace Dorvodor.CE.Windows.Forms
{
    using System.Windows.Forms;

    public class TextBoxEx : TextBox
    {
        public new CharacterCasing CharacterCasing
        {
            // The casts rely on CharacterCasing listing Normal, Upper, Lower in the
            // System.Windows.Forms order.
            get { return (CharacterCasing)base.CharacterCasing; }
            set { base.CharacterCasing = (System.Windows.Forms.CharacterCasing)value; }
        }
    }
}
