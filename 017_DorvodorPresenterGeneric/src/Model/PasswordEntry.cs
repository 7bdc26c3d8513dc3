/*
 * Holds the settings of one password field for a view: its display name, entered value, length
 * limits, allowed key type and a state. Changes to the state are announced through StateChanged.
 * Setting Required to true pushes State to Ask, so subscribers hear about that too.
 */
using System;

using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.Presenter.Plugin.Base.Model;

namespace Dorvodor.Presenter.Generic.Model
{
    public class PasswordEntry
    {
        #region Member Variables

        private bool required;
        private PasswordState state;

        #endregion

        #region Events

        public event EventHandler StateChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// A new entry is optional, allows no key type, and accepts from 1 to 255 characters.
        /// </summary>
        public PasswordEntry()
        {
            Name = Resources.Password;
            Value = string.Empty;
            State = PasswordState.Default;
            Required = false;
            AllowableKeyPress = KeyPressType.None;
            MinimumCharacterLimit = 1;
            MaximumCharacterLimit = 255;
        }

        #endregion

        #region Properties

        public int Index { get; set; }

        public string Name { get; internal set; }

        public string Value { get; set; }

        public PasswordState State
        {
            get { return state; }
            set
            {
                // Assigning the current state again raises nothing, so only a real change
                // notifies.
                if (state == value)
                    return;

                state = value;
                // The new state value is passed as the event sender, not this entry.
                if (StateChanged != null)
                    StateChanged(value, new EventArgs());
            }
        }

        public bool Required
        {
            get { return required; }
            set
            {
                // Setting false leaves State as it is; only true forces Ask before the flag is
                // stored.
                if (value == true)
                    State = PasswordState.Ask;
                required = value;
            }
        }

        public int MaximumCharacterLimit { get; set; }

        public int MinimumCharacterLimit { get; set; }

        public KeyPressType AllowableKeyPress { get; set; }

        #endregion
    }
}
