namespace Dorvodor.Prolink.Generic.Views
{
    partial class GenericAftHistoryView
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.PrintBtn = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader3 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader4 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader5 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader6 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader7 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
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
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            // 
            // PrintBtn
            // 
            this.PrintBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PrintBtn.Location = new System.Drawing.Point(443, 506);
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.Size = new System.Drawing.Size(140, 48);
            this.PrintBtn.TabIndex = 3;
            this.PrintBtn.Text = "Print";
            this.PrintBtn.Click += new System.EventHandler(this.PrintBtn_Click);
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AssociatedParameters.ColumnHeight = 75;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2,
            this.prolinkListColumnHeader3,
            this.prolinkListColumnHeader4,
            this.prolinkListColumnHeader5,
            this.prolinkListColumnHeader6,
            this.prolinkListColumnHeader7});
            this.AssociatedParameters.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.AssociatedParameters.HeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.HideSelection = false;
            this.AssociatedParameters.ItemHeight = 35;
            this.AssociatedParameters.Location = new System.Drawing.Point(0, 35);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(797, 460);
            this.AssociatedParameters.TabIndex = 1;
            this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Text = "ECM Time";
            this.prolinkListColumnHeader1.Width = 140;
            this.prolinkListColumnHeader1.Spring = true;
            // 
            // prolinkListColumnHeader2
            // 
            this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader2.Multiline = true;
            this.prolinkListColumnHeader2.Text = "Starting DPF Soot Load";
            this.prolinkListColumnHeader2.Width = 130;
            // 
            // prolinkListColumnHeader3
            // 
            this.prolinkListColumnHeader3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader3.Multiline = true;
            this.prolinkListColumnHeader3.Text = "Ending DPF Soot Load";
            this.prolinkListColumnHeader3.Width = 130;
            // 
            // prolinkListColumnHeader4
            // 
            this.prolinkListColumnHeader4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader4.Multiline = true;
            this.prolinkListColumnHeader4.Text = "Starting DOC Intake Temp";
            this.prolinkListColumnHeader4.Width = 100;
            // 
            // prolinkListColumnHeader5
            // 
            this.prolinkListColumnHeader5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader5.Multiline = true;
            this.prolinkListColumnHeader5.Text = "Max DPF Intake Temp ";
            this.prolinkListColumnHeader5.Width = 100;
            // 
            // prolinkListColumnHeader6
            // 
            this.prolinkListColumnHeader6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader6.Multiline = true;
            this.prolinkListColumnHeader6.Text = "Max DPF Outlet Temp";
            this.prolinkListColumnHeader6.Width = 100;
            // 
            // prolinkListColumnHeader7
            // 
            this.prolinkListColumnHeader7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader7.Multiline = true;
            this.prolinkListColumnHeader7.Text = "Max DPF Diff Pressure";
            this.prolinkListColumnHeader7.Width = 100;
            // 
            // GenericAftHistoryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.PrintBtn);
            this.InfoButtonVisible = true;
            this.Name = "AftHistoryView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader3;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader4;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader5;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader6;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader7;
        protected Dorvodor.Prolink.Controls.ProlinkButton PrintBtn;
    }
}
