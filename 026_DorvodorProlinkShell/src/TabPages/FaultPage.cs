/*
 * A side tab page for faults that holds one deck workspace, registered with the root work item
 * under a fixed name. Leaving the tab hides the visible view and remembers it. Returning shows
 * that view again, or opens the fault list instead. Disposing removes the workspace registration.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Shell.TabPages
{
    internal class FaultPage : SideTabPage
    {
        /// <summary>
        /// Set only when the tab is left while a view is visible, so it keeps the last such view
        /// across later visits.
        /// </summary>
        private OpenNETCF.IoC.UI.ISmartPart activeSmartPart;
        private System.ComponentModel.IContainer components;
        private OpenNETCF.IoC.UI.DeckWorkspace deckWorkspace1;

        public FaultPage()
        {
            InitializeComponent();
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }

            // Runs after InitializeComponent because that is where deckWorkspace1 is created.
            RootWorkItem.Workspaces.Add(this.deckWorkspace1, "workspace:FaultPage");
        }

        protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            if (this.deckWorkspace1.ActiveSmartPart != null)
            {
                this.activeSmartPart = this.deckWorkspace1.ActiveSmartPart;
                // The view is hidden rather than closed, so OnSelecting can show the same instance
                // again.
                this.deckWorkspace1.Hide(this.deckWorkspace1.ActiveSmartPart);
            }

            base.OnDeselecting(caller, e);
        }

        protected override void OnSelecting(object caller, SideTabControlCancelEventArgs e)
        {
            // Opens the fault list when no view was remembered, when the remembered view was the
            // list, or when the tab control itself is the caller; otherwise the remembered view,
            // hidden on leaving, is shown again.
            if ((this.activeSmartPart == null) || (this.activeSmartPart is Views.FaultListView) || (caller is SideTabControl))
            {
                ApplicationController.NavigateTo("FaultList");
            }
            else
            {
                this.deckWorkspace1.Show(this.activeSmartPart);
            }
            
            base.OnSelecting(caller, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Undoes the constructor's registration, and only on explicit disposal.
                RootWorkItem.Workspaces.Remove(this.deckWorkspace1);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FaultPage));
            this.deckWorkspace1 = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.SuspendLayout();
            // 
            // deckWorkspace1
            // 
            resources.ApplyResources(this.deckWorkspace1, "deckWorkspace1");
            this.deckWorkspace1.Name = "deckWorkspace1";
            // 
            // FaultPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.deckWorkspace1);
            resources.ApplyResources(this, "$this");
            this.Name = "FaultPage";
            this.SupportsUnlimitedSelect = true;
            this.TabType = TabType.Fault;
            this.ResumeLayout(false);
        }
    }
}
