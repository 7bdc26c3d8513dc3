using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Presenters;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Services;
using OpenNETCF.IoC;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Presenter
{
    /// <summary>
    /// Drives the presenter parts against the engine module of the GUIAPI.dll stand-in's vehicle
    /// (Engine Speed 600-1800 rpm, Make "Dorvodor").
    /// </summary>
    public class PresenterTests : IDisposable
    {
        // The xVDS callbacks are static, so a process holds one client: the Xvds tests' one when
        // they are in this assembly.
        private static readonly XvdsClient Client = Xvds.XvdsClientTests.Client;

        private readonly Module module = Client.CreateModule(1101, 0);

        public PresenterTests()
        {
            Assert.True(module.Register());
        }

        public void Dispose()
        {
            module.Unregister();
        }

        private ConditionalValue Condition(uint datapointId, TriggerType type, string value)
        {
            Datapoint dp = module.CreateDatapoint(datapointId);
            dp.UpdateDescriptions();
            dp.UpdateAttributes(DatapointAttributes.ValueRange);
            return new ConditionalValue(dp, type, value);
        }

        private class Navigation : INavigationWorkflow
        {
            public readonly List<string> Calls = new List<string>();
            public void NavigateBack() { Calls.Add("back"); }
            public void NavigateTo(string view) { Calls.Add(view); }
            public void NavigateTo(string view, object argument) { Calls.Add(view + ":" + ((InfoTextModel)argument).TestName); }
        }

        [Fact]
        public void ApplicationController_hands_navigation_to_the_registered_workflow()
        {
            Assert.Throws<ArgumentNullException>(() => ApplicationController.Register(null));
            var navigation = new Navigation();
            ApplicationController.Register(navigation);

            ApplicationController.NavigateTo("view:infoscreenview", new InfoTextModel { TestName = "Lamp Test" });
            ApplicationController.NavigateBack();

            Assert.Equal(new[] { "view:infoscreenview:Lamp Test", "back" }, navigation.Calls);
        }

        [Fact]
        public void Conditional_values_check_live_readings_and_describe_their_trigger()
        {
            Assert.True(Condition(2001, TriggerType.Maximum, "5000").IsInRange());
            Assert.False(Condition(2001, TriggerType.Minimum, "5000").IsInRange());
            Assert.False(Condition(2001, TriggerType.Maximum, "100").IsInRange());
            Assert.True(Condition(2011, TriggerType.Equal, "DORVODOR").IsInRange());
            Datapoint make = module.CreateDatapoint(2011);
            Assert.True(new ConditionalValue(make, TriggerType.InRange, new List<string> { "Other", "dorvodor" }).IsInRange());

            ConditionalValue speed = Condition(2001, TriggerType.Maximum, "5000");
            Assert.True(speed.IsInRange());
            Assert.Matches(@"^\d+ must be less than 5000 ", speed.Value);
            // Merging keeps the stricter limit of two conditions on one datapoint.
            Assert.True(speed.Update(Condition(2001, TriggerType.Maximum, "1000")));
            Assert.Equal("1000", speed.TriggerValue);
            Assert.False(speed.Update(Condition(2001, TriggerType.Minimum, "700")));
        }

        [Fact]
        public void Precondition_service_reports_conditions_out_of_range_until_they_are_reset()
        {
            ConditionalValue tooSlow = Condition(2001, TriggerType.Minimum, "5000");
            var outOfRange = new List<ConditionalValue>();
            int inRange = 0;
            using (var service = new PreconditionService(module, new List<ConditionalValue> { Condition(2001, TriggerType.Maximum, "5000"), tooSlow }))
            {
                service.PreconditionOutOfRange += (s, e) => outOfRange.AddRange(e.Value);
                service.PreconditionsInRange += (s, e) => inRange++;
                service.Start();
                Assert.Same(tooSlow, outOfRange[0]);
                Assert.Contains(module.SubscribedDatapoints, d => d.Id == 2001);

                service.ResetPreconditionDatapoints(new List<ConditionalValue> { Condition(2011, TriggerType.Equal, "Dorvodor") });
                Assert.Equal(1, inRange);
            }
        }

        [Fact]
        public void Procedural_test_presenter_runs_its_view_from_the_plugin_messages()
        {
            var recorder = new RecordingView<IProceduralTestsView>();
            IProceduralTestsView view = recorder.View;
            view.StartButtonText = "Start";
            var presenter = new ProceduralTestsPresenter(module, view, "<p>info</p>", new List<Datapoint>());

            presenter.ParseMessage("201§0§2001§10§38§");
            Assert.Equal("Engine Speed", view.TestName);
            Assert.True(view.InfoButtonVisible);

            recorder.Raise("StartTestButtonClicked");
            Assert.Equal("Engine Speed Test in progress...", recorder.Calls.Last());
            Assert.False(view.StartButtonEnabled);

            presenter.ParseMessage("206§0§5§");
            Assert.Equal("Stop", view.StartButtonText);
            Assert.True(view.StartButtonEnabled);

            presenter.ParseMessage("217§0§13§");
            Assert.Equal("Test failed: no response from the ECU.", recorder.Calls.Last());
            Assert.Equal("Start", view.StartButtonText);

            presenter.ParseMessage("203§0§Pump§§0§§");
            Assert.Contains("Pump : An unknown error has occurred.", recorder.Calls.Single(c => c.StartsWith("Pump")));
            presenter.Dispose();
        }

        [Fact]
        public void Numeric_calibration_refuses_an_entry_that_is_no_number_and_lets_the_user_retry()
        {
            var recorder = new RecordingView<IGenericNumericCalibrationView>();
            IGenericNumericCalibrationView view = recorder.View;
            var presenter = new GenericNumericCalibrationPresenter(module, view, string.Empty, new List<Datapoint>());
            presenter.ParseMessage("201§3§2501§0§1§0§75§");

            recorder.Raise("NewValue", new GenericEventArgs<string>("7-5"));
            Assert.Equal("Value is out of range.", recorder.Calls.Last());
            Assert.True(view.StartButtonEnabled);
            presenter.Dispose();
        }

        [Fact]
        public void Lamp_test_shows_the_module_error_and_reads_no_further_fields_as_commands()
        {
            var recorder = new RecordingView<ILampTestView>();
            var presenter = new LampTestPresenter(module, recorder.View, string.Empty, new List<Datapoint>());

            presenter.ParseMessage("203§0§Check Engine§Lamp circuit open§0§16§");
            Assert.Equal("Check Engine : Lamp circuit open", recorder.Calls.Last());
        }

        [Fact]
        public void Compression_performance_failure_shows_the_module_text()
        {
            var recorder = new RecordingView<ICompressionPerformanceView>();
            ICompressionPerformanceView view = recorder.View;
            var presenter = new CompressionPerformancePresenter(module, view, string.Empty, new List<Datapoint>());

            presenter.ParseMessage("217§Cranking speed too low.§");
            Assert.Equal("Cranking speed too low.", view.ProgressText);
            Assert.True(view.QuitButtonEnabled);
        }

        [Fact]
        public void Compression_performance_second_countdown_replaces_the_running_one()
        {
            var recorder = new RecordingView<ICompressionPerformanceView>();
            ICompressionPerformanceView view = recorder.View;
            var presenter = new CompressionPerformancePresenter(module, view, string.Empty, new List<Datapoint>());

            // 208, stage 1: count down so many seconds, the first tick a second later.
            presenter.ParseMessage("208§Crank the engine§1§10§");
            presenter.ParseMessage("208§Crank the engine§1§10§");
            Thread.Sleep(1500);
            Assert.Equal("Time Remaining: 9 seconds", view.TimeRemaining);
            presenter.ParseMessage("208§Done§2§");
        }

        [Fact]
        public void Multi_test_completion_without_a_status_text_shows_test_completed()
        {
            var recorder = new RecordingView<IMultiTestView>();
            var presenter = new MultiTestPresenter(module, recorder.View, string.Empty, new List<Datapoint>());

            presenter.ParseMessage("110§202");
            Assert.Equal("Test Completed", recorder.Calls.Last());
        }

        [Fact]
        public void Injector_cutout_quit_while_a_cut_awaits_the_vehicle_stops_the_automatic_test()
        {
            var recorder = new RecordingView<IInjectorCutoutView>();
            recorder.View.NumCylindersSupported = 6;
            var presenter = new InjectorCutoutPresenter(module, recorder.View);
            var run = new Thread(presenter.Thread_RunAutomaticTest) { IsBackground = true };
            run.Start();

            Thread.Sleep(500);
            recorder.Raise("QuitTestButtonClicked");
            presenter.ParseMessage("206§");
            Thread.Sleep(500);
            presenter.ParseMessage("206§");
            Assert.Equal("Enabled all Injectors", recorder.Value("ProgressLabel"));
            Assert.True(run.Join(2000));
            presenter.Dispose();
        }

        [Fact]
        public void Procedural_test_timers_count_from_their_start_and_a_new_one_replaces_the_running_one()
        {
            var recorder = new RecordingView<IProceduralTestsView>();
            IProceduralTestsView view = recorder.View;
            var presenter = new ProceduralTestsPresenter(module, view, string.Empty, new List<Datapoint>());

            // 115: start a timer (1 count-down, 0 count-up) of so many seconds; it ticks at once.
            presenter.ParseMessage("115§1§5§");
            Thread.Sleep(300);
            Assert.Equal("Time Remaining: 00:00:04", view.TimerValue);
            presenter.ParseMessage("115§0§60§");
            Thread.Sleep(300);
            presenter.ParseMessage("115§0§60§");
            Thread.Sleep(1500);
            Assert.Equal("Time Elapsed: 00:00:02", view.TimerValue);
            presenter.Dispose();
        }

        [Fact]
        public void Test_screens_release_only_the_parameters_they_subscribed()
        {
            Datapoint speed = module.CreateDatapoint(2001), coolant = module.CreateDatapoint(2002);
            module.SubscribeDatapoints(new List<Datapoint> { speed });
            var none = new List<Datapoint>();
            var multi = new RecordingView<IMultiTestView>();
            new MultiTestPresenter(module, multi.View, string.Empty, none);
            SubscribeThenRelease(multi, speed, coolant);
            var procedural = new RecordingView<IProceduralTestsView>();
            new ProceduralTestsPresenter(module, procedural.View, string.Empty, none);
            SubscribeThenRelease(procedural, speed, coolant);
            var gear = new RecordingView<IGearCommandView>();
            new GearCommandedViewPresenter(module, gear.View, string.Empty, none);
            SubscribeThenRelease(gear, speed, coolant);
        }

        /// <summary>
        /// The screen's associated parameters are subscribed and released again; the one that was
        /// subscribed before stays subscribed.
        /// </summary>
        private void SubscribeThenRelease<T>(RecordingView<T> screen, Datapoint subscribedBefore, Datapoint other)
        {
            screen.Answers["GetDatapointsToSubscribe"] = new List<Datapoint> { subscribedBefore, other };
            screen.Raise("SubscribeAssociatedDataPoints");
            screen.Raise("UnsubscribeAssociatedDatapoints");
            Assert.Equal(new[] { subscribedBefore }, module.SubscribedDatapoints);
        }

        /// <summary>
        /// A view interface answered by a proxy: properties keep what is set, calls with a text
        /// argument are recorded, and the presenter's event handlers can be raised.
        /// </summary>
        private class RecordingView<T> : RealProxy
        {
            private readonly Dictionary<string, object> values = new Dictionary<string, object>();
            private readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();
            public readonly List<string> Calls = new List<string>();
            public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

            public RecordingView() : base(typeof(T)) { }

            public T View { get { return (T)GetTransparentProxy(); } }

            public object Value(string property)
            {
                object value;
                values.TryGetValue(property, out value);
                return value;
            }

            public void Raise(string name)
            {
                Raise(name, EventArgs.Empty);
            }

            public void Raise(string name, EventArgs args)
            {
                handlers[name].DynamicInvoke(this, args);
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                string name = method.Name;
                object result = null;
                if (name.StartsWith("set_"))
                    values[name.Substring(4)] = call.Args[0];
                else if (name.StartsWith("get_") && values.TryGetValue(name.Substring(4), out result)) { }
                else if (Answers.TryGetValue(name, out result)) { }
                else if (name == "Invoke")
                    result = ((Delegate)call.Args[0]).DynamicInvoke();
                else if (name.StartsWith("add_"))
                    handlers[name.Substring(4)] = Delegate.Combine(handlers.ContainsKey(name.Substring(4)) ? handlers[name.Substring(4)] : null, (Delegate)call.Args[0]);
                else if (name.StartsWith("remove_") && handlers.ContainsKey(name.Substring(7)))
                    handlers[name.Substring(7)] = Delegate.Remove(handlers[name.Substring(7)], (Delegate)call.Args[0]);
                else if (call.ArgCount > 0 && call.Args[0] is string)
                    Calls.Add((string)call.Args[0]);

                if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                    result = Activator.CreateInstance(method.ReturnType);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
