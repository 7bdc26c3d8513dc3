/*
 * A calibration screen that shows a value's current reading, its minimum, maximum and units, and
 * takes a new value typed through an on-screen numeric keyboard. The typed text is handed out
 * unparsed through NewValue when the Update button or the Enter key is pressed. An optional list
 * shows associated datapoints. Scrolling that list raises UnsubscribeAssociatedDatapoints when it
 * starts and SubscribeAssociatedDataPoints when it ends. A listener can then read the visible rows
 * with GetDatapointsToSubscribe and push new readings back through UpdateDatapointValues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Prolink.Controls;
using OpenNETCF.IoC;
using Dorvodor.Ultra.Plugin.Base.Views;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Generic.Views
{
    /// <summary>
    /// Class GenericNumericCalibrationView implements the Generic Numeric Calibration view functionality
    /// </summary>
    public class GenericNumericCalibrationView : GenericView, IGenericNumericCalibrationView
    {
        /// <summary>
        /// Lower bound on the number of sample characters UpdateTextBoxWidth sizes the entry box
        /// for, so short values still get a usable box.
        /// </summary>
        readonly int minNumCharacters = 4;
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericNumericCalibrationView" /> class.
        /// </summary>
        public GenericNumericCalibrationView()
        {
            InitializeComponent();
            Info.Enabled = true;

            // The list stays hidden until ShowParameters first fills it.
            AssociatedParameters.Visible = false;
        }

        private void UpdateView()
        {
            // Called from TextChanged, so the Update button is enabled only while the entry box
            // holds at least one character.
            this.StartButtonEnabled = (newTxtValueBox.TextLength > 0);
        }

        #region IGenericNumericCalibrationView Members

        /// <summary>
        /// Carries the raw text of the entry box; no number parsing or range check against the min
        /// and max labels happens here.
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> NewValue;

        public event EventHandler SubscribeAssociatedDataPoints;

        public event EventHandler UnsubscribeAssociatedDatapoints;

        /// <summary>
        /// This function adds the associated datapoints to the list on the screen
        /// </summary>
        /// <param name="datapoints"></param>
        public void ShowParameters(IList<Datapoint> datapoints) 
        {
            if (!AssociatedParameters.Visible)
            {
                AssociatedParameters.Visible = true;
            }
            // BeginUpdate and EndUpdate batch the redraw for the whole loop.
            AssociatedParameters.BeginUpdate();
            
            // Distinct drops repeated datapoints within one call, but rows are only appended, so
            // calling again adds rows next to the existing ones. Each row's Tag keeps its
            // Datapoint so the lookups below can match it.
            foreach (var datapoint in datapoints.Distinct())
            {
                var listItem = new ProlinkListItem(datapoint.LongDescription);
                listItem.ShowSeparator = true;
                listItem.Tag = datapoint;
                var subItem = new ProlinkListSubItem { Text = datapoint.ValueWithUnit };
                listItem.SubItems.Add(subItem);

                AssociatedParameters.Items.Add(listItem);
            }

            AssociatedParameters.EndUpdate();
        }

        /// <summary>
        /// This function gets the currently displayed datapoints
        /// </summary>
        /// <returns>List of datapoints</returns>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> datapointList = new List<Datapoint>();
            // Only rows from TopIndex to BottomIndex inclusive are collected. For example, top 3
            // and bottom 9 gives 7 entries. A row whose Tag is not a Datapoint adds null.
            int topIndex = AssociatedParameters.TopIndex;
            int bottomIndex = AssociatedParameters.BottomIndex;

            for (int i = topIndex; i <= bottomIndex; ++i)
            {
                datapointList.Add(this.AssociatedParameters.Items[i].Tag as Datapoint);
            }

            return datapointList;
        }

        /// <summary>
        /// This function updates the display datapoint values
        /// </summary>
        /// <param name="datapoint"></param>
        public void UpdateDatapointValues(Datapoint datapoint)
        {
            // Since datapoints are usually displayed together, we'll loop between the
            // topIndex and the bottomIndex for faster update times
            int topIndex = AssociatedParameters.TopIndex;
            int bottomIndex = AssociatedParameters.BottomIndex;

            // Only visible rows are searched, and the loop returns at the first row whose Id
            // matches. Readings for rows scrolled out of view are dropped.
            for (int i = topIndex; i <= bottomIndex; ++i)
            {
                var listItem = AssociatedParameters.Items[i];
                var commandPoint = listItem.Tag as Datapoint;

                if (commandPoint != null && commandPoint.Id == datapoint.Id)
                {
                    // Index 1 is treated as the value column filled from ValueWithUnit.
                    listItem.SubItems[1].Text = datapoint.ValueWithUnit;
                    return;
                }
            }
        }

        /// <summary>
        /// This function updates the current value of the datapoint
        /// </summary>
        /// <param name="datapoint"></param>
        public void UpdateCurrentValue(Datapoint datapoint)
        {
            // Shows Value without its unit; the unit appears in unitLbl.
            labelCurrentValue.Text = datapoint.Value;
        }
        #endregion

        public void UpdateMinMaxValues(string minVal, string maxVal, string units)
        {
            // The unit label is made visible unless units is STRING or SCALAR in any letter case.
            // Nothing here hides it again. The text is set either way.
            if (units.ToUpper().CompareTo("STRING") != 0 &&
                units.ToUpper().CompareTo("SCALAR") != 0)
                this.unitLbl.Visible = true;
            this.maxlbl.Text = maxVal;
            this.minlbl.Text = minVal;
            this.unitLbl.Text = units;
        }
        public void UpdateTextBoxWidth(int length)
        {
            // A length of 2 gives "ZZZZ" (the minimum of 4), and a length of 10 gives ten Z
            // characters. The box width becomes the measured width plus a 5 pixel margin.
            int textLength = System.Math.Max(minNumCharacters, length);
            int MARGIN = 5;
            string testString = string.Empty;

            for (int i = 0; i < textLength; i++)
                testString += "Z";
            using (Graphics g = CreateGraphics())
            {
                Size size = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(g, testString, newTxtValueBox.Font);
                newTxtValueBox.Width = size.Width + MARGIN;
            }
        }

        /// <summary>
        /// The Update button sends the current entry text to NewValue subscribers.
        /// </summary>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            if (NewValue != null)
            {
                NewValue(this, new GenericEventArgs<string>(newTxtValueBox.Text));
            }
        }

        private void newTxtValueBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits the text. Backspace, '-' and '.' pass through. Any other key that
            // char.IsNumber rejects is swallowed by setting Handled.
            switch (e.KeyChar)
            {
                case (char)Keys.Enter:
                    // Allow user to hit the enter button to trigger the finish event
                    if (NewValue != null)
                    {
                        NewValue(this, new GenericEventArgs<string>(newTxtValueBox.Text));
                    }
                    break;

                case (char)Keys.Back:   // Backspace
                    break;

                case '-':
                    break;

                case '.':
                    break;
                default:
                    if (!char.IsNumber(e.KeyChar))
                    {
                        e.Handled = true;
                    }
                    break;
            }
        }

        private void newTxtValueBox_TextChanged(object sender, EventArgs e)
        { 
            UpdateView();
        }

        private void newTxtValueBox_Click(object sender, EventArgs e)
        {
            // Opens the numeric keyboard, enables both buttons, and then clears the box so entry
            // starts empty.
            Keyboard.Show(newTxtValueBox, InputType.Numeric);
            this.QuitButtonEnabled = true;
            this.StartButtonEnabled = true;
            newTxtValueBox.Text = string.Empty;
        }

        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            // Scrolling stops live updates, so the visible range can change without values being
            // written to shifted rows.
            if (UnsubscribeAssociatedDatapoints != null)
            {
                UnsubscribeAssociatedDatapoints(this, e);
            }
        }

        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            if (SubscribeAssociatedDataPoints != null)
            {
                // Lets the listener subscribe again for whatever rows are now visible.
                SubscribeAssociatedDataPoints(this, e);
            }
        }

        private void Info_Click(object sender, EventArgs e)
        {
            base.OnShowInfoText();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose; the base class
            // handles the rest.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the inherited Info, Start, Quit and panel controls, creates this view's labels,
        /// entry box and list, and connects the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.prolinkLabel2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMaximumValueHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMinimumValueHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelNewValueHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.newTxtValueBox = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.maxlbl = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.minlbl = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.unitLbl = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCurrentValue = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelCurrentValueHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Info
            // 
            this.Info.Click += new System.EventHandler(this.Info_Click);
            // 
            // buttonStartTest
            // 
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonStartTest.Text = "Update";
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.labelCurrentValue);
            this.specialTestPanel1.Controls.Add(this.labelCurrentValueHeader);
            this.specialTestPanel1.Controls.Add(this.unitLbl);
            this.specialTestPanel1.Controls.Add(this.minlbl);
            this.specialTestPanel1.Controls.Add(this.maxlbl);
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.labelMaximumValueHeader);
            this.specialTestPanel1.Controls.Add(this.labelNewValueHeader);
            this.specialTestPanel1.Controls.Add(this.newTxtValueBox);
            this.specialTestPanel1.Controls.Add(this.labelMinimumValueHeader);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.specialTestPanel1.Size = new System.Drawing.Size(800, 500);
            // 
            // prolinkLabel2
            // 
            this.prolinkLabel2.BackColor = System.Drawing.Color.White;
            this.prolinkLabel2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel2.Location = new System.Drawing.Point(41, 65);
            this.prolinkLabel2.Name = "prolinkLabel2";
            this.prolinkLabel2.Size = new System.Drawing.Size(112, 27);
            this.prolinkLabel2.TabIndex = 17;
            this.prolinkLabel2.Text = "New Value:";
            // 
            // labelMaximumValueHeader
            // 
            this.labelMaximumValueHeader.BackColor = System.Drawing.Color.White;
            this.labelMaximumValueHeader.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelMaximumValueHeader.Location = new System.Drawing.Point(132, 152);
            this.labelMaximumValueHeader.Name = "labelMaximumValueHeader";
            this.labelMaximumValueHeader.Size = new System.Drawing.Size(160, 30);
            this.labelMaximumValueHeader.TabIndex = 2;
            this.labelMaximumValueHeader.Text = "Maximum Value :";
            this.labelMaximumValueHeader.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelMinimumValueHeader
            // 
            this.labelMinimumValueHeader.BackColor = System.Drawing.Color.White;
            this.labelMinimumValueHeader.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelMinimumValueHeader.Location = new System.Drawing.Point(132, 113);
            this.labelMinimumValueHeader.Name = "labelMinimumValueHeader";
            this.labelMinimumValueHeader.Size = new System.Drawing.Size(160, 30);
            this.labelMinimumValueHeader.TabIndex = 3;
            this.labelMinimumValueHeader.Text = "Minimum Value :";
            this.labelMinimumValueHeader.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelNewValueHeader
            // 
            this.labelNewValueHeader.BackColor = System.Drawing.Color.White;
            this.labelNewValueHeader.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelNewValueHeader.Location = new System.Drawing.Point(132, 77);
            this.labelNewValueHeader.Name = "labelNewValueHeader";
            this.labelNewValueHeader.Size = new System.Drawing.Size(160, 30);
            this.labelNewValueHeader.TabIndex = 4;
            this.labelNewValueHeader.Text = "New Value :";
            this.labelNewValueHeader.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // newTxtValueBox
            // 
            this.newTxtValueBox.BackColor = System.Drawing.Color.White;
            this.newTxtValueBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.newTxtValueBox.InputType = Dorvodor.Prolink.Controls.InputType.Numeric;
            this.newTxtValueBox.Location = new System.Drawing.Point(306, 77);
            this.newTxtValueBox.MaxLength = 50;
            this.newTxtValueBox.Name = "newTxtValueBox";
            this.newTxtValueBox.Size = new System.Drawing.Size(117, 29);
            this.newTxtValueBox.TabIndex = 5;
            this.newTxtValueBox.TextChanged += new System.EventHandler(this.newTxtValueBox_TextChanged);
            this.newTxtValueBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.newTxtValueBox_KeyPress);
            this.newTxtValueBox.Click += new System.EventHandler(this.newTxtValueBox_Click);
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2});
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.ItemHeight = 30;
            this.AssociatedParameters.Location = new System.Drawing.Point(3, 259);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(794, 238);
            this.AssociatedParameters.TabIndex = 8;
            this.AssociatedParameters.Visible = false;
            this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Spring = true;
            this.prolinkListColumnHeader1.Text = "Parameters";
            this.prolinkListColumnHeader1.Width = 450;
            // 
            // prolinkListColumnHeader2
            // 
            this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader2.Text = "Value";
            this.prolinkListColumnHeader2.Width = 345;
            // 
            // maxlbl
            // 
            this.maxlbl.BackColor = System.Drawing.Color.White;
            this.maxlbl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.maxlbl.Location = new System.Drawing.Point(306, 152);
            this.maxlbl.Name = "maxlbl";
            this.maxlbl.Size = new System.Drawing.Size(117, 30);
            this.maxlbl.TabIndex = 9;
            this.maxlbl.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // minlbl
            // 
            this.minlbl.BackColor = System.Drawing.Color.White;
            this.minlbl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.minlbl.Location = new System.Drawing.Point(306, 113);
            this.minlbl.Name = "minlbl";
            this.minlbl.Size = new System.Drawing.Size(117, 30);
            this.minlbl.TabIndex = 10;
            this.minlbl.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // unitLbl
            // 
            this.unitLbl.BackColor = System.Drawing.Color.White;
            this.unitLbl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.unitLbl.Location = new System.Drawing.Point(429, 40);
            this.unitLbl.Name = "unitLbl";
            this.unitLbl.Size = new System.Drawing.Size(148, 30);
            this.unitLbl.TabIndex = 14;
            this.unitLbl.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // labelCurrentValue
            // 
            this.labelCurrentValue.BackColor = System.Drawing.Color.White;
            this.labelCurrentValue.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCurrentValue.Location = new System.Drawing.Point(306, 40);
            this.labelCurrentValue.Name = "labelCurrentValue";
            this.labelCurrentValue.Size = new System.Drawing.Size(117, 30);
            this.labelCurrentValue.TabIndex = 13;
            this.labelCurrentValue.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // labelCurrentValueHeader
            // 
            this.labelCurrentValueHeader.BackColor = System.Drawing.Color.White;
            this.labelCurrentValueHeader.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelCurrentValueHeader.Location = new System.Drawing.Point(132, 40);
            this.labelCurrentValueHeader.Name = "labelCurrentValueHeader";
            this.labelCurrentValueHeader.Size = new System.Drawing.Size(160, 30);
            this.labelCurrentValueHeader.TabIndex = 12;
            this.labelCurrentValueHeader.Text = "Current Value :";
            this.labelCurrentValueHeader.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // GenericNumericCalibrationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "GenericNumericCalibrationView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Never assigned in this class, so the Dispose check skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dorvodor.Prolink.Controls.ProlinkLabel prolinkLabel2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMaximumValueHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelNewValueHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMinimumValueHeader;
        private Dorvodor.Prolink.Controls.ProlinkTextBox newTxtValueBox;
        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
        private Dorvodor.Prolink.Controls.ProlinkLabel minlbl;
        private Dorvodor.Prolink.Controls.ProlinkLabel maxlbl;
        private Dorvodor.Prolink.Controls.ProlinkLabel unitLbl;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCurrentValue;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCurrentValueHeader;
    }
}
