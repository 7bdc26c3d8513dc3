namespace Dorvodor.Ultra.Plugin.Base.Views
{
    partial class GenericView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericView));
            this.Info = new System.Windows.Forms.PictureBox();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartTest
            // 
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonStartTest.Click += new System.EventHandler(this.buttonStartTest_Click);
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonQuitTest.Click += new System.EventHandler(this.buttonQuitTest_Click);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.Info);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.specialTestPanel1.Size = new System.Drawing.Size(800, 500);
            // 
            // Info
            // 
            this.Info.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Info.BackColor = System.Drawing.Color.FromArgb(156, 190, 255);
            this.Info.Image = ((System.Drawing.Image)(resources.GetObject("Info.Image")));
            this.Info.Location = new System.Drawing.Point(747, 3);
            this.Info.Name = "Info";
            this.Info.Size = new System.Drawing.Size(30, 30);
            this.Info.Visible = false;
            // 
            // GenericView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "GenericView";
            this.Size = new System.Drawing.Size(800, 586);
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.PictureBox Info;
    }
}
