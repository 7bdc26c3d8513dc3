namespace Dorvodor.CE.Windows.Forms
{
    using System.Windows.Forms;

    public class RadioButtonEx : RadioButton
    {
    }
}
