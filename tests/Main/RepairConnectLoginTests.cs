using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Tests.RepairConnect;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference;
using Xunit;

namespace Dorvodor.Tests.Main
{
    /// <summary>
    /// The RepairConnect login and change-login pages' presenters against the stand-in, reached
    /// through the web proxy as through the device's proxy setting.
    /// </summary>
    public class RepairConnectLoginTests : IClassFixture<RepairConnectServer>, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test captures the proxy here and
        /// restores it in Dispose.
        /// </summary>
        private readonly IWebProxy previous = WebRequest.DefaultWebProxy;
        private readonly Fake<IRepairConnectSettings> settings = new Fake<IRepairConnectSettings>();
        private readonly List<object> services = new List<object>();

        public RepairConnectLoginTests(RepairConnectServer server)
        {
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            // A service left registered would carry another test's session, so a new on-demand one
            // replaces it.
            if (RootWorkItem.Services.Contains<IRepairConnectService>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<IRepairConnectService>());
            RootWorkItem.Services.AddOnDemand<RepairConnectService, IRepairConnectService>();
            Use(settings.Object);
            Use(new Fake<ITaskDialogService>().Object);
            Use(new Fake<IMessageDialogService>().Object);
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = previous;
            foreach (object service in services)
                RootWorkItem.Services.Remove(service);
            // Removes the service this instance's tests constructed, after its own fakes.
            RootWorkItem.Services.Remove(RootWorkItem.Services.Get<IRepairConnectService>());
        }

        /// <summary>
        /// Records each instance, so Dispose removes exactly what this class added.
        /// </summary>
        private void Use<T>(T service)
        {
            if (RootWorkItem.Services.Contains<T>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<T>());
            RootWorkItem.Services.Add<T>(service);
            services.Add(service);
        }

        // The view's error messages, as they are shown.
        private static List<string> Errors<T>(Fake<T> view, AutoResetEvent shown) where T : class
        {
            var errors = new List<string>();
            // Subscribed before the presenter exists so no message is missed; the list is filled
            // on whatever thread calls the view.
            view.Called += (name, args) =>
            {
                if (name == "ShowErrorMessage" && !string.IsNullOrEmpty((string)args[0]))
                {
                    errors.Add((string)args[0]);
                    shown.Set();
                }
            };
            return errors;
        }

        [Fact]
        public void Login_is_refused_with_a_wrong_password_then_accepted_and_stored()
        {
            var view = new Fake<IRepairConnectLoginView>();
            var shown = new AutoResetEvent(false);
            List<string> errors = Errors(view, shown);
            var presenter = new RepairConnectLoginPresenter(view.Object);
            RootWorkItem.Items.Add(presenter, "test:RepairConnectLogin");
            var accepted = new ManualResetEvent(false);
            // OnSuccessAction is the only sign that the login was accepted.
            presenter.OnSuccessAction = () => accepted.Set();

            // BeginLogin returns at once, so the test waits on the error event.
            presenter.BeginLogin("technician", "wrong");
            Assert.True(shown.WaitOne(30000));
            // One refused attempt must give exactly one error.
            Assert.Single(errors);

            presenter.BeginLogin("technician", "repair-connect");
            Assert.True(accepted.WaitOne(30000));
            Assert.False(string.IsNullOrEmpty(RootWorkItem.Services.Get<IRepairConnectService>().SessionTicket));
            // The password must be set on the settings and then saved.
            Assert.Contains("set_Password", settings.Calls);
            Assert.Contains("Save", settings.Calls);
            RootWorkItem.Items.Remove(presenter);
        }

        [Fact]
        public void Change_login_refuses_a_wrong_old_password_then_signs_in_with_the_new_one()
        {
            // Every field is preset on the fake; between the two attempts only the old password
            // changes.
            var view = new Fake<IRepairConnectUsernameView>().With("OldUsername", "workshop1").With("OldPassword", "wrong-old")
                .With("NewUsername", "workshop2").With("NewPassword1", "second-login").With("NewPassword2", "second-login");
            var shown = new AutoResetEvent(false);
            List<string> errors = Errors(view, shown);
            var presenter = new RepairConnectUsernamePresenter(view.Object);
            RootWorkItem.Items.Add(presenter, "test:RepairConnectUsername");
            var changed = new ManualResetEvent(false);
            presenter.OnSuccessAction = () => changed.Set();

            view.Raise("Update", EventArgs.Empty);
            Assert.True(shown.WaitOne(30000));
            // The exact text the presenter shows for a wrong old password.
            Assert.Equal(new[] { "The old password is invalid" }, errors);

            view.With("OldPassword", "first-login").Raise("Update", EventArgs.Empty);
            Assert.True(changed.WaitOne(30000));
            var service = RootWorkItem.Services.Get<IRepairConnectService>();
            Assert.Equal(CreateSessionResponseStatus.InvalidUsernamePassword, service.CreateSession("workshop1", "first-login").ResponseStatus);
            Assert.Equal(CreateSessionResponseStatus.StatusSuccess, service.CreateSession("workshop2", "second-login").ResponseStatus);
            RootWorkItem.Items.Remove(presenter);
        }
    }
    /// <summary>
    /// A fault of the simulated engine opened in the fault view: its Repair-Connect pages come
    /// from the stand-in once the session is open and the vehicle is identified by its VIN.
    /// </summary>
    public class RepairConnectFaultTests : IClassFixture<RepairConnectServer>, IDisposable
    {
        private readonly IWebProxy previous = WebRequest.DefaultWebProxy;
        private readonly List<object> services = new List<object>();
        private readonly Module module;

        public RepairConnectFaultTests(RepairConnectServer server)
        {
            // Set before the scan and before any RepairConnect request.
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            // The engine as the scan finds it, with its protocol and address.
            using (var autoId = new AutoId(Xvds.XvdsClientTests.Client.Language))
            {
                autoId.Register();
                Assert.True(autoId.Scan(AutoIdScanMode.ReadAll));
                module = Xvds.XvdsClientTests.Client.CreateModule(autoId.AutoIdItems.First(i => i.ModuleId == 1101));
            }
            // The module must register before its information is read and its faults are
            // subscribed.
            Assert.True(module.Register());
            module.UpdateModuleInformation();
            if (RootWorkItem.Services.Contains<IRepairConnectService>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<IRepairConnectService>());
            RootWorkItem.Services.AddOnDemand<RepairConnectService, IRepairConnectService>();
            Use(Xvds.XvdsClientTests.Client);
            Use(new Fake<IModuleService>().Object);
            Use(new Fake<IRepairConnectSettings>().Object);
            Use(new Fake<ITaskDialogService>().Object);
            Use(new Fake<IMessageDialogService>().Object);
            Use(new Fake<IOwnerSettings>().Object);
            Use(new Fake<IPrintReportService>().Object);
            // The folder the pages are written to, as the device set-up lays it.
            System.IO.Directory.CreateDirectory(@"\Windows");
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = previous;
            // Unregistered first, then the services this instance added are removed.
            module.Unregister();
            foreach (object service in services)
                RootWorkItem.Services.Remove(service);
            RootWorkItem.Services.Remove(RootWorkItem.Services.Get<IRepairConnectService>());
        }

        private void Use<T>(T service)
        {
            if (RootWorkItem.Services.Contains<T>())
                RootWorkItem.Services.Remove(RootWorkItem.Services.Get<T>());
            RootWorkItem.Services.Add<T>(service);
            services.Add(service);
        }

        [Fact]
        public void Fault_view_loads_testing_specs_images_and_remove_install_and_an_image_opens_full_screen()
        {
            var navigation = new Fake<INavigationWorkflow>();
            var pages = new List<string>();
            var arguments = new Dictionary<string, object>();
            // Recorded under a lock, since navigation can come from loading threads; arguments are
            // keyed by page, so a later call to the same page overwrites the earlier one.
            navigation.Called += (name, args) => { if (name == "NavigateTo") lock (pages) { pages.Add((string)args[0]); arguments[(string)args[0]] = args[1]; } };
            ApplicationController.Register(navigation.Object);
            var service = RootWorkItem.Services.Get<IRepairConnectService>();
            Assert.Equal(CreateSessionResponseStatus.StatusSuccess, service.CreateSession("technician", "repair-connect").ResponseStatus);
            // The VIN is decoded before the fault view opens, so its online data is for this
            // vehicle.
            Assert.Equal(0, service.DecodeVin("1XKYD49X2PJ401234").StatusCode);

            // Fault codes arrive after the subscription; this polls up to 100 × 50 ms, about five
            // seconds, and First below throws if code 110 never appears.
            module.SubscribeFaultCodeGroups();
            for (int i = 0; i < 100 && module.FaultCodes.Length == 0; i++)
                Thread.Sleep(50);
            var view = new Fake<IFaultView>();
            var loaded = new ManualResetEvent(false);
            view.Called += (name, args) => { if (name == "set_OnlineDataLoaded" && (bool)args[0]) loaded.Set(); };
            // FaultCode must be set before Activated, which starts the loading.
            var presenter = new FaultPresenter(view.Object) { FaultCode = module.FaultCodes.First(f => f.Id.Value == "110") };
            RootWorkItem.Items.Add(presenter, "test:Fault");
            try
            {
                view.Raise("Activated", new GenericEventArgs<ISmartPart>(null));
                Assert.True(loaded.WaitOne(30000));
                Assert.Contains("ShowSpecificationData", view.Calls);
                // All four pages must be among those navigated to; other pages are allowed.
                Assert.Subset(new HashSet<string>(pages), new HashSet<string> { "RepairConnectLookup", "RepairConnectTestingMenu", "RepairConnectImageMenu", "RepairConnectRemoveInstallMenu" });

                // The first wiring or locator image, shown and then opened full screen.
                var images = (RepairConnectMenuOptions)arguments["RepairConnectImageMenu"];
                // Selecting an item navigates to RepairConnectImage, and its argument is the image
                // set used below.
                images.OnItemSelected(images.Items[0]);
                var imageView = new Fake<IRepairConnectImageView>();
                var shown = new ManualResetEvent(false);
                imageView.Called += (name, args) => { if (name == "ShowSvg" || name == "ShowImage") shown.Set(); };
                var imagePresenter = new RepairConnectImagePresenter(imageView.Object) { ImageSet = (RepairConnectImageSet)arguments["RepairConnectImage"] };
                RootWorkItem.Items.Add(imagePresenter, "test:RepairConnectImage");
                imageView.Raise("Activated", new GenericEventArgs<ISmartPart>(null));
                Assert.True(shown.WaitOne(30000));
                imageView.Raise("ViewFullScreen", EventArgs.Empty);
                // The full-screen page must have been navigated to with an argument; the lookup
                // throws if it never was.
                Assert.NotNull(arguments["FullScreenImage"]);
                RootWorkItem.Items.Remove(imagePresenter);
            }
            finally
            {
                RootWorkItem.Items.Remove(presenter);
                // Closes the session even when an assertion failed.
                service.CloseSession();
            }
        }
    }
}
