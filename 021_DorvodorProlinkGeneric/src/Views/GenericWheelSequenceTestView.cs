/*
 * Drives a six-row wheel sequence test screen in which each wheel gets one row showing its name,
 * its speed and the order in which it was detected. The constructor first builds the designer
 * labels and then binds each row's three labels into a WheelLineItem, kept in a list whose index
 * matches the row. The caller assigns datapoints with SetWheelDatapoints, which hides the rows it
 * leaves unused. It then feeds readings to UpdateDatapointValue, which fills a row only the first
 * time its wheel reports, and stamps it from a running counter. Pressing Start disables the button
 * and raises StartTestButtonClicked.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Dorvodor.CE.Drawing;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.Xvds;

using Dorvodor.Ultra.Plugin.Base.Views;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.Prolink.Generic.Views
{
    /// <summary>
    /// Wheel Sequence Test View for Generic plugin.
    /// Derived from GenericView.
    /// </summary>
    public class GenericWheelSequenceTestView : GenericView, IMirabexWheelSequenceTestView
    {
        #region Private Fields

        /// <summary>
        /// Keep track of current number of detected wheels.
        /// </summary>
        private int currentNumber = 0;

        /// <summary>
        /// Keep track of wheels.
        /// </summary>
        private List<WheelLineItem> lineItems = new List<WheelLineItem>();

        #endregion Private Fields

        #region Event handlers

        /// <summary>
        /// Declare event exposed by this view.
        /// </summary>
        public event EventHandler StartTestButtonClicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public GenericWheelSequenceTestView()
        {
            // Must run before InitializeWheels, because that method reads the label fields created
            // here.
            InitializeComponent();

            InitializeWheels();
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Initializes the WheelLineItems control list with the line items controls.
        /// </summary>
        private void InitializeWheels()
        {
            // Clearing first keeps the list at exactly six rows if this method runs again, so list
            // indexes always map to wheels 1 through 6.
            if (lineItems.Count > 0)
            {
                lineItems.Clear();
            }

            // Insertion order matters: index 0 is wheel 1 and index 5 is wheel 6.
            // SetWheelDatapoints fills and hides rows by these indexes.
            WheelLineItem w1 = new WheelLineItem(null, this.labelWheel1, this.labelMax1, this.labelOrder1);
            lineItems.Add(w1);
            WheelLineItem w2 = new WheelLineItem(null, this.labelWheel2, this.labelMax2, this.labelOrder2);
            lineItems.Add(w2);
            WheelLineItem w3 = new WheelLineItem(null, this.labelWheel3, this.labelMax3, this.labelOrder3);
            lineItems.Add(w3);
            WheelLineItem w4 = new WheelLineItem(null, this.labelWheel4, this.labelMax4, this.labelOrder4);
            lineItems.Add(w4);
            WheelLineItem w5 = new WheelLineItem(null, this.labelWheel5, this.labelMax5, this.labelOrder5);
            lineItems.Add(w5);
            WheelLineItem w6 = new WheelLineItem(null, this.labelWheel6, this.labelMax6, this.labelOrder6);
            lineItems.Add(w6);

        }
        #endregion

        #region Overrides

        /// <summary>
        /// Click the Start button will raise a public event
        /// the presenter can subscribe to perform the desired action.
        /// Must override to provide custom behavior.
        /// </summary>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            // The button is disabled before subscribers run, so it stays disabled while the
            // presenter handles the click.
            base.StartButtonEnabled = false;

            // Call the event handler
            if (this.StartTestButtonClicked != null)
            {
                // Reached only when there is at least one subscriber; with none, the click only
                // disables the button.
                this.StartTestButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// Show relevant text info
        /// </summary>
        private void Info_Click(object sender, System.EventArgs e)
        {
            OnShowInfoText();
        }

        #endregion // Overrides

        #region Public methods

        public int ProcessWorkItem(short command, string[] data)
        {
            return 1;
        }

        /// <summary>
        /// Initial values.
        /// Assigns the wheel datapoints to the line items and hides the unused ones.
        /// </summary>
        /// <param name="wheels">Wheel speeds to set</param>
        public void SetWheelDatapoints(List<Datapoint> wheels)
        {
            // Datapoints go to rows by position: the first datapoint fills wheel 1's row, and so
            // on.
            int i = 0;
            foreach (Datapoint dp in wheels)
            {
                // Passing more than six datapoints throws ArgumentOutOfRangeException here,
                // because the list holds only six rows.
                lineItems[i].DP = dp;
                i++;
            }
            // Every row past the last datapoint is hidden. For example, four datapoints leave i at
            // 4, which hides rows 5 and 6.
            while (i < 6)
            {
                lineItems[i++].Visible = false;
            }
        }

        /// <summary>
        /// Update list of wheels detected in order based on datapoint value.
        /// </summary>
        /// <param name="dp">Datapoint containing wheel speed value</param>
        public void UpdateDatapointValue(Datapoint dp)
        {
            // Every row is checked, so a datapoint whose Id matches no row changes nothing.
            foreach (WheelLineItem wli in lineItems)
            {
                // A row is filled only while its Number is null or empty. Later readings for a
                // wheel that already has an order number are ignored.
                if (dp.Id == wli.Id && string.IsNullOrEmpty(wli.Number))
                {
                    wli.Speed = dp.ValueWithUnit;
                    // The pre-increment makes numbering start at 1. If wheel 3 reports first and
                    // then wheel 1, they get "1" and "2". The counter is never reset in this
                    // class, so numbering continues from the last value assigned.
                    wli.Number = (++currentNumber).ToString();
                }
            }
        }
        #endregion // Public methods


        #region Dispose method
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Follows the standard dispose pattern: managed components are released only on an
            // explicit dispose, and the base class always gets the call.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required designer method.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelHeaderMaxSpeed = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelHeaderOrder = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelWheel1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelWheel2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelWheel3 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelWheel4 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelWheel5 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelWheel6 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelStatus = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMax1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrder1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrder2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMax2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrder3 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMax3 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrder4 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMax4 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrder5 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMax5 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelOrder6 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMax6 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();

            this.Info.Click += new System.EventHandler(this.Info_Click);
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.labelOrder6);
            this.specialTestPanel1.Controls.Add(this.labelMax6);
            this.specialTestPanel1.Controls.Add(this.labelOrder5);
            this.specialTestPanel1.Controls.Add(this.labelMax5);
            this.specialTestPanel1.Controls.Add(this.labelOrder4);
            this.specialTestPanel1.Controls.Add(this.labelMax4);
            this.specialTestPanel1.Controls.Add(this.labelOrder3);
            this.specialTestPanel1.Controls.Add(this.labelMax3);
            this.specialTestPanel1.Controls.Add(this.labelOrder2);
            this.specialTestPanel1.Controls.Add(this.labelMax2);
            this.specialTestPanel1.Controls.Add(this.labelOrder1);
            this.specialTestPanel1.Controls.Add(this.labelMax1);
            this.specialTestPanel1.Controls.Add(this.labelStatus);
            this.specialTestPanel1.Controls.Add(this.labelWheel6);
            this.specialTestPanel1.Controls.Add(this.labelWheel5);
            this.specialTestPanel1.Controls.Add(this.labelWheel4);
            this.specialTestPanel1.Controls.Add(this.labelWheel3);
            this.specialTestPanel1.Controls.Add(this.labelWheel2);
            this.specialTestPanel1.Controls.Add(this.labelWheel1);
            this.specialTestPanel1.Controls.Add(this.labelHeaderOrder);
            this.specialTestPanel1.Controls.Add(this.labelHeaderMaxSpeed);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.specialTestPanel1.Size = new System.Drawing.Size(800, 500);
            // 
            // labelHeaderMaxSpeed
            // 
            this.labelHeaderMaxSpeed.BackColor = System.Drawing.Color.White;
            this.labelHeaderMaxSpeed.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelHeaderMaxSpeed.Location = new System.Drawing.Point(499, 62);
            this.labelHeaderMaxSpeed.Name = "labelHeaderMaxSpeed";
            this.labelHeaderMaxSpeed.Size = new System.Drawing.Size(112, 30);
            this.labelHeaderMaxSpeed.TabIndex = 1;
            this.labelHeaderMaxSpeed.Text = "Max Speed";
            // 
            // labelHeaderOrder
            // 
            this.labelHeaderOrder.BackColor = System.Drawing.Color.White;
            this.labelHeaderOrder.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelHeaderOrder.Location = new System.Drawing.Point(654, 62);
            this.labelHeaderOrder.Name = "labelHeaderOrder";
            this.labelHeaderOrder.Size = new System.Drawing.Size(77, 30);
            this.labelHeaderOrder.TabIndex = 2;
            this.labelHeaderOrder.Text = "Order";
            // 
            // labelWheel1
            // 
            this.labelWheel1.BackColor = System.Drawing.Color.White;
            this.labelWheel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWheel1.Location = new System.Drawing.Point(37, 100);
            this.labelWheel1.Name = "labelWheel1";
            this.labelWheel1.Size = new System.Drawing.Size(428, 30);
            this.labelWheel1.TabIndex = 3;
            this.labelWheel1.Text = "Wheel 1";
            // 
            // labelWheel2
            // 
            this.labelWheel2.BackColor = System.Drawing.Color.White;
            this.labelWheel2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWheel2.Location = new System.Drawing.Point(37, 143);
            this.labelWheel2.Name = "labelWheel2";
            this.labelWheel2.Size = new System.Drawing.Size(428, 30);
            this.labelWheel2.TabIndex = 4;
            this.labelWheel2.Text = "Wheel 2";
            // 
            // labelWheel3
            // 
            this.labelWheel3.BackColor = System.Drawing.Color.White;
            this.labelWheel3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWheel3.Location = new System.Drawing.Point(37, 186);
            this.labelWheel3.Name = "labelWheel3";
            this.labelWheel3.Size = new System.Drawing.Size(428, 30);
            this.labelWheel3.TabIndex = 5;
            this.labelWheel3.Text = "Wheel 3";
            // 
            // labelWheel4
            // 
            this.labelWheel4.AutoEllipsis = true;
            this.labelWheel4.BackColor = System.Drawing.Color.White;
            this.labelWheel4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWheel4.Location = new System.Drawing.Point(37, 231);
            this.labelWheel4.Name = "labelWheel4";
            this.labelWheel4.Size = new System.Drawing.Size(428, 30);
            this.labelWheel4.TabIndex = 6;
            this.labelWheel4.Text = "Wheel 4";
            // 
            // labelWheel5
            // 
            this.labelWheel5.AutoEllipsis = true;
            this.labelWheel5.BackColor = System.Drawing.Color.White;
            this.labelWheel5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWheel5.Location = new System.Drawing.Point(37, 275);
            this.labelWheel5.Name = "labelWheel5";
            this.labelWheel5.Size = new System.Drawing.Size(428, 30);
            this.labelWheel5.TabIndex = 7;
            this.labelWheel5.Text = "Wheel 5";
            // 
            // labelWheel6
            // 
            this.labelWheel6.AutoEllipsis = true;
            this.labelWheel6.BackColor = System.Drawing.Color.White;
            this.labelWheel6.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelWheel6.Location = new System.Drawing.Point(37, 320);
            this.labelWheel6.Name = "labelWheel6";
            this.labelWheel6.Size = new System.Drawing.Size(428, 30);
            this.labelWheel6.TabIndex = 8;
            this.labelWheel6.Text = "Wheel 6";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoEllipsis = true;
            this.labelStatus.BackColor = System.Drawing.Color.White;
            this.labelStatus.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelStatus.Location = new System.Drawing.Point(10, 395);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(780, 82);
            this.labelStatus.TabIndex = 9;
            this.labelStatus.Text = "Click Start to begin the test. Start rotating the wheels.\r\nSpeed above 1 mph/kph " +
                "will be detected.";
            // 
            // labelMax1
            // 
            this.labelMax1.BackColor = System.Drawing.Color.White;
            this.labelMax1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMax1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelMax1.Location = new System.Drawing.Point(495, 101);
            this.labelMax1.Name = "labelMax1";
            this.labelMax1.Size = new System.Drawing.Size(120, 30);
            this.labelMax1.TabIndex = 10;
            this.labelMax1.Text = "max 1";
            this.labelMax1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelOrder1
            // 
            this.labelOrder1.BackColor = System.Drawing.Color.White;
            this.labelOrder1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOrder1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelOrder1.Location = new System.Drawing.Point(644, 100);
            this.labelOrder1.Name = "labelOrder1";
            this.labelOrder1.Size = new System.Drawing.Size(96, 30);
            this.labelOrder1.TabIndex = 11;
            this.labelOrder1.Text = "1";
            this.labelOrder1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelOrder2
            // 
            this.labelOrder2.BackColor = System.Drawing.Color.White;
            this.labelOrder2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOrder2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelOrder2.Location = new System.Drawing.Point(644, 143);
            this.labelOrder2.Name = "labelOrder2";
            this.labelOrder2.Size = new System.Drawing.Size(96, 30);
            this.labelOrder2.TabIndex = 13;
            this.labelOrder2.Text = "2";
            this.labelOrder2.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelMax2
            // 
            this.labelMax2.BackColor = System.Drawing.Color.White;
            this.labelMax2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMax2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelMax2.Location = new System.Drawing.Point(495, 143);
            this.labelMax2.Name = "labelMax2";
            this.labelMax2.Size = new System.Drawing.Size(120, 30);
            this.labelMax2.TabIndex = 12;
            this.labelMax2.Text = "max 2";
            this.labelMax2.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelOrder3
            // 
            this.labelOrder3.BackColor = System.Drawing.Color.White;
            this.labelOrder3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOrder3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelOrder3.Location = new System.Drawing.Point(644, 186);
            this.labelOrder3.Name = "labelOrder3";
            this.labelOrder3.Size = new System.Drawing.Size(96, 30);
            this.labelOrder3.TabIndex = 15;
            this.labelOrder3.Text = "3";
            this.labelOrder3.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelMax3
            // 
            this.labelMax3.BackColor = System.Drawing.Color.White;
            this.labelMax3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMax3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelMax3.Location = new System.Drawing.Point(495, 186);
            this.labelMax3.Name = "labelMax3";
            this.labelMax3.Size = new System.Drawing.Size(120, 30);
            this.labelMax3.TabIndex = 14;
            this.labelMax3.Text = "max 3";
            this.labelMax3.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelOrder4
            // 
            this.labelOrder4.BackColor = System.Drawing.Color.White;
            this.labelOrder4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOrder4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelOrder4.Location = new System.Drawing.Point(644, 231);
            this.labelOrder4.Name = "labelOrder4";
            this.labelOrder4.Size = new System.Drawing.Size(96, 30);
            this.labelOrder4.TabIndex = 17;
            this.labelOrder4.Text = "4";
            this.labelOrder4.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelMax4
            // 
            this.labelMax4.BackColor = System.Drawing.Color.White;
            this.labelMax4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMax4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelMax4.Location = new System.Drawing.Point(495, 231);
            this.labelMax4.Name = "labelMax4";
            this.labelMax4.Size = new System.Drawing.Size(120, 30);
            this.labelMax4.TabIndex = 16;
            this.labelMax4.Text = "max 4";
            this.labelMax4.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelOrder5
            // 
            this.labelOrder5.BackColor = System.Drawing.Color.White;
            this.labelOrder5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOrder5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelOrder5.Location = new System.Drawing.Point(644, 275);
            this.labelOrder5.Name = "labelOrder5";
            this.labelOrder5.Size = new System.Drawing.Size(96, 30);
            this.labelOrder5.TabIndex = 19;
            this.labelOrder5.Text = "5";
            this.labelOrder5.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelMax5
            // 
            this.labelMax5.BackColor = System.Drawing.Color.White;
            this.labelMax5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMax5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelMax5.Location = new System.Drawing.Point(495, 275);
            this.labelMax5.Name = "labelMax5";
            this.labelMax5.Size = new System.Drawing.Size(120, 30);
            this.labelMax5.TabIndex = 18;
            this.labelMax5.Text = "max 5";
            this.labelMax5.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelOrder6
            // 
            this.labelOrder6.BackColor = System.Drawing.Color.White;
            this.labelOrder6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOrder6.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelOrder6.Location = new System.Drawing.Point(644, 320);
            this.labelOrder6.Name = "labelOrder6";
            this.labelOrder6.Size = new System.Drawing.Size(96, 30);
            this.labelOrder6.TabIndex = 21;
            this.labelOrder6.Text = "6";
            this.labelOrder6.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // labelMax6
            // 
            this.labelMax6.BackColor = System.Drawing.Color.White;
            this.labelMax6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMax6.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelMax6.Location = new System.Drawing.Point(495, 320);
            this.labelMax6.Name = "labelMax6";
            this.labelMax6.Size = new System.Drawing.Size(120, 30);
            this.labelMax6.TabIndex = 20;
            this.labelMax6.Text = "max 6";
            this.labelMax6.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // MirabexWheelSequenceTestView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MirabexWheelSequenceTestView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Designer fields

        /// <summary>
        /// May be null, which is why Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelHeaderMaxSpeed;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelWheel5;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelWheel4;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelWheel3;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelWheel2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelWheel1;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelHeaderOrder;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelStatus;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelWheel6;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOrder1;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMax1;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOrder5;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMax5;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOrder4;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMax4;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOrder3;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMax3;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOrder2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMax2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelOrder6;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMax6;

        #endregion
    }
}
