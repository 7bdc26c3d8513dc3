/*
 * Builds the snapshot tabs on first display and passes the screen's own show and hide on to
 * whichever tab is selected. On the first OnActivated, ConfigureView gets the SnapshotReader
 * service from RootWorkItem. It then adds a fault page, at most one event page and one parameter
 * page per module. The shown flag makes later activations skip that build and replay Selecting and
 * Selected on the current tab. OnDeactivated replays Deselecting and Deselected, so a page gets
 * the same notices when the whole screen comes and goes as on a tab switch.
 */
using System.Drawing;
using Dorvodor.Prolink.Common;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Shell.TabPages;
using Dorvodor.IQ.Snapshot;
using OpenNETCF.IoC;

using ComponentResourceManager = System.ComponentModel.ComponentResourceManager;
using IContainer = System.ComponentModel.IContainer;

namespace Dorvodor.Prolink.Shell.Views
{
    internal class ChangeSnapshotParametersView : ProlinkView
    {
        #region Fields (3)

        private IContainer components;
        private SideTabControl sideTabControl;
        /// <summary>
        /// False until the first activation has run; while false the tab pages have not been built.
        /// </summary>
        private bool shown;

        #endregion Fields

        #region Constructors (1)
        /// <summary>
        /// default constructor
        /// </summary>
        public ChangeSnapshotParametersView()
        {
            InitializeComponent();

            // Localized text is applied only for a non-default culture, and only after
            // InitializeComponent has created the controls it updates.
            if (!Dorvodor.IQ.Common.CustomResourceManager.Instance.IsDefaultCulture)
                Dorvodor.IQ.Common.CustomResourceManager.Instance.UpdateControls(this);
        }
        #endregion Constructors

        #region Methods (5)

        // Protected Methods (1) 

        /// <summary>
        /// clean up any resources being used
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Private Methods (1) 

        private void ConfigureView()
        {
            // Stays 0 when no SnapshotReader is registered, and the tab control then has no pages.
            int selectedIndex = 0;
            SnapshotReader snapshotReader = RootWorkItem.Services.Get<SnapshotReader>();

            if (snapshotReader != null)
            {


                sideTabControl.TabPages.Add(new SnapshotFaultPage());
                selectedIndex = 1;

                // in order to work with faults in previous snapshot
                foreach (SnapshotFault fault in snapshotReader.Faults)
                {
                    // The loop stops at the first event fault, so only one event page is added
                    // however many events the snapshot holds.
                    if (fault.IsEvent)
                    { 
                        sideTabControl.TabPages.Add(new SnapshotEventPage());
                        selectedIndex = 2;
                        break;
                    }
                }

                // add tab for each module
                for(int i =0; i < snapshotReader.Modules.Count; i++)
                {
                    SnapshotModule module = snapshotReader.Modules[i];
                    SnapshotParameterPage page = new SnapshotParameterPage(module);
          
                    // Only the first module's page selects its first category by itself.
                    page.AutoSelectFirstCategory = i == 0; 
                    page.Text = module.ShortName;
                    page.Text2 = module.ApplicationName;
                    sideTabControl.TabPages.Add(page);
                }
            }

            // The index skips the fault page and any event page. With an event fault, the pages
            // are fault at 0, event at 1 and first module at 2, so 2 is chosen. Without one, it is
            // 1.
            sideTabControl.SelectedIndex = selectedIndex;

        }

        /// <summary>
        /// Handles when the screen becomes visible
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            // The pages exist only after the first activation, so the replay happens on later
            // activations only.
            if (shown)
            {
                SideTabPage tab = sideTabControl.SelectedTab;

                if (tab != null)
                {
                    SideTabControlCancelEventArgs cea = new SideTabControlCancelEventArgs(tab, sideTabControl.SelectedIndex, false, SideTabControlAction.Selecting);

                    // Selecting is raised before Selected, the order of a normal tab switch. The
                    // args start with cancel false and are not read afterwards.
                    tab.PerformSelecting(this, cea);

                    SideTabControlEventArgs ea = new SideTabControlEventArgs(tab, sideTabControl.SelectedIndex, SideTabControlAction.Selected);

                    tab.PerformSelected(this, ea);
                }
            }
            else
            {
                ConfigureView();
            }

            // Set after either branch, so ConfigureView runs once for the life of the view.
            shown = true;
        }

        /// <summary>
        /// The screen becomes not visible
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();

            SideTabPage tab = sideTabControl.SelectedTab; 
            if (tab != null) 
            {
                // Deselecting comes before Deselected, mirroring the order OnActivated uses for
                // selection.
                SideTabControlCancelEventArgs cea = new SideTabControlCancelEventArgs(tab, sideTabControl.SelectedIndex, false, SideTabControlAction.Deselecting);
 
                tab.PerformDeselecting(this, cea);
                
                SideTabControlEventArgs ea = new SideTabControlEventArgs(tab, sideTabControl.SelectedIndex, SideTabControlAction.Deselected);
 
                tab.PerformDeselected(this, ea); 
            } 
        }

        #endregion Methods

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainView));
            this.sideTabControl = new Dorvodor.Prolink.Controls.SideTabControl();
            this.sideTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // sideTabControl
            // 
            resources.ApplyResources(this.sideTabControl, "sideTabControl");
            this.sideTabControl.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.sideTabControl.Name = "sideTabControl";
            this.sideTabControl.TabSpacing = -40;
            // 
            // Main
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.sideTabControl);
            this.Name = "Main";
            this.sideTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
