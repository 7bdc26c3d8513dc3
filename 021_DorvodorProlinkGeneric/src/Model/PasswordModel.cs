/*
 * Binds a description label, a value text box and a required marker to one PasswordEntry and keeps
 * them in step with the entry's state. Setting PasswordEntry subscribes to its StateChanged event,
 * and each state change redraws the value text and colour. Clicks and key presses on the controls
 * are checked against the current state before editing is allowed. Text typed in the value box is
 * copied back into PasswordEntry.Value, and ValueChanged is raised after each change. Until
 * PasswordEntry is set, the click, key and text handlers would dereference a null entry, so it
 * must be assigned before the user can interact.
 */
using System;
using Dorvodor.Presenter.Generic.Model;
using System.Windows.Forms;
using System.Drawing;
using OpenNETCF.IoC;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Generic.Model
{
    public class PasswordModel
    {
        private Control ValueControl;
        private Control DescriptionControl;
        private Control RequiredControl;

        private PasswordEntry passwordEntry;

        public event EventHandler ValueChanged;

        /// <summary>
        /// All three controls get this model as their Tag and share one ClickHandler, so a click
        /// anywhere on the row acts the same way.
        /// </summary>
        public PasswordModel(Control descriptionControl, Control valueControl, Control requiredControl)
        {
            ValueControl = valueControl;
            ValueControl.Tag = this;
            ValueControl.Click += new EventHandler(ClickHandler);
            ValueControl.KeyPress += new KeyPressEventHandler(KeyPress);
            ValueControl.TextChanged += new EventHandler(TextChanged);
            // Disposing the value control detaches this model from the entry's StateChanged event,
            // so the entry stops calling into controls that no longer exist.
            ValueControl.Disposed += new EventHandler(ValueControlDisposed);

            DescriptionControl = descriptionControl;
            DescriptionControl.Tag = this;
            DescriptionControl.Click += new EventHandler(ClickHandler);

            RequiredControl = requiredControl;
            RequiredControl.Tag = this;
            RequiredControl.Click += new EventHandler(ClickHandler);

            passwordEntry = null;
        }

        /// <summary>
        /// Removal with a new delegate works because C# delegate equality compares the target
        /// object and the method, not the delegate instance.
        /// </summary>
        ~PasswordModel()
        {
            if (passwordEntry != null)
            {
                passwordEntry.StateChanged -= new EventHandler(StateChanged);
            }

            ValueControl.Click -= new EventHandler(ClickHandler);
            ValueControl.KeyPress -= new KeyPressEventHandler(KeyPress);
            ValueControl.TextChanged -= new EventHandler(TextChanged);

            DescriptionControl.Click -= new EventHandler(ClickHandler);

            RequiredControl.Click -= new EventHandler(ClickHandler);
        }

        public void SetWrong()
        {
            ValueControl.ForeColor = Color.Red;
        }

        public void SetEntered()
        {
            ValueControl.ForeColor = Color.Green;
        }

        public void SetPasswordString()
        {
            (ValueControl as Dorvodor.CE.Windows.Forms.TextBoxEx).PasswordChar = '*';
        }

        public string Value
        {
            get { return ValueControl.Text; }
            set { ValueControl.Text = value; }
        }

        /// <summary>
        /// This only toggles ValueControl.Enabled, so a later set of Enabled overwrites it.
        /// </summary>
        public bool IsValueRequired
        {
            get { return ValueControl.Enabled; }
            set { ValueControl.Enabled = value; }
        }

        /// <summary>
        /// The getter reports only the description control, on the assumption that the setter keeps
        /// all three alike.
        /// </summary>
        public bool Visible
        {
            get { return DescriptionControl.Visible; }
            set
            {
                DescriptionControl.Visible = value;
                ValueControl.Visible = value;
                RequiredControl.Visible = value;
            }
        }

        public bool Enabled
        {
            get { return DescriptionControl.Enabled; }
            set
            {
                DescriptionControl.Enabled = value;
                ValueControl.Enabled = value;
                RequiredControl.Enabled = value;
            }
        }

        public string Description
        {
            get { return DescriptionControl.Text; }
            set { DescriptionControl.Text = value; }
        }

        /// <summary>
        /// The value must not be null, because its Name is read first. The old entry is
        /// unsubscribed before the new one is stored, so this model follows only one entry at a
        /// time.
        /// </summary>
        public PasswordEntry PasswordEntry
        {
            get { return passwordEntry; }
            set
            {
                if (passwordEntry != null)
                {
                    passwordEntry.StateChanged -= new EventHandler(StateChanged);
                }

                Description = value.Name;
                passwordEntry = value;
                // The layout is drawn once here because StateChanged only reports later changes.
                UpdateLayoutBasedOnState();

                passwordEntry.StateChanged += new EventHandler(StateChanged);
            }
        }

        private void StateChanged(object sender, EventArgs e)
        {
            UpdateLayoutBasedOnState();
        }

        private void ValueControlDisposed(object sender, EventArgs e)
        {
            if (passwordEntry != null)
            {
                passwordEntry.StateChanged -= new EventHandler(StateChanged);
            }
        }

        /// <summary>
        /// Writing Value raises TextChanged, which writes back into PasswordEntry.Value. For
        /// example, in PasswordIncorrect the field shows red "Incorrect", and the entry's Value
        /// becomes an empty string because the state is not ReadyForEdit. With Required true the
        /// marker shows "*".
        /// </summary>
        private void UpdateLayoutBasedOnState()
        {
            switch (PasswordEntry.State)
            {
                case PasswordState.ReadyForEdit:
                    ValueControl.ForeColor = Color.Black;

                    Value = string.Empty;
                    break;
                case PasswordState.PasswordEntered:
                    ValueControl.ForeColor = Color.Green;

                    Value = "Entered";
                    break;
                case PasswordState.PasswordIncorrect:
                    ValueControl.ForeColor = Color.Red;

                    Value = "Incorrect";
                    break;
                default:
                    ValueControl.ForeColor = Color.Black;

                    Value = "No password needed";
                    break;
            }

            RequiredControl.Text = PasswordEntry.Required ? "*" : string.Empty;
        }

        private void ClickHandler(object sender, EventArgs e)
        {
            // An incorrect password is reset on click. The state becomes ReadyForEdit, the field
            // is cleared in black, and focus moves to the value box for a new try.
            RootWorkItem.Invoke(
                new Action(
                    () =>
                    {
                        if (PasswordEntry.State == PasswordState.PasswordIncorrect)
                        {
                            PasswordEntry.State = PasswordState.ReadyForEdit;
                            UpdateLayoutBasedOnState();
                        }

                        if (PasswordEntry.State == PasswordState.ReadyForEdit)
                        {
                            ValueControl.Focus();
                        }
                        else
                        {
                            Keyboard.Hide();
                        }
                    }
                    )
                );
        }

        private void KeyPress(object sender, KeyPressEventArgs e)
        {
            RootWorkItem.Invoke(
                new Action(
                    () =>
                    {
                        // Outside ReadyForEdit the key is marked handled and the keyboard is
                        // hidden, so the displayed status text cannot be edited.
                        if (PasswordEntry.State != PasswordState.ReadyForEdit)
                        {
                            Keyboard.Hide();
                            e.Handled = true;

                            return;
                        }

                        switch (e.KeyChar)
                        {
                            // With one character or none left before a backspace, the box is about
                            // to be empty, so the red or green colour from SetWrong or SetEntered
                            // is reset to black.
                            case '\b':
                                TextBoxEx textBoxEx = sender as TextBoxEx;
                                if (textBoxEx != null && textBoxEx.Text.Length <= 1)
                                {
                                    textBoxEx.ForeColor = Color.Black;
                                }
                                break;
                            case '\r':
                            case '-':
                            case '.':
                                break;

                            default:
                                break;

                        }
                    }
                    )
                );
        }

        private void TextChanged(object sender, EventArgs e)
        {
            // Only text typed in ReadyForEdit becomes the password. Status strings written by
            // UpdateLayoutBasedOnState store an empty string instead.
            PasswordEntry.Value = (PasswordEntry.State == PasswordState.ReadyForEdit) ? (sender as Dorvodor.CE.Windows.Forms.TextBoxEx).Text : string.Empty;

            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }
    }
}
