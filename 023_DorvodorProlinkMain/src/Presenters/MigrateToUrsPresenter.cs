using System;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Main.Workflows;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Asks the owner of an unregistered device to create an account; "remind me later" records
    /// the day, so the prompt is not shown again that day.
    /// </summary>
    public class MigrateToUrsPresenter
    {
        public MigrateToUrsPresenter(IMigrateToUrsView view)
        {
            View = view;
            View.CreateNewAccount += View_CreateNewAccount;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
            View.RemindMeLater += View_RemindMeLater;
        }

        IMigrateToUrsView View { get; set; }

        [ServiceDependency]
        ISettings Settings { get; set; }

        void View_CreateNewAccount(object sender, EventArgs e)
        {
            // The workflow's screens close first; its on-success step then closes this view.
            RootWorkItem.Services.GetOrCreate<RegisterDeviceWorkflow>().Start(ApplicationController.NavigateBack);
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void View_RemindMeLater(object sender, EventArgs e)
        {
            Settings.MigrateToUrsDisplayedDateTime = DateTime.Now;
            Settings.Save();
            ApplicationController.NavigateBack();
        }
    }
}
