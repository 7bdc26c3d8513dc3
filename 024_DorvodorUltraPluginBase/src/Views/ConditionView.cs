/*
 * Condition view that lists the preconditions still out of range under a fixed red warning header,
 * with its start button disabled.
 */
namespace Dorvodor.Ultra.Plugin.Base.Views
{
    using Dorvodor.CE.Drawing;
    using Dorvodor.Presenter.Plugin.Base.Views;
    using System;
    using System.Collections.Generic;

    public class ConditionView : GenericView, IConditionView, IGenericView
    {
        private System.ComponentModel.IContainer components;
        private Dorvodor.CE.Windows.Forms.LabelEx labelCommonHeader;
        private Dorvodor.CE.Windows.Forms.LabelEx labelSupportInfo1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelSupportInfo1 = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelCommonHeader = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.specialTestPanel1.SuspendLayout();
            base.SuspendLayout();
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
            this.specialTestPanel1.Controls.Add(this.labelSupportInfo1);
            this.specialTestPanel1.Controls.Add(this.labelCommonHeader);
            this.specialTestPanel1.Font = new System.Drawing.Font("Arial", 14f);
            this.labelSupportInfo1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelSupportInfo1.BackColor = System.Drawing.Color.White;
            this.labelSupportInfo1.Font = new System.Drawing.Font("Tahoma", 14f);
            this.labelSupportInfo1.ForeColor = System.Drawing.Color.Black;
            this.labelSupportInfo1.Location = new System.Drawing.Point(3, 0x8e);
            this.labelSupportInfo1.Name = "labelSupportInfo1";
            this.labelSupportInfo1.Size = new System.Drawing.Size(0x31a, 0x153);
            this.labelCommonHeader.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.labelCommonHeader.BackColor = System.Drawing.Color.White;
            this.labelCommonHeader.BorderColor = System.Drawing.Color.Red;
            this.labelCommonHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelCommonHeader.Font = new System.Drawing.Font("Tahoma", 16f, System.Drawing.FontStyle.Bold);
            this.labelCommonHeader.ForeColor = System.Drawing.Color.Red;
            this.labelCommonHeader.Location = new System.Drawing.Point(8, 0x27);
            this.labelCommonHeader.Name = "labelCommonHeader";
            this.labelCommonHeader.Size = new System.Drawing.Size(0x30f, 0x51);
            this.labelCommonHeader.Text = "Cannot proceed until the following inhibitors are satisfied:";
            this.labelCommonHeader.TextAlign = ContentAlignmentEx.MiddleCenter;
            base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.InfoButtonVisible = true;
            base.Name = "ConditionView";
            this.specialTestPanel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Keeps the start button disabled, and hides again the info button that
        /// InitializeComponent made visible, since this runs after it.
        /// </summary>
        public ConditionView()
        {
            this.InitializeComponent();
            this.buttonStartTest.Enabled = false;
            base.InfoButtonVisible = false;
        }

        /// <summary>
        /// Each entry becomes "description: value" followed by a blank line, for example Engine
        /// speed: 0 and then an empty line. A null or empty list leaves the previous text shown.
        /// The label is updated through BeginInvoke, so the change happens asynchronously on the UI
        /// thread.
        /// </summary>
        public void SetConditionalValues(List<Dorvodor.Presenter.Plugin.Base.Model.ConditionalValue> conditionalValues)
        {
            int i;
            if ((conditionalValues != null) && (conditionalValues.Count != 0))
            {
                string conditionString = string.Empty;
                for (i = 0; i < conditionalValues.Count; i++)
                {
                    conditionString = conditionString + string.Format("{0}: {1}{2}{2}", conditionalValues[i].Datapoint.LongDescription, conditionalValues[i].Value, Environment.NewLine);
                }
                this.labelSupportInfo1.BeginInvoke(new Action(delegate {
                    this.labelSupportInfo1.Text = conditionString;
                }));
            }
        }
    }
}
