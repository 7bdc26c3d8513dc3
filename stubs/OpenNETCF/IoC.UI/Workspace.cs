// Stands in for OpenNETCF.IoC.UI's workspaces: a control that holds smart parts in the order they were first
// shown, one of them active. Show adds and activates a part (the active part, even the same one, is
// deactivated first, so showing it again activates it again), Hide deactivates it and keeps it, Close
// deactivates, removes and disposes it (and drops it from RootWorkItem.SmartParts). The part that lost
// activation last is PreviousActiveSmartPart; while Show switches parts, the one coming is
// PendingActiveSmartPart. DeckWorkspace shows only the active part, filling the workspace.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace OpenNETCF.IoC.UI
{
    public interface IWorkspace
    {
        ISmartPart ActiveSmartPart { get; }

        ISmartPart PreviousActiveSmartPart { get; }

        IList<ISmartPart> SmartParts { get; }

        void Show(ISmartPart smartPart);

        void Close(ISmartPart smartPart);
    }

    public abstract class Workspace : Control, IWorkspace
    {
        private readonly List<ISmartPart> smartParts = new List<ISmartPart>();

        public event EventHandler<DataEventArgs<ISmartPart>> SmartPartActivated;

        public ISmartPart ActiveSmartPart { get; private set; }

        public ISmartPart PreviousActiveSmartPart { get; private set; }

        public ISmartPart PendingActiveSmartPart { get; private set; }

        public IList<ISmartPart> SmartParts
        {
            get { return smartParts.AsReadOnly(); }
        }

        public void Show(ISmartPart smartPart)
        {
            if (!smartParts.Contains(smartPart))
            {
                smartParts.Add(smartPart);
                smartPart.Workspace = this;
                Controls.Add((Control)smartPart);
            }
            PendingActiveSmartPart = smartPart;
            Deactivate();
            (smartPart as SmartPart)?.OnActivating(new GenericCancelEventArgs<ISmartPart>(smartPart));
            ShowSmartPart((Control)smartPart);
            ActiveSmartPart = smartPart;
            PendingActiveSmartPart = null;
            (smartPart as SmartPart)?.OnActivated();
            SmartPartActivated?.Invoke(this, new DataEventArgs<ISmartPart>(smartPart));
        }

        public void Hide(ISmartPart smartPart)
        {
            if (smartPart == ActiveSmartPart)
            {
                Deactivate();
            }
            ((Control)smartPart).Visible = false;
        }

        public void Close(ISmartPart smartPart)
        {
            if (!smartParts.Contains(smartPart))
            {
                // A part handed this workspace but never shown still leaves the container.
                RootWorkItem.SmartParts.Remove(smartPart);
                return;
            }
            if (smartPart == ActiveSmartPart)
            {
                Deactivate();
            }
            smartParts.Remove(smartPart);
            smartPart.Workspace = null;
            Controls.Remove((Control)smartPart);
            RootWorkItem.SmartParts.Remove(smartPart);
            ((Control)smartPart).Dispose();
        }

        protected abstract void ShowSmartPart(Control smartPart);

        private void Deactivate()
        {
            var active = ActiveSmartPart;
            if (active != null)
            {
                (active as SmartPart)?.OnDeactivating(new GenericCancelEventArgs<ISmartPart>(active));
                ((Control)active).Visible = false;
                ActiveSmartPart = null;
                PreviousActiveSmartPart = active;
                (active as SmartPart)?.OnDeactivated();
            }
        }
    }

    public class DeckWorkspace : Workspace
    {
        protected override void ShowSmartPart(Control smartPart)
        {
            smartPart.Dock = DockStyle.Fill;
            smartPart.Visible = true;
            smartPart.BringToFront();
        }
    }
}
