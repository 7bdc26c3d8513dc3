namespace Dorvodor.Prolink.Shell.Views
{
    partial class ChangeLiveParametersView
    {
        #region Windows Form Designer generated code

        private global::System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.OnDeactivated();
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Dorvodor.Prolink.Shell.Views.MainView));
            this.sideTabControl = new global::Dorvodor.Prolink.Controls.SideTabControl();
            this.sideTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // sideTabControl
            // 
            resources.ApplyResources(this.sideTabControl, "sideTabControl");
            this.sideTabControl.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.sideTabControl.Name = "sideTabControl";
            this.sideTabControl.TabSpacing = -40;
            // 
            // $this
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = global::System.Drawing.SystemColors.Window;
            this.Controls.Add(this.sideTabControl);
            this.Name = "Main";
            this.sideTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private global::Dorvodor.Prolink.Controls.SideTabControl sideTabControl;
    }
}
