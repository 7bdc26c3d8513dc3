using System;
using System.Collections.Generic;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view that allows a user to create a new account for the 
    /// Wi-Fi Free trial version of Remote Access
    /// </summary>
    public interface ICreateAccountView : IProlinkView
    {
        /// <summary>
        /// Event fired when a country is selected that changes the
        /// shown regions
        /// </summary>
        event EventHandler CountrySelected;

        /// <summary>
        /// Event fired when the create button is clicked.
        /// </summary>
        event EventHandler Create;

        /// <summary>
        /// Event fired when the login button is clicked.
        /// </summary>
        event EventHandler Login;

        /// <summary>
        /// Event fired when the postal code is changed or focus is 
        /// removed from the postal code field. The postal code can
        /// be used to populate a default region.
        /// </summary>
        event EventHandler PostalCodeChanged;

        /// <summary>
        /// Gets or sets a value indicating if the user has an org reference.
        /// Users from a sponsored company will have the org reference passed
        /// to them from the software.
        /// </summary>
        bool HasOrgReference { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the background thread to update 
        /// the countries is running
        /// </summary>
        bool UpdatingCountries { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        string Password1 { get; set; }

        /// <summary>
        /// Gets or sets the confirmed password.
        /// </summary>
        string Password2 { get; set; }

        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        string FullName { get; set; }

        /// <summary>
        /// Gets or sets the first address line.
        /// </summary>
        string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the second address line.
        /// </summary>
        string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        string City { get; set; }

        /// <summary>
        /// Gets or sets the region description.
        /// </summary>
        string RegionDescription { get; set; }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the company name
        /// </summary>
        string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the email address
        /// </summary>
        string Email { get; set; }

        /// <summary>
        /// Gets or sets the org reference.
        /// </summary>
        string OrgReference { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        SO_Country Country { get; set; }

        /// <summary>
        /// Gets or sets the region.
        /// </summary>
        SO_Region Region { get; set; }


 
        /// <summary>
        /// Displays the country options.
        /// </summary>
        /// <param name="countries">The countries to display.</param>
        void ShowCountries(List<SO_Country> countries);

        /// <summary>
        /// Displays the region options.
        /// </summary>
        /// <param name="regions">The regions to display.</param>
        void ShowRegions(List<SO_Region> regions);

        /// <summary>
        /// Displays a message.
        /// </summary>
        /// <param name="message">The message to display</param>
        void ShowErrorMessage(string message);
    }
}
