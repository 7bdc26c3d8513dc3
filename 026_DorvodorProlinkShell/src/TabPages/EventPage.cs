/*
 * Hosts a deck workspace inside a side tab, registers it with the root work item under a fixed
 * name, and requests navigation to "EventList" on construction. Leaving the tab deactivates an
 * active EventListView. Selecting the tab navigates to the list again. Disposing removes the
 * workspace registration, so construction and disposal pair up.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

#endregion

namespace Dorvodor.Prolink.Shell.TabPages
{
    internal class EventPage : SideTabPage
    {
        private IContainer components;
        private DeckWorkspace deckWorkspace1;

        public EventPage()
        {
            InitializeComponent();

            // Update Page by Selected Language
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }

            // Registration must follow InitializeComponent, since deckWorkspace1 is null until
            // then.
            RootWorkItem.Workspaces.Add(deckWorkspace1, "workspace:EventPage");

            ApplicationController.NavigateTo("EventList");
        }

        protected override void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            if (deckWorkspace1.ActiveSmartPart != null)
            {
                // The cast yields null for any other smart part, which is then left untouched.
                var view = deckWorkspace1.ActiveSmartPart as EventListView;

                if (view != null)
                {
                    view.Deactivate();
                }
            }

            base.OnDeselecting(caller, e);
        }

        protected override void OnSelecting(object caller, SideTabControlCancelEventArgs e)
        {
            // Selections coming from the owning tab control reopen the list; so does coming back to the
            // session with the list showing, whose listeners were removed on leaving.
            if ((caller == Parent) || (deckWorkspace1.ActiveSmartPart is EventListView))
            {
                ApplicationController.NavigateTo("EventList");
            }

            base.OnSelecting(caller, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the registration here keeps the root work item from still listing a
                // workspace whose control is being disposed.
                RootWorkItem.Workspaces.Remove(deckWorkspace1);
            }

            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(EventPage));
            deckWorkspace1 = new DeckWorkspace();
            SuspendLayout();

            resources.ApplyResources(deckWorkspace1, "deckWorkspace1");
            deckWorkspace1.Name = "deckWorkspace1";

            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(deckWorkspace1);
            resources.ApplyResources(this, "$this");
            Name = "EventPage";
            TabType = TabType.Events;
            ResumeLayout(false);
        }
    }
}
