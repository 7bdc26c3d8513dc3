/*
 * Carries an integer field identifier and its new integer value to handlers of a field-change
 * event; both are set once in the constructor and exposed read-only.
 */
using System;

namespace Dorvodor.Prolink.Controls
{
    public class FieldChangedEventArgs : EventArgs
    {
        private int field;
        private int value;

        public FieldChangedEventArgs(int field, int value)
        {
            this.field = field;
            this.value = value;
        }

        public int Field
        {
            get { return this.field; }
        }

        public int Value
        {
            get { return value; }
        }
    }
}
