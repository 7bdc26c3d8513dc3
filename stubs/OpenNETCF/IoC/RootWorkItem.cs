// Stands in for OpenNETCF.IoC's RootWorkItem: the application's one container (services, items, smart parts,
// workspaces) and the way back to the UI thread, through the shell form that SmartClientApplication runs.
// Before a shell exists (or once it is gone) delegates run directly on the calling thread.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using OpenNETCF.IoC.UI;

namespace OpenNETCF.IoC
{
    public static class RootWorkItem
    {
        private static readonly ServiceCollection services = new ServiceCollection();
        private static readonly ManagedObjectCollection<object> items = new ManagedObjectCollection<object>();
        private static readonly ManagedObjectCollection<ISmartPart> smartParts = new ManagedObjectCollection<ISmartPart>();
        private static readonly ManagedObjectCollection<IWorkspace> workspaces = new ManagedObjectCollection<IWorkspace>();

        public static ServiceCollection Services { get { return services; } }

        public static ManagedObjectCollection<object> Items { get { return items; } }

        public static ManagedObjectCollection<ISmartPart> SmartParts { get { return smartParts; } }

        public static ManagedObjectCollection<IWorkspace> Workspaces { get { return workspaces; } }

        internal static Form Shell { get; set; }

        public static bool InvokeRequired
        {
            get { return UiThread != null && UiThread.InvokeRequired; }
        }

        public static void Invoke(Action method)
        {
            var ui = UiThread;
            if (ui != null)
            {
                ui.Invoke(method);
            }
            else
            {
                method();
            }
        }

        public static object Invoke(Delegate method, params object[] args)
        {
            var ui = UiThread;
            return ui != null ? ui.Invoke(method, args) : CallDirect(method, args);
        }

        public static void BeginInvoke(Delegate method, params object[] args)
        {
            var ui = UiThread;
            if (ui != null)
            {
                ui.BeginInvoke(method, args);
            }
            else
            {
                CallDirect(method, args);
            }
        }

        private static object CallDirect(Delegate method, object[] args)
        {
            try
            {
                return method.DynamicInvoke(args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static Form UiThread
        {
            get
            {
                var shell = Shell;
                return shell != null && shell.IsHandleCreated && !shell.IsDisposed ? shell : null;
            }
        }
    }
}
