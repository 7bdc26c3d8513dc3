namespace Dorvodor.Prolink.Generic.Views
{
   partial class GenericEnumerationTestView
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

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
         this.prolinkLabel1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
         this.prolinkLabel4 = new Dorvodor.Prolink.Controls.ProlinkLabel();
         this.labelStatusText = new Dorvodor.Prolink.Controls.ProlinkLabel();
         this.prolinkComboBox1 = new Dorvodor.Prolink.Controls.ProlinkComboBox();
         this.prolinkLabel2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
         this.labelCurrentValue = new Dorvodor.Prolink.Controls.ProlinkLabel();
         this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
         this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
         this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
         this.specialTestPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // Info
         // 
         this.Info.Click += new System.EventHandler(this.Info_Click);
         // 
         // buttonStartTest
         // 
         this.buttonStartTest.Enabled = false;
         this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
         // 
         // buttonQuitTest
         // 
         this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
         // 
         // specialTestPanel1
         // 
         this.specialTestPanel1.Controls.Add(this.labelCurrentValue);
         this.specialTestPanel1.Controls.Add(this.prolinkLabel2);
         this.specialTestPanel1.Controls.Add(this.prolinkComboBox1);
         this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
         this.specialTestPanel1.Controls.Add(this.prolinkLabel1);
         this.specialTestPanel1.Controls.Add(this.labelStatusText);
         this.specialTestPanel1.Controls.Add(this.prolinkLabel4);
         this.specialTestPanel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
         // 
         // prolinkLabel1
         // 
         this.prolinkLabel1.BackColor = System.Drawing.Color.White;
         this.prolinkLabel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
         this.prolinkLabel1.Location = new System.Drawing.Point(19, 45);
         this.prolinkLabel1.Name = "prolinkLabel1";
         this.prolinkLabel1.Size = new System.Drawing.Size(197, 28);
         this.prolinkLabel1.TabIndex = 4;
         this.prolinkLabel1.Text = "Current Value:";
         this.prolinkLabel1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
         // 
         // prolinkLabel4
         // 
         this.prolinkLabel4.BackColor = System.Drawing.Color.White;
         this.prolinkLabel4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
         this.prolinkLabel4.Location = new System.Drawing.Point(3, 135);
         this.prolinkLabel4.Name = "prolinkLabel4";
         this.prolinkLabel4.Size = new System.Drawing.Size(120, 25);
         this.prolinkLabel4.TabIndex = 7;
         this.prolinkLabel4.Text = "Test Status:";
         // 
         // labelStatusText
         // 
         this.labelStatusText.BackColor = System.Drawing.Color.White;
         this.labelStatusText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.labelStatusText.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
         this.labelStatusText.Location = new System.Drawing.Point(3, 162);
         this.labelStatusText.Name = "labelStatusText";
         this.labelStatusText.Size = new System.Drawing.Size(794, 52);
         this.labelStatusText.TabIndex = 8;
         this.labelStatusText.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
         // 
         // prolinkComboBox1
         // 
         this.prolinkComboBox1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
         this.prolinkComboBox1.Location = new System.Drawing.Point(222, 86);
         this.prolinkComboBox1.Name = "prolinkComboBox1";
         this.prolinkComboBox1.Size = new System.Drawing.Size(515, 27);
         this.prolinkComboBox1.TabIndex = 9;
         this.prolinkComboBox1.ValueMember = null;
         this.prolinkComboBox1.SelectedIndexChanged += new System.EventHandler(this.prolinkComboBox1_SelectedIndexChanged);
         // 
         // prolinkLabel2
         // 
         this.prolinkLabel2.BackColor = System.Drawing.Color.White;
         this.prolinkLabel2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
         this.prolinkLabel2.Location = new System.Drawing.Point(19, 86);
         this.prolinkLabel2.Name = "prolinkLabel2";
         this.prolinkLabel2.Size = new System.Drawing.Size(197, 28);
         this.prolinkLabel2.TabIndex = 10;
         this.prolinkLabel2.Text = "New Value:";
         this.prolinkLabel2.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight;
         // 
         // labelCurrentValue
         // 
         this.labelCurrentValue.BackColor = System.Drawing.Color.White;
         this.labelCurrentValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
         this.labelCurrentValue.Location = new System.Drawing.Point(222, 45);
         this.labelCurrentValue.Name = "labelCurrentValue";
         this.labelCurrentValue.Size = new System.Drawing.Size(515, 28);
         this.labelCurrentValue.TabIndex = 11;
         this.labelCurrentValue.Text = "Unknown";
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
         this.AssociatedParameters.ItemHeight = 30;
         this.AssociatedParameters.Location = new System.Drawing.Point(3, 211);
         this.AssociatedParameters.Name = "AssociatedParameters";
         this.AssociatedParameters.Size = new System.Drawing.Size(794, 270);
         this.AssociatedParameters.TabIndex = 12;
         this.AssociatedParameters.ValueMember = null;
         this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
         this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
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
         // EnumerationTestView
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Name = "EnumerationTestView";
         this.specialTestPanel1.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      #region Private data members
      #region Private members created with the form designer
      private Dorvodor.Prolink.Controls.ProlinkLabel labelStatusText;
      private Dorvodor.Prolink.Controls.ProlinkLabel prolinkLabel4;
      private Dorvodor.Prolink.Controls.ProlinkLabel prolinkLabel1;
      private Dorvodor.Prolink.Controls.ProlinkComboBox prolinkComboBox1;
      private Dorvodor.Prolink.Controls.ProlinkLabel labelCurrentValue;
      private Dorvodor.Prolink.Controls.ProlinkLabel prolinkLabel2;
      private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
      private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
      private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
      #endregion
      #endregion
   }
}
