namespace Dorvodor.Ultra.Plugin.Base.Views
{
    partial class AssociatedParameterView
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

        private void InitializeComponent()
        {
            this.listDatapoints = new Dorvodor.Prolink.Controls.ProlinkList();
            this.colName = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.colValue = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.lblProgress = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartTest
            // 
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonStartTest.Visible = false;
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonQuitTest.Text = "Back";
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.lblProgress);
            this.specialTestPanel1.Controls.Add(this.listDatapoints);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            // 
            // listDatapoints
            // 
            this.listDatapoints.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listDatapoints.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listDatapoints.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.colName,
            this.colValue});
            this.listDatapoints.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.listDatapoints.HeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.listDatapoints.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listDatapoints.HideSelection = false;
            this.listDatapoints.ItemHeight = 35;
            this.listDatapoints.Location = new System.Drawing.Point(10, 80);
            this.listDatapoints.Name = "listDatapoints";
            this.listDatapoints.Size = new System.Drawing.Size(780, 393);
            this.listDatapoints.TabIndex = 0;
            this.listDatapoints.VerticalScrollEnded += new System.EventHandler(this.listDatapoints_VerticalScrollEnded);
            this.listDatapoints.VerticalScrollStarted += new System.EventHandler(this.listDatapoints_VerticalScrollStarted);
            // 
            // colName
            // 
            this.colName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.colName.Text = "Parameter";
            this.colName.Width = 500;
            this.colName.Spring = true;
            // 
            // colValue
            // 
            this.colValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.colValue.Text = "Value";
            this.colValue.Width = 280;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblProgress.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblProgress.Location = new System.Drawing.Point(10, 41);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(780, 33);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // AssociatedParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AssociatedParameterView";
            this.QuitTestButtonClicked += new System.EventHandler(this.AssociatedParameterView_QuitTestButtonClicked);
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Dorvodor.Prolink.Controls.ProlinkList listDatapoints;
        private Dorvodor.Prolink.Controls.ProlinkLabel lblProgress;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader colName;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader colValue;
    }
}
