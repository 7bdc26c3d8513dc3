using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers;
using Renrizo.RepairConnect.Sdk.ServiceProxy.MtcServiceReference;
using Renrizo.RepairConnect.Sdk.ServiceProxy.MtImageServiceReference;
using Xunit;
using J1939 = Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1939ServiceReference;
using Obdii = Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference;
using Oem = Renrizo.RepairConnect.Sdk.ServiceProxy.MtOemServiceReference;

namespace Dorvodor.Tests.RepairConnect
{
    /// <summary>
    /// The RepairConnect proxies against stubs/servers/repairconnect.py, called the way 023's
    /// RepairConnectService and its protocol handlers call them.
    /// </summary>
    public class RepairConnectServiceTests : IClassFixture<RepairConnectServer>
    {
        private const string Vin = "1XKYD49X5KJ123456";
        private readonly RepairConnectServer server;

        public RepairConnectServiceTests(RepairConnectServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// The path comes from the proxy's type name, so MtcService calls BaseUrl +
        /// "/MtcService.svc", and the stub must answer each service at that name. Calls give up
        /// after 10000 ms.
        /// </summary>
        private T Proxy<T>() where T : SoapHttpClientProtocol, new()
        {
            return new T { Url = server.BaseUrl + "/" + typeof(T).Name + ".svc", Timeout = 10000 };
        }

        /// <summary>
        /// Any status other than StatusSuccess yields null instead of a ticket, so a refused
        /// password is a value to assert on, not an exception.
        /// </summary>
        private string SignIn(string password = "repair-connect")
        {
            using (var service = Proxy<AuthenticationService>())
            {
                var response = service.CreateSessionV2(new CreateSessionRequestV2 { UserName = "technician", Password = password, ApplicationId = "test" });
                return response.ResponseStatus == CreateSessionResponseStatus.StatusSuccess ? response.SessionTicket : null;
            }
        }

        [Fact]
        public void Session_vin_decode_and_fault_code_details()
        {
            Assert.Null(SignIn("wrong"));
            string ticket = SignIn();
            Assert.NotNull(ticket);

            // Declared outside the using so the proxy is disposed before the response is checked.
            DecodeVinResponse decoded;
            using (var mtc = Proxy<MtcService>())
                decoded = mtc.DecodeVin(new DecodeVinRequest { SessionTicket = ticket, Vin = Vin });
            Assert.Equal(0, decoded.StatusCode);
            var vehicle = MtcHelper.DeserializeVehicles(decoded.XmlData).Single();
            Assert.Equal("T680", vehicle.Chassis.Model.Name);
            // The ECM's id is the UniqueVehicleId for every J1939 call below.
            var ecm = vehicle.Engines[0].Ecms.EcmList[0];
            Assert.Equal(5001, ecm.Id);

            using (var j1939 = Proxy<J1939.MtJ1939Service>())
            {
                // Each value field goes with its Specified flag set to true. The
                // XmlSerializer-based proxy leaves out any value whose Specified flag is false, so
                // the service would not get it.
                var details = MtFaultCodeHelper.DeserializeFaultCodeDetails(j1939.GetFaultCodeDetails(new J1939.GetJ1939FaultCodeDetailsRequest
                {
                    SessionTicket = ticket, UniqueVehicleId = ecm.Id, UniqueVehicleIdSpecified = true,
                    SaCode = 0, SaCodeSpecified = true, SpnCode = 110, SpnCodeSpecified = true, FmiCode = 0, FmiCodeSpecified = true
                }).XmlData);
                Assert.Equal(9001, details.Single().Id);
                var components = MtDiagnosticHelper.DeserializeComponents(j1939.GetComponents(new J1939.GetComponentsRequest
                {
                    SessionTicket = ticket, UniqueVehicleId = ecm.Id, UniqueVehicleIdSpecified = true,
                    UniqueFaultCodeId = 9001, UniqueFaultCodeIdSpecified = true
                }).XmlData);
                // Assert.Equal compares the sequences in order, so the stub's component order is
                // part of the test.
                Assert.Equal(new[] { "Coolant Thermostat", "Engine Coolant Temperature Sensor" }, components.Select(c => c.Name));
                // With ApplyXslt set, the steps come back as transformed text, so they are
                // searched as a string rather than deserialized.
                var steps = j1939.GetTestingStepsForFaultCode(new J1939.GetFacetDtcRequest
                {
                    SessionTicket = ticket, UniqueVehicleId = ecm.Id, UniqueVehicleIdSpecified = true,
                    UniqueFaultCodeId = 9001, UniqueFaultCodeIdSpecified = true, ApplyXslt = true, ApplyXsltSpecified = true
                });
                Assert.Contains("coolant level", steps.XmlData);
            }

            using (var auth = Proxy<AuthenticationService>())
            {
                auth.CloseSession(new CloseSessionRequest { SessionTicket = ticket });
                // A closed ticket is refused: a SOAP fault on a second close, a status on lookups.
                Assert.Throws<SoapException>(() => auth.CloseSession(new CloseSessionRequest { SessionTicket = ticket }));
            }
            // A lookup with the closed ticket is answered with a nonzero StatusCode, not a fault.
            using (var mtc = Proxy<MtcService>())
                Assert.NotEqual(0, mtc.DecodeVin(new DecodeVinRequest { SessionTicket = ticket, Vin = Vin }).StatusCode);
        }

        [Fact]
        public void Year_make_model_engine_lookup()
        {
            string ticket = SignIn();
            using (var mtc = Proxy<MtcService>())
            {
                // This takes the last year and the first make. Single then needs exactly one model
                // for that pair, and below it one engine with one ECM.
                var year = MtcHelper.DeserializeYears(mtc.GetYears(new GetYearsRequest { SessionTicket = ticket }).XmlData).Last();
                var make = MtcHelper.DeserializeMakes(mtc.GetMakes(new GetMakesRequest { SessionTicket = ticket, YearId = year.Id, YearIdSpecified = true }).XmlData).First();
                var model = MtcHelper.DeserializeModels(mtc.GetModels(new GetModelsRequest
                {
                    SessionTicket = ticket, YearId = year.Id, YearIdSpecified = true, MakeId = make.Id, MakeIdSpecified = true
                }).XmlData).Single();
                var engines = MtcHelper.DeserializeEngines(mtc.GetEngines(new GetEnginesRequest { SessionTicket = ticket, ModelId = model.Id, ModelIdSpecified = true }).XmlData);
                Assert.Equal("Freightliner Cascadia DD15 GHG17", string.Join(" ", make.Name, model.Name, engines.Single().Ecms.EcmList.Single().Name));
            }
        }

        [Fact]
        public void Obdii_and_oem_fault_details_with_wiring_and_locator_images()
        {
            string ticket = SignIn();
            using (var obdii = Proxy<Obdii.MtObdiiService>())
            {
                // These calls take vehicle 5004 directly, with no VIN decode beforehand.
                var details = MtFaultCodeHelper.DeserializeFaultCodeDetails(obdii.GetFaultCodeDetails(new Obdii.GetObdiiFaultCodeDetailsRequest
                {
                    SessionTicket = ticket, UniqueVehicleId = 5004, UniqueVehicleIdSpecified = true, SystemIdCode = "PCM", TroubleCode = "P0217"
                }).XmlData);
                Assert.Equal(9003, details.Single().Id);
            }
            using (var oem = Proxy<Oem.MtOemService>())
            {
                var details = MtFaultCodeHelper.DeserializeFaultCodeDetails(oem.GetFaultCodeDetails(new Oem.GetOemFaultCodeDetailsRequest
                {
                    SessionTicket = ticket, UniqueVehicleId = 5004, UniqueVehicleIdSpecified = true, OemCode = "DDEC-151-14"
                }).XmlData);
                Assert.Equal(9004, details.Single().Id);

                var wiring = ImageHelper.GetImageItems(oem.GetWiringComponent(new Oem.GetWiringComponentRequest
                {
                    SessionTicket = ticket, UniqueVehicleId = 5004, UniqueVehicleIdSpecified = true, ComponentId = 7001, ComponentIdSpecified = true
                }).XmlData).Single();
                // The wiring answer is read as XML image items and the locator answer as HTML.
                // Each must name exactly one image.
                var locator = ImageHelper.GetImageItemsFromHtml(oem.GetLocator(new Oem.GetFacetComponentRequest
                {
                    SessionTicket = ticket, UniqueVehicleId = 5004, UniqueVehicleIdSpecified = true, UniqueFaultCodeId = 9004,
                    UniqueFaultCodeIdSpecified = true, ComponentId = 7001, ComponentIdSpecified = true
                }).XmlData).Single();

                using (var images = Proxy<MtImageService>())
                {
                    var svg = ImageHelper.DecodeSvgImageDataFromXml(images.GetGraphic(new GetGraphicRequest
                    {
                        SessionTicket = ticket, GraphicId = wiring.Id, GraphicType = wiring.Type
                    }).XmlData);
                    // The wiring graphic is SVG text in UTF-8, while the locator graphic decodes
                    // as a bitmap 64 pixels wide.
                    Assert.StartsWith("<svg", System.Text.Encoding.UTF8.GetString(svg));
                    using (var bitmap = ImageHelper.DecodeImageFromXml(images.GetGraphic(new GetGraphicRequest
                    {
                        SessionTicket = ticket, GraphicId = locator.Id, GraphicType = locator.Type
                    }).XmlData))
                        Assert.Equal(64, bitmap.Width);
                }
            }
        }

        [Fact]
        public void Unanswered_call_times_out()
        {
            // Port 0 lets the system pick a free port. The listener never accepts, so the
            // connection waits in its backlog and the request gets no reply.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                using (var mtc = new MtcService { Url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/MtcService.svc", Timeout = 500 })
                {
                    // No reply surfaces as a WebException with status Timeout, not as a
                    // SoapException.
                    var ex = Assert.Throws<WebException>(() => mtc.GetYears(new GetYearsRequest()));
                    Assert.Equal(WebExceptionStatus.Timeout, ex.Status);
                }
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
