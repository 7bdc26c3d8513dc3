namespace Dorvodor.Prolink.Generic.Views
{
    partial class GenericNumericTestView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.prolinkLabel2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMaximumValueHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelMinimumValueHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelNewValueHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.newTxtValueBox = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelStatusText = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.maxlbl = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.minlbl = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.prolinkLabel3 = new Dorvodor.Prolink.Controls.ProlinkLabel();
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
            this.buttonQuitTest.Click += new System.EventHandler(this.buttonQuitTest_Click);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.labelCurrentValue);
            this.specialTestPanel1.Controls.Add(this.labelCurrentValueHeader);
            this.specialTestPanel1.Controls.Add(this.unitLbl);
            this.specialTestPanel1.Controls.Add(this.prolinkLabel3);
            this.specialTestPanel1.Controls.Add(this.minlbl);
            this.specialTestPanel1.Controls.Add(this.maxlbl);
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.labelStatusText);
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
            this.newTxtValueBox.InputType = Dorvodor.Prolink.Controls.InputType.AlphaNumeric;
            this.newTxtValueBox.Location = new System.Drawing.Point(306, 77);
            this.newTxtValueBox.MaxLength = 50;
            this.newTxtValueBox.Name = "newTxtValueBox";
            this.newTxtValueBox.Size = new System.Drawing.Size(117, 29);
            this.newTxtValueBox.TabIndex = 5;
            this.newTxtValueBox.Click += new System.EventHandler(this.prolinkTextBox1_Click);
            this.newTxtValueBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.prolinkTextBox1_KeyUp);
            this.newTxtValueBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.prolinkTextBox1_KeyPress);
            // 
            // labelStatusText
            // 
            this.labelStatusText.BackColor = System.Drawing.Color.White;
            this.labelStatusText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelStatusText.Location = new System.Drawing.Point(99, 223);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(657, 25);
            this.labelStatusText.TabIndex = 7;
            this.labelStatusText.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2});
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.ItemHeight = 30;
            this.AssociatedParameters.Location = new System.Drawing.Point(3, 259);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(794, 238);
            this.AssociatedParameters.TabIndex = 8;
            this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Spring = true;
            this.prolinkListColumnHeader1.Text = "Parameters";
            this.prolinkListColumnHeader1.Width = 450;
            this.prolinkListColumnHeader1.Spring = true;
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
            // prolinkLabel3
            // 
            this.prolinkLabel3.BackColor = System.Drawing.Color.White;
            this.prolinkLabel3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkLabel3.Location = new System.Drawing.Point(18, 223);
            this.prolinkLabel3.Name = "prolinkLabel3";
            this.prolinkLabel3.Size = new System.Drawing.Size(76, 25);
            this.prolinkLabel3.TabIndex = 11;
            this.prolinkLabel3.Text = "Status:";
            this.prolinkLabel3.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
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
            // NumericTestView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "NumericTestView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkLabel prolinkLabel2;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMaximumValueHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelNewValueHeader;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelMinimumValueHeader;
        private Dorvodor.Prolink.Controls.ProlinkTextBox newTxtValueBox;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelStatusText;
        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
        private Dorvodor.Prolink.Controls.ProlinkLabel minlbl;
        private Dorvodor.Prolink.Controls.ProlinkLabel maxlbl;
        private Dorvodor.Prolink.Controls.ProlinkLabel prolinkLabel3;
        private Dorvodor.Prolink.Controls.ProlinkLabel unitLbl;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCurrentValue;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelCurrentValueHeader;
    }
}
