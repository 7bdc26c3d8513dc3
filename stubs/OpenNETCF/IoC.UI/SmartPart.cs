// Stands in for OpenNETCF.IoC.UI's smart parts: a view (UserControl) that a workspace shows, told when it is
// activated and deactivated there.
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace OpenNETCF.IoC.UI
{
    public interface ISmartPart
    {
        event EventHandler<GenericEventArgs<ISmartPart>> Activated;

        event EventHandler<GenericEventArgs<ISmartPart>> Deactivated;

        IWorkspace Workspace { get; set; }
    }

    public class SmartPart : UserControl, ISmartPart
    {
        public event EventHandler<GenericEventArgs<ISmartPart>> Activated;

        public event EventHandler<GenericEventArgs<ISmartPart>> Deactivated;

        public IWorkspace Workspace { get; set; }

        public virtual void OnActivating(GenericCancelEventArgs<ISmartPart> e)
        {
        }

        public virtual void OnActivated()
        {
            Activated?.Invoke(this, new GenericEventArgs<ISmartPart>(this));
        }

        public virtual void OnDeactivating(GenericCancelEventArgs<ISmartPart> e)
        {
        }

        public virtual void OnDeactivated()
        {
            Deactivated?.Invoke(this, new GenericEventArgs<ISmartPart>(this));
        }
    }
}
