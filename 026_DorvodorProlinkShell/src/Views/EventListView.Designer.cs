using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Shell.Views
{
    internal partial class EventListView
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
            if (disposing)
            {
                RemoveLongTermEventHandlers();
                RemoveShortTermEventHandlers();
                OpenNETCF.IoC.RootWorkItem.SmartParts.Remove(this);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Web Designer generated code 

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventListView));
            this.faultListActive = new Dorvodor.Prolink.Controls.FaultList();
            this.faultListInactive = new Dorvodor.Prolink.Controls.FaultList();
            this.SuspendLayout();
            // 
            // faultListActive
            // 
            resources.ApplyResources(this.faultListActive, "faultListActive");
            this.faultListActive.BackColor = System.Drawing.Color.OrangeRed;
            this.faultListActive.ForeColor = System.Drawing.Color.White;
            this.faultListActive.Name = "faultListActive";
            // 
            // faultListInactive
            // 
            resources.ApplyResources(this.faultListInactive, "faultListInactive");
            this.faultListInactive.BackColor = System.Drawing.Color.DarkGray;
            this.faultListInactive.ForeColor = System.Drawing.Color.White;
            this.faultListInactive.Name = "faultListInactive";
            // 
            // EventPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.faultListActive);
            this.Controls.Add(this.faultListInactive);
            this.Name = "EventPage";
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.Prolink.Controls.FaultList faultListInactive;
        private Dorvodor.Prolink.Controls.FaultList faultListActive;
    }
}
