namespace Dorvodor.Prolink.Generic.Views
{
    partial class GenericAftMaintenanceView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.IContainer components;
        
        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
        private Dorvodor.Prolink.Controls.ProlinkList MaintenanceLog;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader maintLogColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader maintLogColumnHeader2;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader maintLogColumnHeader3;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader maintLogColumnHeader4;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelResetOptionsHeader;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxResetOptions;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxResetOptions = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.labelResetOptionsHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.maintLogColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.maintLogColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.maintLogColumnHeader3 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.maintLogColumnHeader4 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.MaintenanceLog = new Dorvodor.Prolink.Controls.ProlinkList();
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
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.MaintenanceLog);
            this.specialTestPanel1.Controls.Add(this.labelResetOptionsHeader);
            this.specialTestPanel1.Controls.Add(this.comboBoxResetOptions);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.specialTestPanel1.Size = new System.Drawing.Size(800, 500);
            // 
            // comboBoxResetOptions
            // 
            this.comboBoxResetOptions.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxResetOptions.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.comboBoxResetOptions.Location = new System.Drawing.Point(180, 70);
            this.comboBoxResetOptions.Name = "comboBoxResetOptions";
            this.comboBoxResetOptions.Size = new System.Drawing.Size(557, 27);
            this.comboBoxResetOptions.TabIndex = 14;
            this.comboBoxResetOptions.ValueMember = null;
            // 
            // labelResetOptionsHeader
            // 
            this.labelResetOptionsHeader.BackColor = System.Drawing.Color.White;
            this.labelResetOptionsHeader.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelResetOptionsHeader.Location = new System.Drawing.Point(30, 73);
            this.labelResetOptionsHeader.Name = "labelResetOptionsHeader";
            this.labelResetOptionsHeader.Size = new System.Drawing.Size(143, 20);
            this.labelResetOptionsHeader.TabIndex = 1;
            this.labelResetOptionsHeader.Text = "Reset Options:";
            this.labelResetOptionsHeader.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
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
            this.AssociatedParameters.Location = new System.Drawing.Point(3, 325);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(790, 170);
            this.AssociatedParameters.TabIndex = 13;
            this.AssociatedParameters.ValueMember = null;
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
            // maintLogColumnHeader1
            // 
            this.maintLogColumnHeader1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.maintLogColumnHeader1.Text = "Occurrence";
            this.maintLogColumnHeader1.Width = 100;
            // 
            // maintLogColumnHeader2
            // 
            this.maintLogColumnHeader2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.maintLogColumnHeader2.Text = "ECM Time";
            this.maintLogColumnHeader2.Width = 200;
            // 
            // maintLogColumnHeader3
            // 
            this.maintLogColumnHeader3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.maintLogColumnHeader3.Text = "ECM Real Time";
            this.maintLogColumnHeader3.Width = 200;
            // 
            // maintLogColumnHeader4
            // 
            this.maintLogColumnHeader4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.maintLogColumnHeader4.Text = "AFT Reset Applied";
            this.maintLogColumnHeader4.Width = 300;
            // 
            // MaintenanceLog
            // 
            this.MaintenanceLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MaintenanceLog.BackColor = System.Drawing.Color.White;
            this.MaintenanceLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MaintenanceLog.ColumnHeight = 30;
            this.MaintenanceLog.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.maintLogColumnHeader1,
            this.maintLogColumnHeader2,
            this.maintLogColumnHeader3,
            this.maintLogColumnHeader4});
            this.MaintenanceLog.GridLines = true;
            this.MaintenanceLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.MaintenanceLog.ItemHeight = 30;
            this.MaintenanceLog.Location = new System.Drawing.Point(3, 144);
            this.MaintenanceLog.Name = "MaintenanceLog";
            this.MaintenanceLog.Size = new System.Drawing.Size(790, 179);
            this.MaintenanceLog.TabIndex = 13;
            this.MaintenanceLog.ValueMember = null;
            // 
            // GenericAftMaintenanceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AftMaintenanceView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }
    }
}
