using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.Prolink.Generic.Views
{
    public partial class GenericVariableArgumentListView : Dorvodor.Ultra.Plugin.Base.Views.GenericView, IVariableArgumentListView
    {
        /// <summary>
        /// Height of every generated argument row; each row's top is its midpoint minus half of
        /// this (midpoint 53 gives top 39).
        /// </summary>
        private const int RowHeight = 27;

        private IContainer components;

        private Dorvodor.Prolink.Controls.ProlinkPanel prolinkPanel1;
        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelStatusText;
        private Dorvodor.Prolink.Controls.ProlinkList lstStatusTicker;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader headerText;

        /// <summary>
        /// The ticker starts hidden at the same origin as prolinkPanel1 (3,33). The status label
        /// sits at y=253 and the parameter list at y=325; SetArguments moves them when there are no
        /// arguments.
        /// </summary>
        private void InitializeComponent()
        {
            this.prolinkPanel1 = new Dorvodor.Prolink.Controls.ProlinkPanel();
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.labelStatusText = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lstStatusTicker = new Dorvodor.Prolink.Controls.ProlinkList();
            this.headerText = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Info
            // 
            this.Info.Click += new System.EventHandler(this.Info_Click);
            // 
            // buttonStartTest
            //
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12, System.Drawing.FontStyle.Bold);
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.lstStatusTicker);
            this.specialTestPanel1.Controls.Add(this.labelStatusText);
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.prolinkPanel1);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            // 
            // prolinkPanel1
            // 
            this.prolinkPanel1.Location = new System.Drawing.Point(3, 33);
            this.prolinkPanel1.Name = "prolinkPanel1";
            this.prolinkPanel1.Size = new System.Drawing.Size(794, 214);
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2});
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.Location = new System.Drawing.Point(3, 325);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(794, 170);
            this.AssociatedParameters.TabIndex = 13;
            this.AssociatedParameters.ValueMember = null;
            this.AssociatedParameters.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Text = "Parameters";
            this.prolinkListColumnHeader1.Width = 550;
            this.prolinkListColumnHeader1.Spring = true;
            // 
            // prolinkListColumnHeader2
            // 
            this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader2.Text = "Value";
            this.prolinkListColumnHeader2.Width = 243;
            // 
            // labelStatusText
            // 
            this.labelStatusText.BackColor = System.Drawing.Color.White;
            this.labelStatusText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStatusText.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelStatusText.Location = new System.Drawing.Point(3, 253);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(794, 72);
            this.labelStatusText.TabIndex = 9;
            this.labelStatusText.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lstStatusTicker
            // 
            this.lstStatusTicker.Location = new System.Drawing.Point(3, 33);
            this.lstStatusTicker.Name = "lstStatusTicker";
            this.lstStatusTicker.SelectedItem = null;
            this.lstStatusTicker.Size = new System.Drawing.Size(794, 272);
            this.lstStatusTicker.TabIndex = 15;
            this.lstStatusTicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lstStatusTicker.ValueMember = null;
            this.lstStatusTicker.ItemHeight = 30;
            this.lstStatusTicker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstStatusTicker.Visible = false;

            this.headerText.Text = "";

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VariableArgumentListView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
