namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A choice offered by InputMsgBox: the text shown and the value returned as the input.
    /// </summary>
    public class InputMsgBoxItem
    {
        private string text;
        private string value;

        public InputMsgBoxItem(string text, string value)
        {
            this.text = text;
            this.value = value;
        }

        public string Text
        {
            get { return text; }
        }

        public string Value
        {
            get { return value; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
