namespace Dorvodor.Prolink.Generic.Views
{
    partial class GenericGearCommandView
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
            this.lblRed = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblRed2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblError = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblYellow = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblYellow2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblCommand = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblGreen = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblGreen2 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.lblSelected = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.GearBtn1 = new System.Windows.Forms.Button();
            this.GearBtn2 = new System.Windows.Forms.Button();
            this.GearBtn3 = new System.Windows.Forms.Button();
            this.GearBtn4 = new System.Windows.Forms.Button();
            this.GearBtn5 = new System.Windows.Forms.Button();
            this.GearBtn6 = new System.Windows.Forms.Button();
            this.GearBtn7 = new System.Windows.Forms.Button();
            this.GearBtn8 = new System.Windows.Forms.Button();
            this.GearBtn9 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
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
            this.buttonStartTest.Visible = false;
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.label1);
            this.specialTestPanel1.Controls.Add(this.GearBtn9);
            this.specialTestPanel1.Controls.Add(this.GearBtn8);
            this.specialTestPanel1.Controls.Add(this.GearBtn7);
            this.specialTestPanel1.Controls.Add(this.GearBtn6);
            this.specialTestPanel1.Controls.Add(this.GearBtn5);
            this.specialTestPanel1.Controls.Add(this.GearBtn4);
            this.specialTestPanel1.Controls.Add(this.GearBtn3);
            this.specialTestPanel1.Controls.Add(this.GearBtn2);
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.lblSelected);
            this.specialTestPanel1.Controls.Add(this.GearBtn1);
            this.specialTestPanel1.Controls.Add(this.lblGreen2);
            this.specialTestPanel1.Controls.Add(this.lblYellow2);
            this.specialTestPanel1.Controls.Add(this.lblRed2);
            this.specialTestPanel1.Controls.Add(this.lblGreen);
            this.specialTestPanel1.Controls.Add(this.lblCommand);
            this.specialTestPanel1.Controls.Add(this.lblYellow);
            this.specialTestPanel1.Controls.Add(this.lblError);
            this.specialTestPanel1.Controls.Add(this.lblRed);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            // 
            // lblRed
            // 
            this.lblRed.BackColor = System.Drawing.Color.Red;
            this.lblRed.Location = new System.Drawing.Point(546, 157);
            this.lblRed.Name = "lblRed";
            this.lblRed.Size = new System.Drawing.Size(18, 18);
            // 
            // lblRed2
            // 
            this.lblRed2.BackColor = System.Drawing.Color.Maroon;
            this.lblRed2.Location = new System.Drawing.Point(545, 156);
            this.lblRed2.Name = "lblRed";
            this.lblRed2.Size = new System.Drawing.Size(20, 20);
            // 
            // lblError
            // 
            this.lblError.Location = new System.Drawing.Point(573, 156);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(53, 20);
            this.lblError.Text = "- Error";
            // 
            // lblYellow
            // 
            this.lblYellow.BackColor = System.Drawing.Color.Yellow;
            this.lblYellow.Location = new System.Drawing.Point(368, 157);
            this.lblYellow.Name = "lblYellow";
            this.lblYellow.Size = new System.Drawing.Size(18, 18);
            // 
            // lblYellow2
            // 
            this.lblYellow2.BackColor = System.Drawing.Color.Sienna;
            this.lblYellow2.Location = new System.Drawing.Point(367, 156);
            this.lblYellow2.Name = "lblYellow";
            this.lblYellow2.Size = new System.Drawing.Size(20, 20);
            // 
            // lblCommand
            // 
            this.lblCommand.Location = new System.Drawing.Point(395, 156);
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.Size = new System.Drawing.Size(123, 20);
            this.lblCommand.Text = "- Commanded Gear";
            // 
            // lblGreen
            // 
            this.lblGreen.BackColor = System.Drawing.Color.Green;
            this.lblGreen.Location = new System.Drawing.Point(190, 157);
            this.lblGreen.Name = "lblGreen";
            this.lblGreen.Size = new System.Drawing.Size(18, 18);
            // 
            // lblGreen2
            // 
            this.lblGreen2.BackColor = System.Drawing.Color.Black;
            this.lblGreen2.Location = new System.Drawing.Point(189, 156);
            this.lblGreen2.Name = "lblGreen";
            this.lblGreen2.Size = new System.Drawing.Size(20, 20);
            // 
            // lblSelected
            // 
            this.lblSelected.Location = new System.Drawing.Point(217, 156);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(123, 20);
            this.lblSelected.Text = "- Current Gear";
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2});
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.ItemHeight = 30;
            this.AssociatedParameters.Location = new System.Drawing.Point(3, 241);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(794, 239);
            this.AssociatedParameters.TabIndex = 16;
            this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Text = "Parameter";
            this.prolinkListColumnHeader1.Width = 550;
            // 
            // prolinkListColumnHeader2
            // 
            this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader2.Text = "Value";
            this.prolinkListColumnHeader2.Width = 243;
            // 
            // GearBtn1
            // 
            this.GearBtn1.BackColor = System.Drawing.Color.White;
            this.GearBtn1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn1.Location = new System.Drawing.Point(24, 45);
            this.GearBtn1.Name = "GearBtn1";
            this.GearBtn1.Size = new System.Drawing.Size(60, 60);
            this.GearBtn1.TabIndex = 44;
            this.GearBtn1.Text = "x";
            this.GearBtn1.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn2
            // 
            this.GearBtn2.BackColor = System.Drawing.Color.White;
            this.GearBtn2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn2.Location = new System.Drawing.Point(112, 45);
            this.GearBtn2.Name = "GearBtn2";
            this.GearBtn2.Size = new System.Drawing.Size(60, 60);
            this.GearBtn2.TabIndex = 51;
            this.GearBtn2.Text = "x";
            this.GearBtn2.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn3
            // 
            this.GearBtn3.BackColor = System.Drawing.Color.White;
            this.GearBtn3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn3.Location = new System.Drawing.Point(201, 45);
            this.GearBtn3.Name = "GearBtn3";
            this.GearBtn3.Size = new System.Drawing.Size(60, 60);
            this.GearBtn3.TabIndex = 52;
            this.GearBtn3.Text = "x";
            this.GearBtn3.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn4
            // 
            this.GearBtn4.BackColor = System.Drawing.Color.White;
            this.GearBtn4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn4.Location = new System.Drawing.Point(281, 45);
            this.GearBtn4.Name = "GearBtn4";
            this.GearBtn4.Size = new System.Drawing.Size(60, 60);
            this.GearBtn4.TabIndex = 53;
            this.GearBtn4.Text = "x";
            this.GearBtn4.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn5
            // 
            this.GearBtn5.BackColor = System.Drawing.Color.White;
            this.GearBtn5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn5.Location = new System.Drawing.Point(371, 45);
            this.GearBtn5.Name = "GearBtn5";
            this.GearBtn5.Size = new System.Drawing.Size(60, 60);
            this.GearBtn5.TabIndex = 54;
            this.GearBtn5.Text = "x";
            this.GearBtn5.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn6
            // 
            this.GearBtn6.BackColor = System.Drawing.Color.White;
            this.GearBtn6.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn6.Location = new System.Drawing.Point(455, 45);
            this.GearBtn6.Name = "GearBtn6";
            this.GearBtn6.Size = new System.Drawing.Size(60, 60);
            this.GearBtn6.TabIndex = 55;
            this.GearBtn6.Text = "x";
            this.GearBtn6.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn7
            // 
            this.GearBtn7.BackColor = System.Drawing.Color.White;
            this.GearBtn7.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn7.Location = new System.Drawing.Point(539, 45);
            this.GearBtn7.Name = "GearBtn7";
            this.GearBtn7.Size = new System.Drawing.Size(60, 60);
            this.GearBtn7.TabIndex = 56;
            this.GearBtn7.Text = "x";
            this.GearBtn7.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn8
            // 
            this.GearBtn8.BackColor = System.Drawing.Color.White;
            this.GearBtn8.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn8.Location = new System.Drawing.Point(621, 45);
            this.GearBtn8.Name = "GearBtn8";
            this.GearBtn8.Size = new System.Drawing.Size(60, 60);
            this.GearBtn8.TabIndex = 57;
            this.GearBtn8.Text = "x";
            this.GearBtn8.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // GearBtn9
            // 
            this.GearBtn9.BackColor = System.Drawing.Color.White;
            this.GearBtn9.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.GearBtn9.Location = new System.Drawing.Point(706, 45);
            this.GearBtn9.Name = "GearBtn9";
            this.GearBtn9.Size = new System.Drawing.Size(60, 60);
            this.GearBtn9.TabIndex = 58;
            this.GearBtn9.Text = "x";
            this.GearBtn9.Click += new System.EventHandler(this.GearBtn_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 196);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(794, 36);
            this.label1.Text = "Select a gear that you would like to command to start the test.";
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // GenericGearCommandView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "GearCommandView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkLabel lblSelected;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblGreen;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblCommand;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblYellow;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblError;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblRed;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblGreen2;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblYellow2;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblRed2;
        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
        private System.Windows.Forms.Button GearBtn1;
        private System.Windows.Forms.Button GearBtn9;
        private System.Windows.Forms.Button GearBtn8;
        private System.Windows.Forms.Button GearBtn7;
        private System.Windows.Forms.Button GearBtn6;
        private System.Windows.Forms.Button GearBtn5;
        private System.Windows.Forms.Button GearBtn4;
        private System.Windows.Forms.Button GearBtn3;
        private System.Windows.Forms.Button GearBtn2;
        private System.Windows.Forms.Label label1;
    }
}
