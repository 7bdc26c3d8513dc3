/*
 * Shows a screen for entering a new string value for a datapoint next to its current value, with
 * an optional list of associated parameters and their live values. The presenter fills the list
 * with ShowParameters, asks GetDatapointsToSubscribe which datapoints to watch, and pushes
 * readings back through UpdateDatapointValues and UpdateCurrentValue. Scrolling the list raises
 * UnsubscribeAssociatedDatapoints when it starts and SubscribeAssociatedDataPoints when it ends,
 * so subscriptions follow the rows on screen. Pressing the start button checks the entry, disables
 * the text box and raises NewValue with the entered text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE;
using Dorvodor.CE.Drawing;
using Dorvodor.IQ.Graph;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Prolink.Controls;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Ultra.Plugin.Base.Views;

namespace Dorvodor.Prolink.Generic.Views
{
    public class GenericStringCalibrationView : GenericView, IGenericStringCalibrationView
    {
        /// <summary>
        /// Set only through SetCharacterLimit. Until then it stays 0, so Checkbounds rejects any
        /// non-empty entry.
        /// </summary>
        private int maxCharacterLimit;

        private IContainer components;
        private ProlinkLabel prolinkLabel2;
        private ProlinkLabel labelNewValueHeader;
        private ProlinkTextBox newTxtValueBox;
        private ProlinkLabel labelStatusText;
        private ProlinkList AssociatedParameters;
        private ProlinkListColumnHeader prolinkListColumnHeader1;
        private ProlinkListColumnHeader prolinkListColumnHeader2;
        private ProlinkLabel labelStatusHeader;
        private ProlinkLabel labelCurrentValue;
        private ProlinkLabel labelCurrentValueHeader;

        public string strNewValue = string.Empty;

        public GenericStringCalibrationView()
        {
            InitializeComponent();
        }

        public event EventHandler<GenericEventArgs<string>> NewValue;

        public event EventHandler SubscribeAssociatedDataPoints;

        public event EventHandler UnsubscribeAssociatedDatapoints;

        public string DatapointDescription
        {
            get { return specialTestPanel1.Text; }
            set { specialTestPanel1.Text = value; }
        }

        public string TestStatus
        {
            get { return labelStatusText.Text; }
            set { labelStatusText.Text = value; }
        }

        /// <summary>
        /// The getter reads only the text label, while the setter shows or hides the header and the
        /// text together.
        /// </summary>
        public bool StatusRowVisible
        {
            get { return labelStatusText.Visible; }
            set
            {
                labelStatusHeader.Visible = value;
                labelStatusText.Visible = value;
            }
        }

        public bool AssociatedParametersVisible
        {
            get { return AssociatedParameters.Visible; }
            set { AssociatedParameters.Visible = value; }
        }

        /// <summary>
        /// Keeps the typing limit of the box and the bound used by Checkbounds the same. For
        /// example, a value of 8 sets both to 8.
        /// </summary>
        public int SetCharacterLimit
        {
            set
            {
                maxCharacterLimit = value;
                newTxtValueBox.MaxLength = value;
            }
        }

        /// <summary>
        /// Appends one row per call and never checks for duplicates. The datapoint is stored in Tag
        /// so later lookups can match the row by Id. The sub-item at index 1 is the Value column.
        /// </summary>
        public void ShowParameters(Datapoint datapoint)
        {
            if (!AssociatedParameters.Visible) AssociatedParameters.Visible = true;
            AssociatedParameters.BeginUpdate();
            var item = new ProlinkListItem(datapoint.LongDescription) {Tag = datapoint};
            item.SubItems.Add(datapoint.ValueWithUnit);
            AssociatedParameters.Items.Add(item);
            AssociatedParameters.EndUpdate();
        }

        /// <summary>
        /// Collects only the rows from TopIndex to BottomIndex, which are the rows on screen. For
        /// example, with 20 rows, top 5 and bottom 12, it returns 8 datapoints. It returns an empty
        /// list when the list has no rows.
        /// </summary>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> dpList = new List<Datapoint>();
            if ((AssociatedParameters != null) && (AssociatedParameters.Items.Count > 0))
            {
                var topIndex = AssociatedParameters.TopIndex;
                var bottomIndex = AssociatedParameters.BottomIndex;
                for (var ii = topIndex; ii <= bottomIndex; ii++)
                {
                    var dp = AssociatedParameters.Items[ii].Tag as Datapoint;
                    if (dp != null)
                        dpList.Add(dp);
                }
            }
            return dpList;
        }

        /// <summary>
        /// Searches only the rows on screen and updates the Value column of the first row whose
        /// datapoint Id matches. Rows scrolled out of view keep their old text.
        /// </summary>
        public void UpdateDatapointValues(Datapoint datapoint)
        {
            if ((AssociatedParameters != null) && (AssociatedParameters.Items.Count > 0))
            {
                var topIndex = AssociatedParameters.TopIndex;
                var bottomIndex = AssociatedParameters.BottomIndex;
                for (var ii = topIndex; ii <= bottomIndex; ii++)
                {
                    var presentItem = AssociatedParameters.Items[ii];
                    var dp = presentItem.Tag as Datapoint;
                    if (dp != null && dp.Id == datapoint.Id)
                    {
                        presentItem.SubItems[1].Text = datapoint.ValueWithUnit;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses Value rather than ValueWithUnit, so the current value is shown without its unit.
        /// </summary>
        public void UpdateCurrentValue(Datapoint datapoint)
        {
            var strDatapoint3 = datapoint.Value;
            labelCurrentValue.Text = strDatapoint3;
        }

        /// <summary>
        /// The start button handler also disables the box, so the presenter sets this to true to
        /// allow another entry.
        /// </summary>
        public bool NewValueStatus
        {
            get { return newTxtValueBox.Enabled; }
            set { newTxtValueBox.Enabled = value; }
        }

         /// <summary>
         /// Shows an error dialog and returns false when the text is longer than maxCharacterLimit.
         /// </summary>
         private bool Checkbounds()
        {
            if (newTxtValueBox.TextLength > maxCharacterLimit)
            {
                IMessageDialogService messageDialogService = RootWorkItem.Services.Get<IMessageDialogService>();
                messageDialogService.ShowDialog(string.Format("Error: Value must be {0} characters long.", maxCharacterLimit), MessageDialogButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in order: empty text first, then length. Only after both pass is the box
        /// disabled and NewValue raised. The box stays disabled until NewValueStatus is set to
        /// true.
        /// </summary>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            if (newTxtValueBox.Text == string.Empty)
            {
                IMessageDialogService messageDialogService = RootWorkItem.Services.Get<IMessageDialogService>();
                messageDialogService.ShowDialog("Error: No data entered.", MessageDialogButtons.OK);
                return;
            }

            if (Checkbounds() == false) return;
            newTxtValueBox.Enabled = false;
            if (NewValue != null)
            {
                NewValue(this, new GenericEventArgs<string>(newTxtValueBox.Text));
            }
        }

        /// <summary>
        /// Setting Text replaces the whole content, so Select puts the caret back at the end after
        /// the text is upper-cased.
        /// </summary>
        private void prolinkTextBox1_KeyUp(object sender, KeyEventArgs e)
        {
           if (newTxtValueBox.TextLength > 0)
            {
               newTxtValueBox.Text = newTxtValueBox.Text.ToUpper();
                newTxtValueBox.Select(newTxtValueBox.TextLength, 0);
            }
        }
        private bool IsHexChar(char current_char)
        {
            if (((current_char >= '0') && (current_char <= '9')) || ((current_char >= 'a') && (current_char <= 'f')) || ((current_char >= 'A') && (current_char <= 'F')))
                return true;
            return false;
        }
              
        /// <summary>
        /// Lets backspace (char 8), '-', '.', letters and digits through. Any other key is
        /// suppressed through Handled, and a dialog is shown.
        /// </summary>
        private void prolinkTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)8:
                case '-':
                case '.':
                    break;
                default:
                    if (!Char.IsLetterOrDigit(e.KeyChar))
                    {
                        e.Handled = true;
                        IMessageDialogService messageDialogService = RootWorkItem.Services.Get<IMessageDialogService>();
                        messageDialogService.ShowDialog("Enter numeric values.", MessageDialogButtons.OK);
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears the previous status, then opens the on-screen keyboard in full mode, not the
        /// Numeric input type set on the box.
        /// </summary>
        private void prolinkTextBox1_Click(object sender, EventArgs e)
        {
            labelStatusText.Text = string.Empty;
            Keyboard.Show(newTxtValueBox, InputType.Full);
        }

        /// <summary>
        /// Pairs with the scroll-ended handler so that datapoints are not watched while the visible
        /// rows change.
        /// </summary>
        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            UnsubscribeAssociatedDatapoints(this, e);
        }

        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            SubscribeAssociatedDataPoints(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex call moves its control to index 0, so the last one, Info, ends up in
        /// front. MaxLength starts at 50 until SetCharacterLimit replaces it. The parameter list
        /// starts hidden and is shown by ShowParameters.
        /// </summary>
        private void InitializeComponent()
        {
            prolinkLabel2 = new ProlinkLabel();
            labelNewValueHeader = new ProlinkLabel();
            newTxtValueBox = new ProlinkTextBox();
            labelStatusText = new ProlinkLabel();
            AssociatedParameters = new ProlinkList();
            prolinkListColumnHeader1 = new ProlinkListColumnHeader();
            prolinkListColumnHeader2 = new ProlinkListColumnHeader();
            labelStatusHeader = new ProlinkLabel();
            labelCurrentValue = new ProlinkLabel();
            labelCurrentValueHeader = new ProlinkLabel();
            specialTestPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // buttonStartTest
            // 
            buttonStartTest.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            buttonStartTest.Text = "Update";
            // 
            // buttonQuitTest
            // 
            buttonQuitTest.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            specialTestPanel1.Controls.Add(labelCurrentValue);
            specialTestPanel1.Controls.Add(labelStatusHeader);
            specialTestPanel1.Controls.Add(AssociatedParameters);
            specialTestPanel1.Controls.Add(labelCurrentValueHeader);
            specialTestPanel1.Controls.Add(labelNewValueHeader);
            specialTestPanel1.Controls.Add(newTxtValueBox);
            specialTestPanel1.Controls.Add(labelStatusText);
            specialTestPanel1.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            specialTestPanel1.Size = new Size(800, 500);
            specialTestPanel1.Controls.SetChildIndex(labelStatusText, 0);
            specialTestPanel1.Controls.SetChildIndex(newTxtValueBox, 0);
            specialTestPanel1.Controls.SetChildIndex(labelNewValueHeader, 0);
            specialTestPanel1.Controls.SetChildIndex(labelCurrentValueHeader, 0);
            specialTestPanel1.Controls.SetChildIndex(AssociatedParameters, 0);
            specialTestPanel1.Controls.SetChildIndex(labelStatusHeader, 0);
            specialTestPanel1.Controls.SetChildIndex(labelCurrentValue, 0);
            specialTestPanel1.Controls.SetChildIndex(Info, 0);
            // 
            // prolinkLabel2
            // 
            prolinkLabel2.Font = new Font("Arial", 14F, FontStyle.Regular);
            prolinkLabel2.Location = new Point(41, 65);
            prolinkLabel2.Name = "prolinkLabel2";
            prolinkLabel2.Size = new Size(112, 27);
            prolinkLabel2.TabIndex = 0;
            prolinkLabel2.Text = "New Value:";
            // 
            // labelNewValueHeader
            // 
            labelNewValueHeader.Font = new Font("Arial", 14F, FontStyle.Regular);
            labelNewValueHeader.Location = new Point(170, 92);
            labelNewValueHeader.Name = "labelNewValueHeader";
            labelNewValueHeader.Size = new Size(160, 26);
            labelNewValueHeader.TabIndex = 6;
            labelNewValueHeader.Text = "New Value :";
            labelNewValueHeader.TextAlign = ContentAlignmentEx.MiddleRight;
            // 
            // newTxtValueBox
            // 
            newTxtValueBox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            newTxtValueBox.InputType = InputType.Numeric;
            newTxtValueBox.Location = new Point(336, 92);
            newTxtValueBox.MaxLength = 50;
            newTxtValueBox.Name = "newTxtValueBox";
            newTxtValueBox.Size = new Size(299, 26);
            newTxtValueBox.TabIndex = 5;
            newTxtValueBox.Click += new EventHandler(prolinkTextBox1_Click);
            newTxtValueBox.KeyUp += new KeyEventHandler(prolinkTextBox1_KeyUp);
            newTxtValueBox.KeyPress += new KeyPressEventHandler(prolinkTextBox1_KeyPress);
            // 
            // labelStatusText
            // 
            labelStatusText.Font = new Font("Arial", 12F, FontStyle.Bold);
            labelStatusText.Location = new Point(94, 137);
            labelStatusText.Name = "labelStatusText";
            labelStatusText.Size = new Size(683, 25);
            labelStatusText.TabIndex = 5;
            labelStatusText.TextAlign = ContentAlignmentEx.MiddleLeft;
            // 
            // AssociatedParameters
            // 
            AssociatedParameters.BackColor = Color.Cornsilk;
            AssociatedParameters.BorderStyle = BorderStyle.Fixed3D;
            AssociatedParameters.ColumnHeight = 30;
            AssociatedParameters.Columns.AddRange(new ProlinkListColumnHeader[] {prolinkListColumnHeader1, prolinkListColumnHeader2});
            AssociatedParameters.HeaderFont = new Font("Tahoma", 14F, FontStyle.Bold);
            AssociatedParameters.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            AssociatedParameters.Location = new Point(3, 178);
            AssociatedParameters.Name = "AssociatedParameters";
            AssociatedParameters.Size = new Size(794, 316);
            AssociatedParameters.TabIndex = 4;
            AssociatedParameters.ValueMember = null;
            AssociatedParameters.Visible = false;
            AssociatedParameters.VerticalScrollEnded += new EventHandler(AssociatedParameters_VerticalScrollEnded);
            AssociatedParameters.VerticalScrollStarted += new EventHandler(AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            prolinkListColumnHeader1.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            prolinkListColumnHeader1.Spring = true;
            prolinkListColumnHeader1.Text = "Parameters";
            prolinkListColumnHeader1.Width = 450;
            // 
            // prolinkListColumnHeader2
            // 
            prolinkListColumnHeader2.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            prolinkListColumnHeader2.Text = "Value";
            prolinkListColumnHeader2.Width = 345;
            // 
            // labelStatusHeader
            // 
            labelStatusHeader.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            labelStatusHeader.Location = new Point(14, 137);
            labelStatusHeader.Name = "labelStatusHeader";
            labelStatusHeader.Size = new Size(76, 25);
            labelStatusHeader.TabIndex = 1;
            labelStatusHeader.Text = "Status:";
            labelStatusHeader.TextAlign = ContentAlignmentEx.MiddleRight;
            // 
            // labelCurrentValue
            // 
            labelCurrentValue.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            labelCurrentValue.Location = new Point(336, 51);
            labelCurrentValue.Name = "labelCurrentValue";
            labelCurrentValue.Size = new Size(299, 26);
            labelCurrentValue.TabIndex = 2;
            labelCurrentValue.TextAlign = ContentAlignmentEx.MiddleLeft;
            // 
            // labelCurrentValueHeader
            // 
            labelCurrentValueHeader.Font = new Font("Arial", 14F, FontStyle.Regular);
            labelCurrentValueHeader.Location = new Point(170, 51);
            labelCurrentValueHeader.Name = "labelCurrentValueHeader";
            labelCurrentValueHeader.Size = new Size(160, 26);
            labelCurrentValueHeader.TabIndex = 3;
            labelCurrentValueHeader.Text = "Current Value :";
            labelCurrentValueHeader.TextAlign = ContentAlignmentEx.MiddleRight;
            // 
            // GenericStringCalibrationView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            InfoButtonVisible = true;
            Name = "GenericStringCalibrationView";
            StartButtonText = "Update";
            specialTestPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
