using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Presenters;
using Dorvodor.Prolink.Main.Services;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Tests.RepairConnect;
using OpenNETCF.IoC;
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
        private readonly IWebProxy previous = WebRequest.DefaultWebProxy;
        private readonly Fake<IRepairConnectSettings> settings = new Fake<IRepairConnectSettings>();
        private readonly List<object> services = new List<object>();

        public RepairConnectLoginTests(RepairConnectServer server)
        {
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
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
            RootWorkItem.Services.Remove(RootWorkItem.Services.Get<IRepairConnectService>());
        }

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
            presenter.OnSuccessAction = () => accepted.Set();

            presenter.BeginLogin("technician", "wrong");
            Assert.True(shown.WaitOne(30000));
            Assert.Single(errors);

            presenter.BeginLogin("technician", "repair-connect");
            Assert.True(accepted.WaitOne(30000));
            Assert.False(string.IsNullOrEmpty(RootWorkItem.Services.Get<IRepairConnectService>().SessionTicket));
            Assert.Contains("set_Password", settings.Calls);
            Assert.Contains("Save", settings.Calls);
            RootWorkItem.Items.Remove(presenter);
        }

        [Fact]
        public void Change_login_refuses_a_wrong_old_password_then_signs_in_with_the_new_one()
        {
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
            Assert.Equal(new[] { "The old password is invalid" }, errors);

            view.With("OldPassword", "first-login").Raise("Update", EventArgs.Empty);
            Assert.True(changed.WaitOne(30000));
            var service = RootWorkItem.Services.Get<IRepairConnectService>();
            Assert.Equal(CreateSessionResponseStatus.InvalidUsernamePassword, service.CreateSession("workshop1", "first-login").ResponseStatus);
            Assert.Equal(CreateSessionResponseStatus.StatusSuccess, service.CreateSession("workshop2", "second-login").ResponseStatus);
            RootWorkItem.Items.Remove(presenter);
        }
    }
}
