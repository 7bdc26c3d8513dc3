using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Shell.TabPages
{
    partial class SnapshotEventPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private FaultList faultListActive;
        private FaultList faultListInactive;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapshotEventPage));
            this.faultListActive = new Dorvodor.Prolink.Controls.FaultList();
            this.faultListInactive = new Dorvodor.Prolink.Controls.FaultList();
            this.SuspendLayout();
            // 
            // faultListActive
            // 
            this.faultListActive.BackColor = System.Drawing.Color.OrangeRed;
            resources.ApplyResources(this.faultListActive, "faultListActive");
            this.faultListActive.ForeColor = System.Drawing.Color.White;
            this.faultListActive.Name = "faultListActive";
            // 
            // faultListInactive
            // 
            this.faultListInactive.BackColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.faultListInactive, "faultListInactive");
            this.faultListInactive.ForeColor = System.Drawing.Color.White;
            this.faultListInactive.Name = "faultListInactive";
            // 
            // SnapshotEventPage
            // 
            this.Controls.Add(this.faultListActive);
            this.Controls.Add(this.faultListInactive);
            resources.ApplyResources(this, "$this");
            this.Name = "SnapshotEventPage";
            this.TabType = Dorvodor.Prolink.Controls.TabType.PageTab;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
