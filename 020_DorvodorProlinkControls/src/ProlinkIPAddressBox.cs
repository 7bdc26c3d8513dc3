/*
 * Builds a fixed-size IPv4 entry control from four three-digit numeric text boxes separated by
 * three dot labels. Setting Font sizes and places the children and then locks the outer size,
 * which OnResize restores whenever anything else changes it. Text joins the four sections and is
 * parsed back into them when set. The child key, focus, click and text events are routed through
 * handlers that move focus between sections and raise this control's own key, click and
 * FieldChanged events. The private focusedSectionIndex remembers the last focused section so that
 * moving forward by one section selects that section's text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Win32;
using Dorvodor.CE.Windows.Forms;


namespace Dorvodor.Prolink.Controls
{
    public class ProlinkIPAddressBox : Control
    {
        #region Private Members

        private IContainer components = null;
        private List<ProlinkTextBox> sections;
        private List<Label> dots;
        private Size adjustedSize;
        /// <summary>
        /// Starts at -1, so the first focus on section 0 counts as a forward step of one and
        /// selects its text.
        /// </summary>
        private Int32 focusedSectionIndex;

        #endregion

        #region Construction and Destruction

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The sections and dots are disposed one by one here, besides being in Controls.
                foreach (TextBoxEx section in this.sections)
                {
                    section.Dispose();
                }
                foreach (Label dot in this.dots)
                {
                    dot.Dispose();
                }
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
			//
			// ProlinkIPAddressBox
			//
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ResumeLayout(false);
        }

        public ProlinkIPAddressBox()
        {
            this.InitializeComponent();

            // Capacities match the fixed layout: four sections and three dots. Every index-based
            // access below relies on these exact counts.
            this.sections = new List<ProlinkTextBox>(4);
            this.dots = new List<Label>(3);
            this.adjustedSize = System.Drawing.Size.Empty;          
            this.focusedSectionIndex = -1;

            for(Int32 section = 0; section < 4; section++)
            {
                ProlinkTextBox textBox = new ProlinkTextBox();
                textBox.BorderStyle = BorderStyle.None;
                textBox.InputType = InputType.Numeric;
                textBox.MaxLength = 3;
                // Sections are not tab stops, so Tab leaves the whole control; the '.' key still
                // reaches the next section because SelectNextControl is called with tabStopOnly
                // false.
                textBox.TabStop = false;
                textBox.TextAlign = HorizontalAlignment.Right;
                textBox.Click += new EventHandler(tb_Click);
                textBox.GotFocus += new EventHandler(tb_GotFocus);
                textBox.KeyDown += new KeyEventHandler(tb_KeyDown);
                textBox.KeyPress += new KeyPressEventHandler(tb_KeyPress);
                textBox.KeyUp += new KeyEventHandler(tb_KeyUp);
                textBox.TextChanged += new EventHandler(tb_TextChanged);
                this.sections.Add(textBox);
                this.Controls.Add(textBox);
            }
            for (Int32 section = 0; section < 3; section++)
            {
                Label label = new Label();
                label.Text = ".";
                this.dots.Add(label);
                this.Controls.Add(label);
            }

            // This must come after both lists are filled, because the Font setter loops over them
            // and then calls AdjustControls to size and place them.
            this.Font = new System.Drawing.Font("Tahoma", 10, FontStyle.Regular);
        }

        #endregion

        #region Public Properties
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // Set the font for this control.
                base.Font = value;

                // Set the font for the child controls.
                foreach (ProlinkTextBox section in this.sections)
                {
                    section.Font = this.Font;
                }
                foreach (Label dot in this.dots)
                {
                    dot.Font = this.Font;
                }
                // A new font changes the measured text widths, so the layout and the locked outer
                // size are rebuilt each time.
                this.AdjustControls();
            }
        }
        public IPAddress IPAddress
        {
            get
            {
                // Parse throws on an empty string, so this only works once at least one section
                // holds text.
                return System.Net.IPAddress.Parse(this.Text);
            }
        }
        public override String Text
        {
            get
            {
                if (String.IsNullOrEmpty(this.sections[0].Text) &&
                    String.IsNullOrEmpty(this.sections[1].Text) &&
                    String.IsNullOrEmpty(this.sections[2].Text) &&
                    String.IsNullOrEmpty(this.sections[3].Text))
                {
                    return String.Empty;
                }
                return String.Format("{0}.{1}.{2}.{3}", 
                    String.IsNullOrEmpty(this.sections[0].Text) ? "0" : this.sections[0].Text, 
                    String.IsNullOrEmpty(this.sections[1].Text) ? "0" : this.sections[1].Text,
                    String.IsNullOrEmpty(this.sections[2].Text) ? "0" : this.sections[2].Text,
                    String.IsNullOrEmpty(this.sections[3].Text) ? "0" : this.sections[3].Text);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.sections[0].Text = String.Empty;
                    this.sections[1].Text = String.Empty;
                    this.sections[2].Text = String.Empty;
                    this.sections[3].Text = String.Empty;
                    return;
                }
                IPAddress ipAddress = IPAddress.None;
                if ((this.Site != null) && this.Site.DesignMode)
                {
                    try
                    {
                        ipAddress = System.Net.IPAddress.Parse(value);
                    }
                    catch (FormatException)
                    { }
                }
                else
                {
                    ipAddress = System.Net.IPAddress.Parse(value);
                }
                Byte[] address = ipAddress.GetAddressBytes();
                // Only the first four bytes are written, one per section in order.
                this.sections[0].Text = address[0].ToString();
                this.sections[1].Text = address[1].ToString();
                this.sections[2].Text = address[2].ToString();
                this.sections[3].Text = address[3].ToString();
            }
        }
        #endregion

        #region Public Events

        private FieldChangedEventHandler fieldChanged;
        public event FieldChangedEventHandler FieldChanged
        {
            // Synchronized locks on the instance, so adding and removing handlers from different
            // threads do not interleave.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.fieldChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.fieldChanged -= value; }
        }
        #endregion

        #region Protected Methods

        protected virtual void OnFieldChanged(FieldChangedEventArgs e)
        {
            if (this.fieldChanged != null)
            {
                this.fieldChanged(this, e);
            }
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            foreach (TextBox section in this.sections)
            {
                // Avoids a crash when the input panel is shown but the text box is already disposed.
                if (section.IsDisposed) 
                {
                    return;
                }
                // Every section's selection is cleared first, so only section 0 keeps highlighted
                // text after focus enters the control.
                section.SelectionLength = 0;
                section.SelectionStart = 0;
            }
            this.sections[0].Focus();
            this.sections[0].SelectionStart = 0;
            this.sections[0].SelectionLength = this.sections[0].TextLength;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Win32Window.UpdateWindowStyle(this.Handle, 0, Win32Window.WS_BORDER);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // adjustedSize stays empty until AdjustControls has run, so resizing is free until the
            // first layout. After that, any other width or height is set back to the recorded
            // size.
            if (this.adjustedSize != System.Drawing.Size.Empty)
            {
                // Someone is attempting to resize the control.
                // Fight back and don't let them!
                if (this.Width != this.adjustedSize.Width)
                {
                    this.Width = this.adjustedSize.Width;
                }
                if (this.Height != this.adjustedSize.Height)
                {
                    this.Height = this.adjustedSize.Height;
                }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Each section is sized to fit "888", used as the measured width for three digits, and
        /// each dot to its measured width plus one. Children sit at y=2, starting at x=3, with a
        /// one-pixel gap. For example, if "888" is 24 wide and "." is 4, the sections start at x=3,
        /// 34, 65 and 96, the dots at 28, 59 and 90, and the control becomes 123 wide.
        /// </summary>
        private void AdjustControls()
        {
            Graphics graphics = this.CreateGraphics();
            SizeF textSize = graphics.MeasureString("888", this.Font);
            SizeF dotSize = graphics.MeasureString(".", this.Font);

            // Reduce the size of the controls to fit only what is needed.
            this.sections[0].Width = (Int32)textSize.Width;
            this.sections[1].Width = (Int32)textSize.Width;
            this.sections[2].Width = (Int32)textSize.Width;
            this.sections[3].Width = (Int32)textSize.Width;
            this.dots[0].Width = (Int32)dotSize.Width + 1;
            this.dots[1].Width = (Int32)dotSize.Width + 1;
            this.dots[2].Width = (Int32)dotSize.Width + 1;

            // Arrange the subordinate controls in a sane manner.
            this.sections[0].Location = new System.Drawing.Point(3, 2);
            this.dots[0].Location = new System.Drawing.Point(this.sections[0].Right + 1, 2);
            this.sections[1].Location = new System.Drawing.Point(this.dots[0].Right + 1, 2);
            this.dots[1].Location = new System.Drawing.Point(this.sections[1].Right + 1, 2);
            this.sections[2].Location = new System.Drawing.Point(this.dots[1].Right + 1, 2);
            this.dots[2].Location = new System.Drawing.Point(this.sections[2].Right + 1, 2);
            this.sections[3].Location = new System.Drawing.Point(this.dots[2].Right + 1, 2);

            // Set the control to just fit the subordinate controls.
            this.adjustedSize = System.Drawing.Size.Empty;
            this.Width = this.sections[3].Right + 3;
            this.Height = this.sections[0].Height + 7;
            this.adjustedSize = new System.Drawing.Size(this.Width, this.Height);
        }
        /// <summary>
        /// Returns null when no section has focus, which every caller checks before it indexes the
        /// list.
        /// </summary>
        private ProlinkTextBox GetFocusedSection()
        {
            foreach (ProlinkTextBox section in this.sections)
            {
                if (section.Focused)
                {
                    return section;
                }
            }
            return null;
        }
        private void tb_Click(Object sender, EventArgs e)
        {
            this.OnClick(e);
        }
        private void tb_GotFocus(Object sender, EventArgs e)
        {
            ProlinkTextBox section = sender as ProlinkTextBox;
            Int32 selectedIndex = this.sections.IndexOf(section);
            // The text is selected only when focus moves exactly one section forward, for example
            // from index 1 to index 2. Backward moves keep the caret that the key handlers placed.
            if ((selectedIndex - this.focusedSectionIndex) == 1)
            {
                this.sections[selectedIndex].SelectionStart = 0;
                this.sections[selectedIndex].SelectionLength = this.sections[selectedIndex].TextLength;
            }
            this.focusedSectionIndex = selectedIndex;
        }
        private void tb_KeyDown(Object sender, KeyEventArgs e)
        {
            // Fire off the keydown event.
            this.OnKeyDown(e);
            // Handlers of this control's KeyDown can set Handled to stop the section navigation
            // below.
            if (e.Handled)
            {
                return;
            }

            ProlinkTextBox section = (ProlinkTextBox)sender;
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                    {
                        // At the first character of any section except the first, Left or Up moves
                        // to the previous section with the caret at its end.
                        if ((section.SelectionStart == 0) && (section != this.sections[0]))
                        {
                            ProlinkTextBox focused = this.GetFocusedSection();
                            if (focused != null)
                            {
                                Int32 index = this.sections.IndexOf(focused);
                                ProlinkTextBox backSection = this.sections[index - 1];
                                backSection.SelectionStart = backSection.TextLength;
                                backSection.Focus();
                            }
                        }
                        break;
                    }
                case Keys.Right:
                case Keys.Down:
                    {
                        // At the end of any section except the last, Right or Down moves to the
                        // next section with the caret at its start.
                        if ((section.SelectionStart == section.TextLength) && (section != this.sections[3]))
                        {
                            ProlinkTextBox focused = this.GetFocusedSection();
                            if (focused != null)
                            {
                                Int32 index = this.sections.IndexOf(focused);
                                ProlinkTextBox foreSection = this.sections[index + 1];
                                foreSection.SelectionStart = 0;
                                foreSection.Focus();
                            }
                        }
                        break;
                    }
            }
        }
        private void tb_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // Fire off the keyPress event.
            this.OnKeyPress(e);
            if (e.Handled)
            {
                return;
            }

            ProlinkTextBox section = (ProlinkTextBox)sender;
            ProlinkTextBox focused = null;
            switch (e.KeyChar)
            {
                case (Char)Keys.Back:
                    {
                        // Backspace with the caret at the start and nothing selected moves into
                        // the previous section and deletes its last character. Returning without
                        // setting Handled leaves the key to the current box, where it has nothing
                        // to delete.
                        if ((section.SelectionStart == 0) &&
                            (section.SelectionLength == 0) &&
                            (section != this.sections[0]))
                        {
                            focused = this.GetFocusedSection();
                            if (focused != null)
                            {
                                Int32 index = this.sections.IndexOf(focused);
                                ProlinkTextBox backSection = this.sections[index - 1];
                                if (backSection.TextLength > 0)
                                {
                                    backSection.Text = backSection.Text.Substring(0, backSection.TextLength - 1);
                                }
                                backSection.SelectionStart = backSection.TextLength;
                                backSection.Focus();
                            }
                            return;
                        }
                        break;
                    }
                case '.':
                    {
                        // With wrap false, '.' in the last section finds no next control and focus
                        // stays there, so that section's own text gets selected. Handled stops the
                        // dot being typed.
                        this.SelectNextControl(section, true, false, false, false);
                        focused = this.GetFocusedSection();
                        if (focused != null)
                        {
                            focused.SelectionStart = 0;
                            focused.SelectionLength = focused.TextLength;
                        }
                        e.Handled = true;
                        return;
                    }
                default:
                    {
                        if (Char.IsDigit(e.KeyChar))
                        {
                            // A digit typed into a section that already holds MaxLength - 1 (two)
                            // characters, with nothing selected, moves focus to the next section
                            // and selects its text. The last section never advances.
                            if ((section.SelectionLength == 0) &&
                                (section.TextLength == (section.MaxLength - 1)) &&
                                (section != this.sections[3]))
                            {
                                this.SelectNextControl(section, true, false, false, false);
                                focused = this.GetFocusedSection();
                                if (focused != null)
                                {
                                    focused.SelectionStart = 0;
                                    focused.SelectionLength = focused.TextLength;
                                }
                            }
                        }
                        else
                        {

                            // Any other non-digit character is suppressed; Backspace does not
                            // reach here because its case breaks out of the switch first.
                            e.Handled = true;
                        }
                        break;
                    }
            }
        }
        private void tb_KeyUp(Object sender, KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }
        private void tb_TextChanged(Object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Sections are reported 1-based, so the third box raises field number 3.
            Int32 number = this.sections.IndexOf((ProlinkTextBox)textBox) + 1;
            Int32 value = String.IsNullOrEmpty(textBox.Text) ? 0 : Int32.Parse(textBox.Text);
            // The event is raised before the range check, so typing "300" reports (3, 300) and
            // then (3, 0) when clearing the text triggers this handler again.
            this.OnFieldChanged(new FieldChangedEventArgs(number, value));
            if (value > 255)
            {
                textBox.Text = String.Empty;
                textBox.Focus();
            }
        }
        #endregion
    }
}
