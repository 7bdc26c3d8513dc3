// Stands in for OpenNETCF.IoC.UI's SmartClientApplication: Start registers the services (AddServices), builds
// the shell form through the container, makes it RootWorkItem's UI thread and runs the message loop on it.
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace OpenNETCF.IoC.UI
{
    public abstract class SmartClientApplication<TShell>
        where TShell : Form
    {
        public virtual void AddServices()
        {
        }

        public void Start()
        {
            AddServices();
            var shell = (TShell)ObjectBuilder.Create(typeof(TShell));
            RootWorkItem.Shell = shell;
            try
            {
                Application.Run(shell);
            }
            finally
            {
                RootWorkItem.Shell = null;
            }
        }
    }
}
