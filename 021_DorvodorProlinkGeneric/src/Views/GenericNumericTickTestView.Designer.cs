using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Generic.Views
{
	partial class GenericNumericTickTestView
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.buttonDecrement = new ProlinkButton();
			this.buttonIncrement = new ProlinkButton();
			this.prolinkLabel1 = new ProlinkLabel();
			this.labelCurrentValue = new ProlinkLabel();
			this.prolinkLabel4 = new ProlinkLabel();
			this.newTxtValueBox = new ProlinkTextBox();
			this.labelStatusText = new ProlinkLabel();
			this.AssociatedParameters = new ProlinkList();
			this.prolinkListColumnHeader1 = new ProlinkListColumnHeader();
			this.prolinkListColumnHeader2 = new ProlinkListColumnHeader();
			this.maxlbl = new ProlinkLabel();
			this.minlbl = new ProlinkLabel();
			this.unitLbl = new ProlinkLabel();
			this.prolinkLabel3 = new ProlinkLabel();
			this.specialTestPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Info
			// 
			this.Info.Click += new EventHandler(this.Info_Click);
			// 
			// buttonStartTest
			// 
			this.buttonStartTest.Font = new Font("Tahoma", 12F, FontStyle.Bold);
			// 
			// buttonQuitTest
			// 
			this.buttonQuitTest.Font = new Font("Tahoma", 12F, FontStyle.Bold);
			// 
			// specialTestPanel1
			// 
			this.specialTestPanel1.Controls.Add(this.prolinkLabel3);
			this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
			this.specialTestPanel1.Controls.Add(this.labelStatusText);
			this.specialTestPanel1.Controls.Add(this.unitLbl);
			this.specialTestPanel1.Controls.Add(this.minlbl);
			this.specialTestPanel1.Controls.Add(this.maxlbl);
			this.specialTestPanel1.Controls.Add(this.buttonDecrement);
			this.specialTestPanel1.Controls.Add(this.prolinkLabel1);
			this.specialTestPanel1.Controls.Add(this.prolinkLabel4);
			this.specialTestPanel1.Controls.Add(this.newTxtValueBox);
			this.specialTestPanel1.Controls.Add(this.buttonIncrement);
			this.specialTestPanel1.Controls.Add(this.labelCurrentValue);
			this.specialTestPanel1.Font = new Font("Tahoma", 14F, FontStyle.Regular);
			this.specialTestPanel1.Controls.SetChildIndex(this.Info, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.labelCurrentValue, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.buttonIncrement, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.newTxtValueBox, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.prolinkLabel4, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.prolinkLabel1, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.buttonDecrement, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.maxlbl, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.minlbl, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.unitLbl, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.labelStatusText, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.AssociatedParameters, 0);
			this.specialTestPanel1.Controls.SetChildIndex(this.prolinkLabel3, 0);
			// 
			// buttonDecrement
			// 
			this.buttonDecrement.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonDecrement.Font = new Font("Tahoma", 22F, FontStyle.Bold);
			this.buttonDecrement.Location = new Point(508, 128);
			this.buttonDecrement.Name = "buttonDecrement";
			this.buttonDecrement.Size = new Size(100, 48);
			this.buttonDecrement.TabIndex = 13;
			this.buttonDecrement.Text = "-";
			this.buttonDecrement.Click += new EventHandler(this.buttonDecrement_Click);
			// 
			// buttonIncrement
			// 
			this.buttonIncrement.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonIncrement.Font = new Font("Tahoma", 22F, FontStyle.Bold);
			this.buttonIncrement.Location = new Point(508, 60);
			this.buttonIncrement.Name = "buttonIncrement";
			this.buttonIncrement.Size = new Size(100, 48);
			this.buttonIncrement.TabIndex = 12;
			this.buttonIncrement.Text = "+";
			this.buttonIncrement.Click += new EventHandler(this.buttonIncrement_Click);
			// 
			// prolinkLabel1
			// 
			this.prolinkLabel1.BackColor = Color.White;
			this.prolinkLabel1.Font = new Font("Arial", 14F, FontStyle.Regular);
			this.prolinkLabel1.Location = new Point(147, 146);
			this.prolinkLabel1.Name = "prolinkLabel1";
			this.prolinkLabel1.Size = new Size(160, 30);
			this.prolinkLabel1.TabIndex = 14;
			this.prolinkLabel1.Text = "Maximum Value:";
			this.prolinkLabel1.TextAlign = ContentAlignmentEx.MiddleRight;
			// 
			// labelCurrentValue
			// 
			this.labelCurrentValue.BackColor = Color.White;
			this.labelCurrentValue.Font = new Font("Arial", 14F, FontStyle.Regular);
			this.labelCurrentValue.Location = new Point(147, 103);
			this.labelCurrentValue.Name = "labelCurrentValue";
			this.labelCurrentValue.Size = new Size(160, 30);
			this.labelCurrentValue.TabIndex = 16;
			this.labelCurrentValue.Text = "Minimum Value:";
			this.labelCurrentValue.TextAlign = ContentAlignmentEx.MiddleRight;
			// 
			// prolinkLabel4
			// 
			this.prolinkLabel4.BackColor = Color.White;
			this.prolinkLabel4.Font = new Font("Arial", 14F, FontStyle.Regular);
			this.prolinkLabel4.Location = new Point(147, 60);
			this.prolinkLabel4.Name = "prolinkLabel4";
			this.prolinkLabel4.Size = new Size(160, 30);
			this.prolinkLabel4.TabIndex = 15;
			this.prolinkLabel4.Text = "Desired Value:";
			this.prolinkLabel4.TextAlign = ContentAlignmentEx.MiddleRight;
			// 
			// newTxtValueBox
			// 
			this.newTxtValueBox.Font = new Font("Tahoma", 14F, FontStyle.Regular);
			this.newTxtValueBox.InputType = InputType.Number;
			this.newTxtValueBox.Location = new Point(321, 60);
			this.newTxtValueBox.Name = "newTxtValueBox";
			this.newTxtValueBox.Size = new Size(117, 29);
			this.newTxtValueBox.TabIndex = 5;
			// 
			// labelStatusText
			// 
			this.labelStatusText.BackColor = Color.White;
			this.labelStatusText.Location = new Point(99, 223);
			this.labelStatusText.Name = "labelStatusText";
			this.labelStatusText.Size = new Size(657, 25);
			this.labelStatusText.TabIndex = 2;
			this.labelStatusText.TextAlign = ContentAlignmentEx.MiddleCenter;
			// 
			// AssociatedParameters
			// 
			this.AssociatedParameters.BackColor = Color.Cornsilk;
			this.AssociatedParameters.BorderStyle = BorderStyle.Fixed3D;
			this.AssociatedParameters.ColumnHeight = 30;
			this.AssociatedParameters.Columns.AddRange(new ProlinkListColumnHeader[] {
				this.prolinkListColumnHeader1,
				this.prolinkListColumnHeader2});
			this.AssociatedParameters.HeaderFont = new Font("Tahoma", 14F, FontStyle.Bold);
			this.AssociatedParameters.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.AssociatedParameters.Location = new Point(3, 259);
			this.AssociatedParameters.Name = "AssociatedParameters";
			this.AssociatedParameters.Size = new Size(794, 238);
			this.AssociatedParameters.TabIndex = 1;
			this.AssociatedParameters.ValueMember = null;
			this.AssociatedParameters.Visible = false;
			this.AssociatedParameters.VerticalScrollEnded += new EventHandler(this.AssociatedParameters_VerticalScrollEnded);
			this.AssociatedParameters.VerticalScrollStarted += new EventHandler(this.AssociatedParameters_VerticalScrollStarted);
			// 
			// prolinkListColumnHeader1
			// 
			this.prolinkListColumnHeader1.Font = new Font("Tahoma", 14F, FontStyle.Bold);
			this.prolinkListColumnHeader1.Spring = true;
			this.prolinkListColumnHeader1.Text = "Parameters";
			this.prolinkListColumnHeader1.Width = 450;
			// 
			// prolinkListColumnHeader2
			// 
			this.prolinkListColumnHeader2.Font = new Font("Tahoma", 14F, FontStyle.Bold);
			this.prolinkListColumnHeader2.Text = "Value";
			this.prolinkListColumnHeader2.Width = 345;
			// 
			// maxlbl
			// 
			this.maxlbl.BackColor = Color.White;
			this.maxlbl.Font = new Font("Arial", 14F, FontStyle.Regular);
			this.maxlbl.Location = new Point(321, 145);
			this.maxlbl.Name = "maxlbl";
			this.maxlbl.Size = new Size(117, 30);
			this.maxlbl.TabIndex = 5;
			this.maxlbl.TextAlign = ContentAlignmentEx.MiddleLeft;
			// 
			// minlbl
			// 
			this.minlbl.BackColor = Color.White;
			this.minlbl.Font = new Font("Arial", 14F, FontStyle.Regular);
			this.minlbl.Location = new Point(321, 103);
			this.minlbl.Name = "minlbl";
			this.minlbl.Size = new Size(117, 30);
			this.minlbl.TabIndex = 4;
			this.minlbl.TextAlign = ContentAlignmentEx.MiddleLeft;
			// 
			// unitLbl
			// 
			this.unitLbl.BackColor = Color.White;
			this.unitLbl.Font = new Font("Arial", 14F, FontStyle.Regular);
			this.unitLbl.Location = new Point(443, 60);
			this.unitLbl.Name = "unitLbl";
			this.unitLbl.Size = new Size(56, 29);
			this.unitLbl.TabIndex = 3;
			this.unitLbl.TextAlign = ContentAlignmentEx.MiddleLeft;
			// 
			// prolinkLabel3
			// 
			this.prolinkLabel3.BackColor = Color.White;
			this.prolinkLabel3.Font = new Font("Tahoma", 12F, FontStyle.Bold);
			this.prolinkLabel3.Location = new Point(18, 223);
			this.prolinkLabel3.Name = "prolinkLabel3";
			this.prolinkLabel3.Size = new Size(76, 25);
			this.prolinkLabel3.TabIndex = 17;
			this.prolinkLabel3.Text = "Status:";
			this.prolinkLabel3.TextAlign = ContentAlignmentEx.MiddleRight;
			// 
			// GenericNumericTickTestView
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.InfoButtonVisible = true;
			this.Name = "GenericNumericTickTestView";
			this.specialTestPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private ProlinkButton buttonDecrement;
		private ProlinkButton buttonIncrement;
		private ProlinkLabel prolinkLabel1;
		private ProlinkLabel prolinkLabel4;
		private ProlinkLabel labelCurrentValue;
		private ProlinkTextBox newTxtValueBox;
		private ProlinkLabel labelStatusText;
		private ProlinkList AssociatedParameters;
		private ProlinkLabel minlbl;
		private ProlinkLabel maxlbl;
		private ProlinkLabel unitLbl;
		private ProlinkListColumnHeader prolinkListColumnHeader1;
		private ProlinkListColumnHeader prolinkListColumnHeader2;
		private ProlinkLabel prolinkLabel3;
	}
}
