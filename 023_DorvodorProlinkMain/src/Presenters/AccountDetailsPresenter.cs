using System;
using System.Collections.Generic;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Shows the account of the device's owner, read from the account service off the UI thread.
    /// The admin menu opens this view only for a registered device.
    /// </summary>
    public class AccountDetailsPresenter
    {
        public AccountDetailsPresenter(IAccountDetailsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
        }

        IAccountDetailsView View { get; set; }

        [ServiceDependency]
        IAccountServiceWrapper AccountServiceWrapper { get; set; }

        [ServiceDependency]
        IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The wait dialog stays up until GetUserComplete hides it.
            TaskDialogService.Show(Strings.PleaseWait);
            // The owner id is read here on the UI thread. The blocking service calls run on a pool
            // thread.
            ThreadPool.QueueUserWorkItem(GetUserThread, DeviceStatusService.OwnerId);
        }

        void GetUserThread(object state)
        {
            SO_UserDetails userDetails;
            UserResponseCode response = AccountServiceWrapper.GetUser(new SO_DeviceOrgUser { Username = (string)state }, out userDetails);
            string country = null;
            List<SO_Country> countries;
            // Countries are fetched only after the user is found. If that fetch fails, the country
            // is left null.
            if (response == UserResponseCode.Success && AccountServiceWrapper.GetCountries(out countries) == UserResponseCode.Success)
            {
                SO_Country match = countries.Find(c => c.CountryCode == userDetails.CountryCode);
                // An unknown country code is shown as the raw code.
                country = match == null ? userDetails.CountryCode : match.Country;
            }

            // The view may be touched only on the UI thread.
            RootWorkItem.Invoke((Action)(() => GetUserComplete(response, userDetails, country)));
        }

        void GetUserComplete(UserResponseCode response, SO_UserDetails userDetails, string country)
        {
            // The dialog is hidden on both the failure and the success path.
            TaskDialogService.Hide();
            if (response != UserResponseCode.Success)
            {
                MessageDialogService.ShowDialog(UserResponseCodeLookup.GetMessage(response));
                // On failure the screen is left rather than shown with empty fields.
                ApplicationController.NavigateBack();
                return;
            }

            View.FullName = userDetails.FullName;
            View.Address1 = userDetails.Address;
            View.Address2 = userDetails.Address2;
            View.City = userDetails.City;
            View.Region = userDetails.Region;
            View.PostalCode = userDetails.PostalCode;
            View.Country = country;
            View.CompanyName = userDetails.CompanyName;
            View.UserPhone = userDetails.PhoneNumber;
            View.Email = userDetails.Email;
        }

        void View_Disposed(object sender, EventArgs e)
        {
            // Drops the presenter from RootWorkItem so it does not outlive its view.
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }
    }
}
