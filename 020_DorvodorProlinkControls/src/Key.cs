/*
 * Models one key of an on-screen keyboard. Each key has display text and a character for normal,
 * shift and alt modes, plus IsDead flags, a key code, a view name and a rectangle. Each mode also
 * has a char-to-char dictionary, created empty by both constructors and filled by callers through
 * getters that have no setters. Once the internal Keyboard property attaches the key to a control,
 * changing Text, ShiftText, AltText, Bounds or State invalidates only that key's rectangle, so
 * only the key repaints. Other setters change data without a repaint.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;

    public class Key 
    {
        /// <summary>
        /// Owning control, set through the internal Keyboard property. While it is null,
        /// UpdateKeyboard does nothing, so a key can be built and edited before it is placed on a
        /// control.
        /// </summary>
        private Control keyboard;
        private KeyState state;
        private Rectangle bounds;
        private string text;
        private string shiftText;
        private string altText;
        private string view;
        private char character;
        private char shiftCharacter;
        private char altCharacter;
        private bool isDead;
        private bool altIsDead;
        private bool shiftIsDead;
        private byte keyCode;
        /// <summary>
        /// One map per mode. The references never change after construction, so entries added
        /// through the getters stay with the key.
        /// </summary>
        private Dictionary<char, char> modifiedKeys;
        private Dictionary<char, char> altModifiedKeys;
        private Dictionary<char, char> shiftModifiedKeys;

        /// <summary>
        /// Leaves ShiftText, AltText and View null, so their getters return String.Empty. The shift
        /// and alt characters stay at '\0', every dead flag is false and the state is Normal.
        /// </summary>
        public Key(string text, char character, Rectangle bounds, byte keyCode)
        {
            this.text = text;
            this.character = character;
            this.bounds = bounds;
            this.keyCode = keyCode;
            this.state = KeyState.Normal;
            this.modifiedKeys = new Dictionary<char, char>();
            this.altModifiedKeys = new Dictionary<char, char>();
            this.shiftModifiedKeys = new Dictionary<char, char>();
        }

        /// <summary>
        /// Sets every scalar field from the arguments but not Keyboard, so nothing is invalidated
        /// until the key is attached.
        /// </summary>
        public Key(string text, string shiftText, string altText, char character,
            char shiftCharacter, char altCharacter, bool isDead, bool shiftIsDead, bool altIsDead, Rectangle bounds, 
            KeyState state, byte keyCode, string view)
        {
            this.text = text;
            this.shiftText = shiftText;
            this.altText = altText;
            this.character = character;
            this.shiftCharacter = shiftCharacter;
            this.altCharacter = altCharacter;
            this.isDead = isDead;
            this.shiftIsDead = shiftIsDead;
            this.altIsDead = altIsDead;
            this.bounds = bounds;
            this.state = state;
            this.keyCode = keyCode;
            this.view = view;
            this.modifiedKeys = new Dictionary<char, char>();
            this.altModifiedKeys = new Dictionary<char, char>();
            this.shiftModifiedKeys = new Dictionary<char, char>();
        }

        public char AltCharacter
        {
            get
            {
                return altCharacter;
            }
            set
            {
                altCharacter = value;
            }
        }

        public bool AltIsDead
        {
            get
            {
                return altIsDead;
            }
            set
            {
                altIsDead = value;
            }
        }

        public Dictionary<char, char> AltModifiedKeys
        {
            get
            {
                return altModifiedKeys;
            }
        }

        public string AltText
        {
            get
            {
                // Null is reported as String.Empty, so callers and ToString never receive null.
                // ShiftText, Text and View use the same pattern.
                return (altText == null) ? String.Empty : altText;
            }
            set
            {
                // String inequality compares values, so assigning equal text skips the repaint and
                // only a real change invalidates the key.
                if (altText != value)
                {
                    altText = value;
                    UpdateKeyboard();
                }
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return bounds;
            }
            set
            {
                // Rectangles compare by value. After a change the key invalidates its new
                // rectangle.
                if (bounds != value)
                {
                    bounds = value;
                    UpdateKeyboard();
                }
            }
        }

        public char Character
        {
            get
            {
                return character;
            }
            set
            {
                // Unlike the text properties, the character, dead-flag and key-code setters do not
                // call UpdateKeyboard, so changing them alone causes no repaint.
                character = value;
            }
        }

        public bool IsDead
        {
            get
            {
                return isDead;
            }
            set
            {
                isDead = value;
            }
        }

        public byte KeyCode
        {
            get
            {
                return keyCode;
            }
            set
            {
                keyCode = value;
            }
        }

        public Dictionary<char, char> ModifiedKeys
        {
            get
            {
                return modifiedKeys;
            }
        }

        public char ShiftCharacter
        {
            get
            {
                return shiftCharacter;
            }
            set
            {
                shiftCharacter = value;
            }
        }

        public bool ShiftIsDead
        {
            get
            {
                return shiftIsDead;
            }
            set
            {
                shiftIsDead = value;
            }
        }

        public Dictionary<char, char> ShiftModifiedKeys
        {
            get
            {
                return shiftModifiedKeys;
            }
        }

        public string ShiftText
        {
            get
            {
                return (shiftText == null) ? String.Empty : shiftText;
            }
            set
            {
                if (shiftText != value)
                {
                    shiftText = value;
                    UpdateKeyboard();
                }
            }
        }

        public KeyState State
        {
            get
            {
                return state;
            }
            set
            {
                // Assigning the current state again does nothing. Moving from Normal to any other
                // KeyState repaints the key's area.
                if (state != value)
                {
                    state = value;
                    UpdateKeyboard();
                }
            }
        }

        public string Text
        {
            get
            {
                return (text == null) ? String.Empty : text;
            }
            set
            {
                if (text != value)
                {
                    text = value;
                    UpdateKeyboard();
                }
            }
        }

        public string View
        {
            get
            {
                return (view == null) ? string.Empty : view;
            }
            set
            {
                // Stores the raw value with no change check and no repaint.
                view = value;
            }
        }

        /// <summary>
        /// Internal, so only this assembly attaches keys to a control. Setting it does not repaint.
        /// </summary>
        internal Control Keyboard
        {
            get
            {
                return keyboard;
            }
            set
            {
                keyboard = value;
            }
        }

        public override string ToString()
        {
            // Reads through the null-safe getters, so a key made with the short constructor and
            // text "A" prints "Text=A, AltText=, ShiftText=".
            return string.Format("Text={0}, AltText={1}, ShiftText={2}", this.Text, this.AltText, this.ShiftText);
        }

        private void UpdateKeyboard()
        {
            if (keyboard != null)
            {
                // Invalidates just this key's rectangle rather than the whole control.
                keyboard.Invalidate(bounds);
            }
        }

        /// <summary>
        /// Follows the Windows Forms ShouldSerialize naming pattern: Bounds is written out only
        /// when it differs from Rectangle.Empty.
        /// </summary>
        private bool ShouldSerializeBounds()
        {
            return bounds != Rectangle.Empty;
        }

        private bool ShouldSerializeState()
        {
            // State is written only when it differs from the default Normal.
            return state != KeyState.Normal;
        }
    }
}
