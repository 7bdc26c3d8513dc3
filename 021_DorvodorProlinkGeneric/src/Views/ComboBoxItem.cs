/*
 * Pairs a value with display text; ToString returns Text, which lists show.
 */
namespace Dorvodor.Prolink.Generic.Views
{
    public class ComboBoxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

}
