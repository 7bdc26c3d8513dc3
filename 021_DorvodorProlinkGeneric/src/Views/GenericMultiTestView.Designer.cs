#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.IQ.TouchControls;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.Xvds;
using System.Resources;

#endregion // Using Directives

namespace Dorvodor.Prolink.Generic.Views
{
    partial class GenericMultiTestView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
   
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.barProgress = new ProlinkProgressBar();
            this.labelHeaderSelectableTests = new ProlinkLabel();
            this.comboboxSelectableTests = new ProlinkComboBox();
            this.AssociatedParameters = new ProlinkList();
            this.prolinkListColumnHeader1 = new ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new ProlinkListColumnHeader();
            this.labelTestStatus = new ProlinkLabel();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Info
            // 
            this.Info.Click += new System.EventHandler(this.Info_Click);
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
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.labelHeaderSelectableTests);
            this.specialTestPanel1.Controls.Add(this.labelTestStatus);
            this.specialTestPanel1.Controls.Add(this.comboboxSelectableTests);
            this.specialTestPanel1.Controls.Add(this.barProgress);
            this.specialTestPanel1.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.specialTestPanel1.Size = new Size(800, 500);
            this.specialTestPanel1.Controls.SetChildIndex(this.barProgress, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.comboboxSelectableTests, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelTestStatus, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelHeaderSelectableTests, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.AssociatedParameters, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.Info, 0);
            // 
            // barProgress
            // 
            this.barProgress.Location = new Point(15, 179);
            this.barProgress.Name = "barProgress";
            this.barProgress.Size = new Size(770, 45);
            // 
            // labelHeaderSelectableTests
            // 
            this.labelHeaderSelectableTests.BackColor = System.Drawing.Color.White;
            this.labelHeaderSelectableTests.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.labelHeaderSelectableTests.Location = new Point(15, 52);
            this.labelHeaderSelectableTests.Name = "labelHeaderSelectableTests";
            this.labelHeaderSelectableTests.Size = new Size(155, 28);
            this.labelHeaderSelectableTests.TabIndex = 3;
            this.labelHeaderSelectableTests.Text = "Available Tests: ";
            // 
            // comboboxSelectableTests
            // 
            this.comboboxSelectableTests.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.comboboxSelectableTests.Location = new Point(203, 52);
            this.comboboxSelectableTests.MaxDropDownItems = 4;
            this.comboboxSelectableTests.Name = "comboboxSelectableTests";
            this.comboboxSelectableTests.Size = new Size(410, 28);
            this.comboboxSelectableTests.TabIndex = 4;
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.AssociatedParameters.BackColor = Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.Columns.AddRange(new ProlinkListColumnHeader[] {
																						 this.prolinkListColumnHeader1,
																						 this.prolinkListColumnHeader2});
            this.AssociatedParameters.HeaderFont = new Font("Tahoma", 14F, FontStyle.Bold);
            this.AssociatedParameters.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.ItemHeight = 30;
            this.AssociatedParameters.Location = new Point(3, 247);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new Size(794, 250);
            this.AssociatedParameters.TabIndex = 2;
            this.AssociatedParameters.VerticalScrollEnded += new EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Text = "Parameters";
            this.prolinkListColumnHeader1.Width = 450;
            // 
            // prolinkListColumnHeader2
            // 
            this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader2.Text = "Value";
            this.prolinkListColumnHeader2.Width = 345;
            // 
            // labelTestStatus
            // 
            this.labelTestStatus.BackColor = Color.White;
            this.labelTestStatus.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            this.labelTestStatus.Location = new Point(15, 96);
            this.labelTestStatus.Name = "labelTestStatus";
            this.labelTestStatus.Size = new Size(770, 107);
            this.labelTestStatus.TabIndex = 6;
            this.labelTestStatus.Text = "test status";
            this.labelTestStatus.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // GenericMultiTestView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96.0F, 96.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.InfoButtonVisible = true;
            this.Name = "MultiTestView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private ProlinkList AssociatedParameters;
        private ProlinkListColumnHeader prolinkListColumnHeader1;
        private ProlinkListColumnHeader prolinkListColumnHeader2;
        private ProlinkLabel labelHeaderSelectableTests;
        private ProlinkComboBox comboboxSelectableTests;
        private ProlinkLabel labelTestStatus;
        private ProlinkProgressBar barProgress;
    }
}
