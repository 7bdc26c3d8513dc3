namespace Dorvodor.Prolink.Shell.Views
{
    partial class RepairConnectDataView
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
            this.webBrowser1 = new Dorvodor.Prolink.Controls.ProlinkWebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(700, 400);
            // 
            // RepairConnectDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.webBrowser1);
            this.Name = "RepairConnectDataView";
            this.Size = new System.Drawing.Size(700, 400);
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkWebBrowser webBrowser1;
    }
}
