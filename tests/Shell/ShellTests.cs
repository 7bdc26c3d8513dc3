using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.Prolink.Common;
using Microsoft.Win32;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Dorvodor.Tests.Shell.ShellTestsFirst", "Dorvodor.Tests")]

namespace Dorvodor.Tests.Shell
{
    /// <summary>
    /// The vehicle data server keeps one set of callbacks per process. The shell's main form makes an
    /// XvdsClient in its own application domain, so it must run before the other tests make theirs
    /// (which then register the callbacks again) and not after, when it would take their callbacks away.
    /// </summary>
    public class ShellTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.EndsWith(typeof(ShellTests).FullName) ? 0 : 1);
        }
    }

    /// <summary>
    /// The shell's start as Program does it: settings, the program's services, then the main form
    /// built through the container, as SmartClientApplication.Start builds it. It runs in its own application domain, so the container's
    /// services do not meet those of other tests.
    /// </summary>
    public class ShellTests
    {
        [Fact]
        public void Main_form_is_built_through_the_container()
        {
            // The start marks the system proxy settings as kept under this key (setup-device.sh lays it).
            Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Internet Explorer").Close();

            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(ShellTests).Assembly.Location) };
            AppDomain domain = AppDomain.CreateDomain("shell", null, setup);
            try
            {
                var start = (ShellStart)domain.CreateInstanceAndUnwrap(typeof(ShellStart).Assembly.FullName, typeof(ShellStart).FullName);
                Assert.Equal("MainForm: workspace:Header, workspace:Body", start.BuildMainForm(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void Session_header_is_disabled_only_while_connecting()
        {
            Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Internet Explorer").Close();
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(ShellTests).Assembly.Location) };
            AppDomain domain = AppDomain.CreateDomain("shell", null, setup);
            try
            {
                var start = (ShellStart)domain.CreateInstanceAndUnwrap(typeof(ShellStart).Assembly.FullName, typeof(ShellStart).FullName);
                Assert.Equal("Connecting: False, Disconnected: True, Connecting: False, Connected: True",
                    start.SwitchConnection(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"), "Connecting", "Disconnected", "Connecting", "Connected"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    public class ShellStart : MarshalByRefObject
    {
        public string BuildMainForm(string settingsPath)
        {
            using (var form = NewMainForm(settingsPath))
            {
                return form.GetType().Name + ": " + string.Join(", ", new[] { "workspace:Header", "workspace:Body" }.Where(id => RootWorkItem.Workspaces.Get(id) is DeckWorkspace));
            }
        }

        /// <summary>
        /// Sets the connection service's state in turn and reads whether the title bar takes taps.
        /// </summary>
        public string SwitchConnection(string settingsPath, params string[] states)
        {
            using (var form = NewMainForm(settingsPath))
            {
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                object connection = form.GetType().GetField("connectionService", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                PropertyInfo state = connection.GetType().GetProperty("ConnectionType");
                var header = (Control)RootWorkItem.Workspaces.Get("workspace:Header");
                return string.Join(", ", states.Select(s =>
                {
                    state.SetValue(connection, Enum.Parse(state.PropertyType, s));
                    return s + ": " + header.Enabled;
                }));
            }
        }

        private Form NewMainForm(string settingsPath)
        {
            Assembly shell = Assembly.Load("Dorvodor.Prolink.Shell");
            RootWorkItem.Services.Add<ISettings>((ISettings)Activator.CreateInstance(shell.GetType("Dorvodor.Prolink.Shell.Settings"), settingsPath));
            shell.GetType("Dorvodor.Prolink.Shell.RebexHttps").GetMethod("Register").Invoke(null, null);
            Type program = shell.GetType("Dorvodor.Prolink.Shell.Program");
            program.GetMethod("AddServices").Invoke(Activator.CreateInstance(program, true), null);

            MethodInfo addNew = typeof(ManagedObjectCollection<object>).GetMethod("AddNew").MakeGenericMethod(shell.GetType("Dorvodor.Prolink.Shell.MainForm"));
            return (Form)addNew.Invoke(RootWorkItem.Items, new object[] { "shell" });
        }
    }
}
