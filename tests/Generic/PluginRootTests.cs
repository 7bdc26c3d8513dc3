using System;
using System.Collections.Generic;
using System.Reflection;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Generic.Views;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Tests.Main;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Generic
{
    /// <summary>
    /// Drives the generic plug-in as the shell hosts it: the module's messages go to PluginRoot, which
    /// opens the test screen and hands the rest to the screen's presenter.
    /// </summary>
    public class PluginRootTests
    {
        /// <summary>
        /// The XVDS client is shared with the client tests and is never created here.
        /// </summary>
        private static readonly XvdsClient Client = Xvds.XvdsClientTests.Client;

        /// <summary>
        /// Records the fakes this test added, so only those are removed at the end.
        /// </summary>
        private readonly List<object> services = new List<object>();

        // The services the shell gives the plug-in's screens, removed again after the test.
        private void AddService<T>() where T : class
        {
            // A service that is already registered is left alone and is not recorded for removal.
            if (RootWorkItem.Services.Get<T>() == null)
            {
                T service = new Fake<T>().Object;
                RootWorkItem.Services.Add<T>(service);
                services.Add(service);
            }
        }

        [Fact]
        public void PluginRoot_opens_the_procedural_test_screen_and_shows_the_result_the_module_sends()
        {
            AddService<ITaskDialogService>();
            AddService<IPrintReportService>();
            AddService<IModuleService>();
            AddService<IOwnerSettings>();
            Module module = Client.CreateModule(1101, 0);
            Assert.True(module.Register());
            using (var workspace = new DeckWorkspace())
            using (var plugin = new PluginRoot { Module = module, Parent = workspace })
            {
                // This one message is enough for the plug-in to open the procedural test screen as
                // the active part.
                plugin.ParseMessage("201§17§2001§0§5§");
                var view = (GenericProceduralTestsView)workspace.ActiveSmartPart;
                Assert.Equal("Engine Speed", view.TestName);

                typeof(GenericProceduralTestsView).GetMethod("buttonStartTest_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { null, EventArgs.Empty });
                // Start stays disabled while the test runs, until the module sends its result.
                Assert.False(view.StartButtonEnabled);
                // The result text from the message appears in the progress label and enables Start
                // again.
                plugin.ParseMessage("206§0§6§Passed: 650 rpm§");
                var status = (System.Windows.Forms.Label)typeof(GenericProceduralTestsView).GetField("labelProgressText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                Assert.Equal("Passed: 650 rpm", status.Text);
                Assert.True(view.StartButtonEnabled);
            }
            module.Unregister();
            services.ForEach(RootWorkItem.Services.Remove);
        }
    }
}
