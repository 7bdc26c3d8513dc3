using System;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.IQ.Urs.DeviceService;
using Xunit;

namespace Dorvodor.Tests.Urs
{
    /// <summary>
    /// One server serves every test in the class, so accounts and stored reports persist between
    /// tests.
    /// </summary>
    public class UrsServiceTests : IClassFixture<UrsServerFixture>
    {
        private readonly UrsServerFixture server;

        public UrsServiceTests(UrsServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// The path parameter lets a test point a wrapper at the wrong endpoint.
        /// </summary>
        private AccountServiceWrapper Account(string path = "AccountService.svc")
        {
            return new AccountServiceWrapper { Url = server.BaseUrl + path };
        }

        private DeviceServiceWrapper Device(string path = "DeviceService.svc")
        {
            return new DeviceServiceWrapper { Url = server.BaseUrl + path };
        }

        [Fact]
        public void AuthenticateUser_accepts_known_credentials_only()
        {
            using (var account = Account())
            {
                SO_UserDetails details;
                Assert.Equal(UserResponseCode.UserAuthenticationSuccess, account.AuthenticateUser("demo", "Demo-2024", out details));
                Assert.Equal("demo", details.Username);
                Assert.Equal(UserResponseCode.UserCouldNotBeAuthenticated, account.AuthenticateUser("demo", "wrong-pass", out details));
            }
        }

        [Fact]
        public void CreateAccount_with_listed_country_and_region_then_sign_in()
        {
            using (var account = Account())
            {
                // Fully qualified because the file has no using for System.Collections.Generic.
                System.Collections.Generic.List<SO_Country> countries;
                System.Collections.Generic.List<SO_Region> regions;
                Assert.Equal(UserResponseCode.Success, account.GetCountries(out countries));
                SO_Country us = countries.Single(c => c.CountryCode == "US");
                Assert.Equal("State", us.RegionType);
                Assert.Equal(UserResponseCode.Success, account.GetRegions(us.CountryCode, out regions));

                var detail = new SO_AccountDetail
                {
                    Address = "1 Main St", City = "Austin", CompanyName = "Fleet Co", CountryCode = us.CountryCode,
                    Email = "new@localhost", FullName = "New User", HasOrgReference = false, HasOrgReferenceSpecified = true,
                    Password = "Secret-123", PostalCode = "73301", Region = regions.Last().RegionCode, Username = "newuser"
                };
                SO_UserDetails created, signedIn;
                Assert.Equal(UserResponseCode.Success, account.CreateAccount(detail, out created));
                // The server assigns an org reference even though HasOrgReference is false.
                Assert.False(string.IsNullOrEmpty(created.OrgReference));
                // Submitting the same detail again must be refused as a duplicate.
                Assert.Equal(UserResponseCode.UserAlreadyExists, account.CreateAccount(detail, out signedIn));
                Assert.Equal(UserResponseCode.Success, account.AuthenticateUser("newuser", "Secret-123", out signedIn));
                Assert.Equal(created.OrgReference, signedIn.OrgReference);

                // The username changes so the duplicate check does not answer before the region
                // check does.
                detail.Username = "other";
                detail.Region = "ON";
                Assert.Equal(UserResponseCode.ParamRegionInvalidForCountry, account.CreateAccount(detail, out created));
            }
        }

        [Fact]
        public void GetManifest_returns_full_list_then_nothing_new()
        {
            using (var device = Device())
            {
                // The Specified flags make the SOAP serializer send these value fields. MinValue
                // makes every manifest item count as new.
                var request = new SO_ManifestReq
                {
                    LastUpdateDt = DateTime.MinValue, LastUpdateDtSpecified = true, ProductId = 4, ProductIdSpecified = true
                };
                SO_ManifestResp response;
                Assert.Equal(DeviceResponseCode.Success, device.GetManifest(request, out response));
                // Item [1] below is the first "AP" entry.
                Assert.Equal(new[] { "SB", "AP", "AP" }, response.Manifest.Select(m => m.FileType));
                Dorvodor.IQ.Urs.DeviceService.ManifestItem app = response.Manifest[1];
                Assert.Equal(12, app.AppId);
                Assert.Equal(5, app.Minor);
                Assert.Equal(new DateTime(2024, 4, 15), app.AppModifiedDt);
                // The link carries the app id 12 and minor version 5 asserted above.
                Assert.EndsWith("app12_2_5.cab", app.AppLink);

                // No item is modified after the current time, so nothing is new.
                request.LastUpdateDt = DateTime.Now;
                Assert.Equal(DeviceResponseCode.NoDataAvailable, device.GetManifest(request, out response));
            }
        }

        [Fact]
        public void GetCloudItems_lists_help_videos()
        {
            using (var device = Device())
            {
                CloudItem[] videos;
                Assert.Equal(DeviceResponseCode.Success, device.GetCloudItems(CloudItemTypes.UltraHelpVideo, out videos));
                Assert.Equal(2, videos.Length);
                Assert.Equal("Connecting to a vehicle", videos[0].ItemTitle);
                // The type parameter is a string, and an unknown value gets its own response code.
                Assert.Equal(DeviceResponseCode.ParamCloudItemTypeInvalid, device.GetCloudItems("Other", out videos));
            }
        }

        [Fact]
        public void UploadHealthReport_stores_the_report()
        {
            using (var summary = new VehicleSummaryServiceWrapper { Url = server.BaseUrl + "VehicleSummary.svc" })
            {
                const string report = "<HealthReport><Vin>1XKAD49X0DJ123456</Vin></HealthReport>";
                Assert.Equal(VehicleSummaryResponseCode.Success, summary.UploadHealthReport(report, 4, "miPad"));
                // Single holds because no other test here stores a report; the upload to
                // Missing.svc fails.
                string saved = Directory.GetFiles(server.ReportsFolder).Single();
                Assert.Equal(report, File.ReadAllText(saved));
            }
        }

        [Fact]
        public void Loaner_and_application_registration_are_refused()
        {
            using (var device = Device())
            {
                var loaner = new SO_DeviceLoaner
                {
                    BusinessPartnerId = 1234, BusinessPartnerIdSpecified = true, ProductId = 4, ProductIdSpecified = true,
                    ProductKey = "ABCD-EFGH", SerialNumber = 42, SerialNumberSpecified = true
                };
                // The Begin/End pair exercises the asynchronous path of the wrapper.
                IAsyncResult pending = device.BeginVerifyLoaner(loaner, null, null);
                DeviceResponseCode code = device.EndVerifyLoaner(pending);
                Assert.Equal(DeviceResponseCode.DeviceNotALoaner, code);
                Assert.False(string.IsNullOrEmpty(DeviceResponseCodeLookup.GetMessage(code)));

                string activationCode;
                var register = new SO_DeviceAppRegisterReq { ProductKey = "ABCD-EFGH", SerialNumber = 42, SerialNumberSpecified = true };
                Assert.Equal(RegistrationResponseCode.ParamProductKeyInvalid, device.RegisterApplication(register, out activationCode));
                // On refusal the out value is null, not empty.
                Assert.Null(activationCode);
            }
        }

        [Fact]
        public void Soap_fault_and_http_error_become_connect_failure()
        {
            SO_UserDetails details;
            // A SOAP fault from the wrong service is mapped to ConnectFailure, and so is the HTTP
            // error from a missing path.
            using (var wrongService = Account("DeviceService.svc"))
                Assert.Equal(UserResponseCode.ConnectFailure, wrongService.AuthenticateUser("demo", "Demo-2024", out details));
            using (var missing = new VehicleSummaryServiceWrapper { Url = server.BaseUrl + "Missing.svc" })
                Assert.Equal(VehicleSummaryResponseCode.ConnectFailure, missing.UploadHealthReport("<r/>", 4, "miPad"));
            using (var wrongService = Device("AccountService.svc"))
            {
                // The asynchronous pair does not map the fault: End rethrows it as SoapException.
                IAsyncResult pending = wrongService.BeginVerifyLoaner(new SO_DeviceLoaner(), null, null);
                Assert.Throws<SoapException>(() => wrongService.EndVerifyLoaner(pending));
            }
        }
    }
}
