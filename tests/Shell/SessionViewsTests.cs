using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Shell.Views;
using Dorvodor.Tests.Main;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Shell
{
    /// <summary>
    /// The session's fault list, recording and live graph views against the engine module of the
    /// GUIAPI.dll stand-in's vehicle, with the services the shell gives them.
    /// </summary>
    public class SessionViewsTests : IDisposable
    {
        private static readonly XvdsClient Client = Xvds.XvdsClientTests.Client;
        private static readonly Assembly Shell = typeof(FaultListView).Assembly;
        private readonly List<object> services = new List<object>();
        private readonly SnapshotRecorder recorder = new SnapshotRecorder();
        private readonly Module module = Client.CreateModule(1101, 0);

        public SessionViewsTests()
        {
            Assert.True(module.Register());
            module.UpdateModuleInformation();
            Use(Client);
            Use(recorder);
            Use(new Fake<IConnectionService>().With("ConnectionType", ConnectionType.Vehicle).Object);
            Use(new Fake<IModuleService>().Object);
            Use(new Fake<ISettings>().Object);
        }

        public void Dispose()
        {
            recorder.Stop();
            module.Unregister();
            foreach (object service in services)
                RootWorkItem.Services.Remove(service);
        }

        private void Use<T>(T service)
        {
            if (RootWorkItem.Services.Contains<T>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<T>());
            RootWorkItem.Services.Add<T>(service);
            services.Add(service);
        }

        // A view of the shell built through the container, as the navigation builds it.
        private static Control View(string name)
        {
            MethodInfo addNew = typeof(ManagedObjectCollection<ISmartPart>).GetMethod("AddNew").MakeGenericMethod(Shell.GetType("Dorvodor.Prolink.Shell.Views." + name));
            var view = (Control)addNew.Invoke(RootWorkItem.SmartParts, new object[] { "test:" + name + Guid.NewGuid() });
            view.CreateControl();
            return view;
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void Tapping_a_fault_opens_its_fault_view()
        {
            var navigation = new Fake<INavigationWorkflow>();
            var opened = new List<object[]>();
            navigation.Called += (name, args) => opened.Add(args);
            ApplicationController.Register(navigation.Object);

            module.SubscribeFaultCodeGroups();
            for (int i = 0; i < 100 && module.FaultCodes.Length == 0; i++)
                Thread.Sleep(50);
            using (var view = new FaultListView())
            {
                FaultItem item = Field<FaultList>(view, "faultListActive").FaultItems[0];
                Call(view, "FaultItem_Click", item, EventArgs.Empty);
                Assert.Equal(new object[] { "Fault", item.Tag, true }, opened.Single());
                Assert.Contains((FaultCode)item.Tag, module.FaultCodes);
            }
        }

        [Fact]
        public void Recording_keeps_the_symbolic_categories_of_its_parameters()
        {
            using (Control view = View("RecordView"))
            {
                Call(view, "StartRecording");
                Assert.True(recorder.Recording);
                SnapshotModule recorded = recorder.Modules.Single(m => m.Id == module.Handle);
                Assert.Equal(new[] { "Recordable Parameters" }, recorded.Categories.Values.Select(c => c.Description));
                Assert.All(recorded.ParameterDetails.Values, d => Assert.Equal(recorded.Categories.Keys.Single(), d.Categories.Single().Id));
            }
        }

        [Fact]
        public void Live_graph_shows_the_samples_of_the_recorders_subscription()
        {
            // The graph's own datapoints, with their ranges, as the parameter page hands them over.
            List<Datapoint> shown = module.GetCategories(CategoryType.DataList).Single(c => c.SymbolicName == "ENGINE_DATA")
                .GetDatapoints(DatapointAttributes.All, true, true).Take(1).ToList();
            // Another instance of the same datapoint, subscribed as the recording subscribes it.
            var samples = new List<DatapointReceivedEventArgs>();
            var received = new ManualResetEvent(false);
            module.DatapointReceived += (s, e) => { lock (samples) samples.Add(e); received.Set(); };
            module.SubscribeDatapoints(new[] { module.CreateDatapoint(shown[0].Id) });
            Assert.True(received.WaitOne(5000));
            module.UnsubscribeDatapoints();
            DatapointReceivedEventArgs sample = samples.First();
            Assert.NotSame(shown[0], sample.Datapoint);

            using (Control view = View("GraphLiveDataView"))
            {
                Call(view, "LoadDatapoints", shown);
                Call(view, "XvdsClient_DatapointReceived", Client, sample);
                Assert.Equal(sample.Datapoint.ValueWithUnit, Field<GraphList>(view, "graphList1").Items[0].SubItems[0].Text);
                double value = double.Parse(sample.Datapoint.EnglishValue);
                double min = double.Parse(shown[0].EnglishValueMinimum), max = double.Parse(shown[0].EnglishValueMaximum);
                Assert.Equal((value - min) / (max - min), Field<double[]>(view, "yValues")[0], 6);
            }
        }

        [Fact]
        public void Results_value_at_a_sample_time_is_that_samples()
        {
            // A parameter sampled at 0, 500, 1000 and 1500 ms: the cursor on a sample's time shows that sample.
            var detail = new SnapshotParameterDetail(new SnapshotModule(1, 1101, "Engine #1", "EngineApp"), 190);
            var samples = new[] { 0, 500, 1000, 1500 }.Select(t => new SnapshotParameter(detail, t)).ToList();
            using (Control view = (Control)Activator.CreateInstance(Shell.GetType("Dorvodor.Prolink.Shell.Views.ResultsView")))
            {
                foreach (int index in new[] { 0, 1, 2, 3 })
                    Assert.Equal(index, Call(view, "FindForwardStepIndex", samples, 0, samples.Count - 1, (double)samples[index].Timestamp));
                Assert.Equal(1, Call(view, "FindForwardStepIndex", samples, 0, samples.Count - 1, 700.0));
            }
        }
    }
    public class VideoPlayerTests
    {
        [Fact]
        public void Hour_long_clip_plays_to_the_end_of_its_bar()
        {
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            string file = Path.GetTempFileName();
            using (var view = new VideoPlayerView())
            {
                var player = (PlayerControl)typeof(VideoPlayerView).GetField("videoPlayerControl", Private).GetValue(view);
                var bar = (PlaybackBar)typeof(VideoPlayerView).GetField("playbackBar", Private).GetValue(view);
                // The player's medium lasts an hour from the moment it is opened.
                player.StateChanged += (s, e) => typeof(PlayerControl).GetField("duration", Private).SetValue(player, TimeSpan.FromHours(1));
                view.LoadVideo(file);
                Assert.Equal("01:00:00", bar.EndText);
                Assert.True(bar.Maximum > 0);
                Assert.Equal(bar.Maximum, bar.Value);
            }
            File.Delete(file);
        }
    }

    public class TroubleshootingTipsTests
    {
        [Fact]
        public void Tips_view_shows_the_page_of_module_7_and_nothing_for_another_module()
        {
            // The page as the device set-up lays it.
            var service = new TroubleshootingTipsService();
            string path = service.GetTroubleshootingTipsPath(7);
            if (!File.Exists(path))
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Dorvodor.sln")))
                    dir = dir.Parent;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.Copy(Path.Combine(dir.FullName, "026_DorvodorProlinkShell", "device", "TroubleshooterTableOfContents.html"), path);
            }
            RootWorkItem.Services.Add<ITroubleshootingTipsService>(service);
            try
            {
                using (var view = RootWorkItem.SmartParts.AddNew<TroubleshootingTipsView>("test:TroubleshootingTips"))
                {
                    SimpleBrowser browser = view.Controls.OfType<SimpleBrowser>().Single();
                    view.ModuleId = 7;
                    view.OnActivated();
                    Assert.Equal(File.ReadAllText(path), browser.Html);
                    view.ModuleId = 1101;
                    view.OnActivated();
                    Assert.Equal(string.Empty, browser.Html);
                }
            }
            finally
            {
                RootWorkItem.Services.Remove(service);
            }
        }
    }
}
