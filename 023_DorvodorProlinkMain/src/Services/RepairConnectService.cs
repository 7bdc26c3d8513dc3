/*
 * Puts four protocol backends (J1708, J1939, Obd2, Oem) behind one service, and adds login,
 * vehicle lookup and image handling. CreateSession gets a session ticket, and the property setters
 * copy it and the selected Vehicle, Component and FaultCode into all four backends; the getters
 * read the J1708 copy. GetFaultCodeDetails stores the fault and picks a backend from the fault's
 * fields. The other per-fault calls pick a backend from FaultCode.Protocol, so a fault must be set
 * before them. HTML from the description, removal, specification and testing calls is rewritten so
 * its images point at temporary files downloaded through GetImage. Vehicle list lookups call an
 * MtcService proxy directly and return an empty list when anything fails.
 */
namespace Dorvodor.Prolink.Main.Services
{
    using Renrizo.RepairConnect.Sdk.ServiceProxy;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.MtcServiceReference;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.MtImageServiceReference;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text.RegularExpressions;
    public class RepairConnectService : IRepairConnectService
    {
        /// <summary>
        /// Sent as the minimum password length in UpdateUsernamePassword, with its Specified flag
        /// set so the value is actually serialized into the request.
        /// </summary>
        public const int MinimumPasswordLength = 8;
        public const int MaximumPasswordLength = 100;
        /// <summary>
        /// Sent the same way as the password minimum, as the minimum username length in
        /// UpdateUsernamePassword.
        /// </summary>
        public const int MinimumUsernameLength = 8;
        public const int MaximumUsernameLength = 100;
        /// <summary>
        /// Given to all four backends in the constructor and to the per-call service proxies that
        /// set a Timeout.
        /// </summary>
        public const int Timeout = 30000;
        /// <summary>
        /// The J1708 backend is also the store that the SessionTicket, Component, FaultCode and
        /// Vehicle getters read from; the other three backends only receive copies through the
        /// setters.
        /// </summary>
        private RepairConnectJ1708 repairConnectJ1708;
        private RepairConnectJ1939 repairConnectJ1939;
        private RepairConnectObd2 repairConnectObd2;
        private RepairConnectOem repairConnectOem;
        /// <summary>
        /// Raised by the SessionTicket setter only when the ticket really changes. This includes
        /// CloseSession clearing a held ticket to null.
        /// </summary>
        public event EventHandler SessionTicketChanged;

        private RepairConnectService()
        {
            // The backends are created once and kept for the life of this object, so ticket and
            // selection state written later stays in place across calls.
            this.repairConnectJ1708 = new RepairConnectJ1708 { Timeout = RepairConnectService.Timeout };
            this.repairConnectJ1939 = new RepairConnectJ1939 { Timeout = RepairConnectService.Timeout };
            this.repairConnectObd2 = new RepairConnectObd2 { Timeout = RepairConnectService.Timeout };
            this.repairConnectOem = new RepairConnectOem { Timeout = RepairConnectService.Timeout };
        }

        public string SessionTicket
        {
            get
            {
                return this.repairConnectJ1708.SessionTicket;
            }
            // Private, so only CreateSession and CloseSession change the ticket. Comparing against
            // the J1708 copy skips redundant writes and suppresses the event, for example when
            // CreateSession returns the ticket already held.
            private set
            {
                if (this.repairConnectJ1708.SessionTicket != value)
                {
                    this.repairConnectJ1708.SessionTicket = value;
                    this.repairConnectJ1939.SessionTicket = value;
                    this.repairConnectObd2.SessionTicket = value;
                    this.repairConnectOem.SessionTicket = value;
                    // The null check avoids a NullReferenceException when no handler is
                    // subscribed. Handlers run synchronously, after all four backends hold the new
                    // value.
                    if (this.SessionTicketChanged != null)
                    {
                        this.SessionTicketChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public Component Component
        {
            get
            {
                return this.repairConnectJ1708.Component;
            }
            // Unlike SessionTicket, there is no change check and no event. Every set writes all
            // four backends, so they stay equal to the J1708 copy the getter returns.
            set
            {
                this.repairConnectJ1708.Component = value;
                this.repairConnectJ1939.Component = value;
                this.repairConnectObd2.Component = value;
                this.repairConnectOem.Component = value;
            }
        }

        /// <summary>
        /// GetFaultCodeDetails sets this. Its Protocol then decides which backend serves
        /// GetComponents, GetConnector, GetDescription and the other per-fault calls.
        /// </summary>
        public RepairConnectFault FaultCode
        {
            get
            {
                return this.repairConnectJ1708.FaultCode;
            }
            set
            {
                this.repairConnectJ1708.FaultCode = value;
                this.repairConnectJ1939.FaultCode = value;
                this.repairConnectObd2.FaultCode = value;
                this.repairConnectOem.FaultCode = value;
            }
        }

        public Vehicle Vehicle
        {
            get
            {
                return this.repairConnectJ1708.Vehicle;
            }
            // DecodeVin also writes this: the first decoded vehicle on success, or null on a
            // non-zero status or an exception.
            set
            {
                this.repairConnectJ1708.Vehicle = value;
                this.repairConnectJ1939.Vehicle = value;
                this.repairConnectObd2.Vehicle = value;
                this.repairConnectOem.Vehicle = value;
            }
        }

        public string ApplyCss(string response)
        {
            // A static helper on the backend base class; no state of this instance is passed to
            // it.
            return RepairConnectBase.ApplyCss(response);
        }

        /// <summary>
        /// Returns the raw response so callers can inspect ResponseStatus. Exceptions from the
        /// proxy are not caught here; they propagate after the using block disposes the proxy.
        /// </summary>
        public CreateSessionResponse CreateSession(string username, string password)
        {
            CreateSessionResponse response = null;
            using (AuthenticationService service = new AuthenticationService())
            {
                service.Timeout = Timeout;
                CreateSessionRequestV2 request = new CreateSessionRequestV2
                {
                    UserName = username,
                    Password = password,
                    ApplicationId = "YOUR_APPLICATION_ID"
                };
                response = service.CreateSessionV2(request);
                // Only a successful login replaces the ticket. On any other status the previous
                // ticket, if any, stays in all four backends and no event fires. A null response
                // would throw when ResponseStatus is read.
                if (response.ResponseStatus == CreateSessionResponseStatus.StatusSuccess)
                {
                    this.SessionTicket = response.SessionTicket;
                }
            }
            return response;
        }

        /// <summary>
        /// Sends the current ticket to the server, then clears the local copy.
        /// </summary>
        public void CloseSession()
        {
            using (AuthenticationService service = new AuthenticationService())
            {
                service.Timeout = Timeout;
                CloseSessionRequest request = new CloseSessionRequest()
                {
                    SessionTicket = this.SessionTicket
                };
                service.CloseSession(request);
                // Runs only if the server call returned without throwing; if it throws, the local
                // ticket is kept. Setting null raises SessionTicketChanged when a ticket was held.
                this.SessionTicket = null;
            }
        }

        /// <summary>
        /// Sends the current session ticket with the old and new credentials but never changes the
        /// stored ticket. Exceptions propagate to the caller.
        /// </summary>
        public UpdateUserNamePasswordResponse UpdateUsernamePassword(string oldUsername, string oldPassword, string newUsername, string newPassword)
        {
            UpdateUserNamePasswordResponse response = null;
            using (AuthenticationService service = new AuthenticationService())
            {
                // The Specified flags follow the XML serializer convention: without them set to
                // true, the two minimum-length values would be left out of the request.
                var request = new UpdateUserNamePasswordRequest
                {
                    NewPassword = newPassword,
                    NewUserName = newUsername,
                    OldPassword = oldPassword,
                    OldUserName = oldUsername,
                    PasswordMinimumLength = RepairConnectService.MinimumPasswordLength,
                    PasswordMinimumLengthSpecified = true,
                    SessionTicket = this.SessionTicket,
                    UserNameMinimumLength = RepairConnectService.MinimumUsernameLength,
                    UserNameMinimumLengthSpecified = true
                };
                response = service.UpdateUserNamePassword(request);
            }
            return response;
        }

        /// <summary>
        /// Decodes a VIN and, as a side effect, sets Vehicle on every backend. The response is
        /// returned whatever its status. It is null when the proxy call itself throws, but non-null
        /// when deserialization throws after the call.
        /// </summary>
        public DecodeVinResponse DecodeVin(string vin)
        {
            DecodeVinResponse response = null;
            using (MtcService service = new MtcService())
            {
                service.Timeout = Timeout;
                try
                {
                    var request = new DecodeVinRequest
                    {
                        SessionTicket = this.SessionTicket,
                        Vin = vin
                    };
                    response = service.DecodeVin(request);
                    // A StatusCode of 0 is treated as success here; any other code clears Vehicle
                    // instead of keeping an older selection.
                    if (response.StatusCode == 0)
                    {
                        var vehicles = MtcHelper.DeserializeVehicles(response.XmlData);
                        // Keeps only the first match: two decoded vehicles keep vehicles[0], and
                        // an empty list selects null.
                        this.Vehicle = vehicles.Count > 0 ? vehicles[0] : null;
                    }
                    else
                    {
                        this.Vehicle = null;
                    }
                }
                catch (Exception)
                {
                    // The proxy is aborted before the using block disposes it. The exception is
                    // swallowed, and Vehicle is cleared so that no stale vehicle stays selected.
                    service.Abort();
                    this.Vehicle = null;
                }
            }
            return response;
        }

        /// <summary>
        /// Returns an empty list when model is null, its Id is zero or negative, the status is
        /// non-zero, or the call throws. For example, a Model with Id 0 sends no request at all.
        /// </summary>
        public IList<Engine> GetEngines(Model model)
        {
            var engines = new List<Engine>();
            if (model != null && model.Id > 0)
            {
                using (MtcService service = new MtcService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        var request = new GetEnginesRequest
                        {
                            SessionTicket = this.SessionTicket,
                            ModelId = model.Id,
                            ModelIdSpecified = true
                        };
                        var response = service.GetEngines(request);
                        if (response.StatusCode == 0)
                        {
                            // Replaces the empty list with the deserialized engines; an earlier
                            // empty result object is simply discarded.
                            engines = MtcHelper.DeserializeEngines(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return engines;
        }

        /// <summary>
        /// Same guard pattern, keyed by year. A year with Id 5 sends YearId 5 with YearIdSpecified
        /// set, so the value is serialized.
        /// </summary>
        public IList<Make> GetMakes(Year year)
        {
            var makes = new List<Make>();
            if (year != null && year.Id > 0)
            {
                using (MtcService service = new MtcService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        var request = new GetMakesRequest
                        {
                            SessionTicket = this.SessionTicket,
                            YearId = year.Id,
                            YearIdSpecified = true
                        };
                        var response = service.GetMakes(request);
                        if (response.StatusCode == 0)
                        {
                            makes = MtcHelper.DeserializeMakes(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return makes;
        }

        /// <summary>
        /// Both year and make must be non-null with positive Ids. If either check fails, no request
        /// is sent and the list stays empty.
        /// </summary>
        public IList<Model> GetModels(Year year, Make make)
        {
            var models = new List<Model>();
            if (year != null && year.Id > 0 && make != null && make.Id > 0)
            {
                using (MtcService service = new MtcService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        var request = new GetModelsRequest
                        {
                            SessionTicket = this.SessionTicket,
                            YearId = year.Id,
                            YearIdSpecified = true,
                            MakeId = make.Id,
                            MakeIdSpecified = true
                        };
                        var response = service.GetModels(request);
                        if (response.StatusCode == 0)
                        {
                            models = MtcHelper.DeserializeModels(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return models;
        }

        /// <summary>
        /// Sends a request only when all four inputs are non-null with positive Ids. The engine id
        /// in the request comes from ecm.Id.
        /// </summary>
        public int GetUniqueVehicleId(Ecm ecm, Year year, Make make, Model model)
        {
            if (ecm != null && ecm.Id > 0 && year != null && year.Id > 0 && make != null && make.Id > 0 && model != null && model.Id > 0)
            {
                using (MtcService service = new MtcService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        var request = new GetUniqueVehicleIdFromMtcRequest
                        {
                            SessionTicket = this.SessionTicket,
                            EngineId = ecm.Id,
                            EngineIdSpecified = true,
                            MakeId = make.Id,
                            MakeIdSpecified = true,
                            ModelId = model.Id,
                            ModelIdSpecified = true,
                            YearId = year.Id,
                            YearIdSpecified = true
                        };
                        service.GetUniqueVehicleIdFromMtc(request);
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Takes no input, so the only empty-list cases are a non-zero status or an exception. Its
        /// Year items are the type that GetMakes and GetModels take as input.
        /// </summary>
        public IList<Year> GetYears()
        {
            var years = new List<Year>();
            using (MtcService service = new MtcService())
            {
                service.Timeout = Timeout;
                try
                {
                    var request = new GetYearsRequest
                    {
                        SessionTicket = this.SessionTicket
                    };
                    var response = service.GetYears(request);
                    if (response.StatusCode == 0)
                    {
                        years = MtcHelper.DeserializeYears(response.XmlData);
                    }
                }
                catch (Exception)
                {
                    service.Abort();
                }
            }

            return years;
        }

        /// <summary>
        /// Dispatches on FaultCode.Protocol: J1708, J1939 and Obd2 go to their own backends, and
        /// any other value falls to the Oem backend. FaultCode must be non-null, or reading
        /// Protocol throws a NullReferenceException.
        /// </summary>
        public List<Component> GetComponents(int uniqueFaultCodeId)
        {
            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    return this.repairConnectJ1708.GetComponents(uniqueFaultCodeId);

                case RepairConnectProtocol.J1939:
                    return this.repairConnectJ1939.GetComponents(uniqueFaultCodeId);

                case RepairConnectProtocol.Obd2:
                    return this.repairConnectObd2.GetComponents(uniqueFaultCodeId);

                default:
                    return this.repairConnectOem.GetComponents(uniqueFaultCodeId);
            }
        }

        /// <summary>
        /// Same dispatch as GetComponents; the backend's string is returned without image
        /// rewriting.
        /// </summary>
        public string GetConnector(int uniqueFaultCodeId)
        {
            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    return this.repairConnectJ1708.GetConnector(uniqueFaultCodeId);

                case RepairConnectProtocol.J1939:
                    return this.repairConnectJ1939.GetConnector(uniqueFaultCodeId);

                case RepairConnectProtocol.Obd2:
                    return this.repairConnectObd2.GetConnector(uniqueFaultCodeId);

                default:
                    return this.repairConnectOem.GetConnector(uniqueFaultCodeId);
            }
        }

        /// <summary>
        /// Dispatches like GetComponents, then rewrites image references in the returned HTML to
        /// local temp files. Each referenced image costs one extra GetGraphic request.
        /// </summary>
        public string GetDescription(int uniqueFaultCodeId)
        {
            var description = string.Empty;

            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    description = this.repairConnectJ1708.GetDescription(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.J1939:
                    description = this.repairConnectJ1939.GetDescription(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.Obd2:
                    description = this.repairConnectObd2.GetDescription(uniqueFaultCodeId);
                    break;

                default:
                    description = this.repairConnectOem.GetDescription(uniqueFaultCodeId);
                    break;
            }

            // A null description passes through unchanged; failures on single images leave those
            // references as they were.
            description = this.ReplaceImageIdsWithLocalImages(description);

            return description;
        }

        /// <summary>
        /// Stores fault first, so later calls that switch on FaultCode.Protocol see it. It then
        /// picks a backend from the fault's fields in priority order: Sa other than -1 means J1939;
        /// otherwise a non-empty Oem; then a non-empty SystemId for Obd2; and J1708 as the
        /// fallback. For example, a fault with Sa 0 goes to J1939 even if Oem is also set. A null
        /// fault is stored and then throws on fault.Sa.
        /// </summary>
        public IList<FaultCodeDetail> GetFaultCodeDetails(Ecm ecm, RepairConnectFault fault)
        {
            FaultCode = fault;

            if (fault.Sa != -1)
            {
                return this.repairConnectJ1939.GetFaultCodeDetails(ecm, fault.Sa, fault.Spn, fault.Fmi);
            }
            else if (!string.IsNullOrEmpty(fault.Oem))
            {
                return this.repairConnectOem.GetFaultCodeDetails(ecm, fault.Oem);
            }
            else if (!string.IsNullOrEmpty(fault.SystemId))
            {
                return this.repairConnectObd2.GetFaultCodeDetails(ecm, fault.SystemId, fault.TroubleCode);
            }
            else
            {
                return this.repairConnectJ1708.GetFaultCodeDetails(ecm, fault.Mid, fault.IsPid, fault.PidOrSid, fault.Fmi);
            }
        }

        /// <summary>
        /// Same protocol dispatch as GetComponents; the locator string is returned as the backend
        /// gives it.
        /// </summary>
        public string GetLocator(int uniqueFaultCodeId)
        {
            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    return this.repairConnectJ1708.GetLocator(uniqueFaultCodeId);

                case RepairConnectProtocol.J1939:
                    return this.repairConnectJ1939.GetLocator(uniqueFaultCodeId);

                case RepairConnectProtocol.Obd2:
                    return this.repairConnectObd2.GetLocator(uniqueFaultCodeId);

                default:
                    return this.repairConnectOem.GetLocator(uniqueFaultCodeId);
            }
        }

        /// <summary>
        /// Same dispatch and image rewriting as GetDescription, applied to the remove and install
        /// text.
        /// </summary>
        public string GetRemoveInstall(int uniqueFaultCodeId)
        {
            var newRemoveInstallText = string.Empty;

            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    newRemoveInstallText = this.repairConnectJ1708.GetRemoveInstall(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.J1939:
                    newRemoveInstallText = this.repairConnectJ1939.GetRemoveInstall(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.Obd2:
                    newRemoveInstallText = this.repairConnectObd2.GetRemoveInstall(uniqueFaultCodeId);
                    break;

                default:
                    newRemoveInstallText = this.repairConnectOem.GetRemoveInstall(uniqueFaultCodeId);
                    break;
            }

            newRemoveInstallText = this.ReplaceImageIdsWithLocalImages(newRemoveInstallText);

            return newRemoveInstallText;
        }

        /// <summary>
        /// Same dispatch and image rewriting as GetDescription, applied to the specification HTML.
        /// </summary>
        public string GetSpecification(int uniqueFaultCodeId)
        {
            var specificationText = string.Empty;

            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    specificationText = this.repairConnectJ1708.GetSpecification(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.J1939:
                    specificationText = this.repairConnectJ1939.GetSpecification(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.Obd2:
                    specificationText = this.repairConnectObd2.GetSpecification(uniqueFaultCodeId);
                    break;

                default:
                    specificationText = this.repairConnectOem.GetSpecification(uniqueFaultCodeId);
                    break;
            }

            specificationText = this.ReplaceImageIdsWithLocalImages(specificationText);

            return specificationText;
        }

        /// <summary>
        /// Same dispatch and image rewriting as GetDescription, for the component-level testing
        /// steps.
        /// </summary>
        public string GetTestingStepsForComponent(int uniqueFaultCodeId)
        {
            var testingSteps = string.Empty;

            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    testingSteps = this.repairConnectJ1708.GetTestingStepsForComponent(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.J1939:
                    testingSteps = this.repairConnectJ1939.GetTestingStepsForComponent(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.Obd2:
                    testingSteps = this.repairConnectObd2.GetTestingStepsForComponent(uniqueFaultCodeId);
                    break;

                default:
                    testingSteps = this.repairConnectOem.GetTestingStepsForComponent(uniqueFaultCodeId);
                    break;
            }

            testingSteps = this.ReplaceImageIdsWithLocalImages(testingSteps);

            return testingSteps;
        }

        /// <summary>
        /// Same dispatch and image rewriting as GetDescription, for the fault-code-level testing
        /// steps.
        /// </summary>
        public string GetTestingStepsForFaultCode(int uniqueFaultCodeId)
        {
            var testingSteps = string.Empty;

            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    testingSteps = this.repairConnectJ1708.GetTestingStepsForFaultCode(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.J1939:
                    testingSteps = this.repairConnectJ1939.GetTestingStepsForFaultCode(uniqueFaultCodeId);
                    break;

                case RepairConnectProtocol.Obd2:
                    testingSteps = this.repairConnectObd2.GetTestingStepsForFaultCode(uniqueFaultCodeId);
                    break;

                default:
                    testingSteps = this.repairConnectOem.GetTestingStepsForFaultCode(uniqueFaultCodeId);
                    break;
            }

            testingSteps = this.ReplaceImageIdsWithLocalImages(testingSteps);

            return testingSteps;
        }

        /// <summary>
        /// Takes no id. The chosen backend is called with no arguments, and its result is returned
        /// without image rewriting.
        /// </summary>
        public string GetWiringComponent()
        {
            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    return this.repairConnectJ1708.GetWiringComponent();

                case RepairConnectProtocol.J1939:
                    return this.repairConnectJ1939.GetWiringComponent();

                case RepairConnectProtocol.Obd2:
                    return this.repairConnectObd2.GetWiringComponent();

                default:
                    return this.repairConnectOem.GetWiringComponent();
            }
        }

        /// <summary>
        /// Same argument-free dispatch as GetWiringComponent.
        /// </summary>
        public string GetWiringParents()
        {
            switch (this.FaultCode.Protocol)
            {
                case RepairConnectProtocol.J1708:
                    return this.repairConnectJ1708.GetWiringParents();

                case RepairConnectProtocol.J1939:
                    return this.repairConnectJ1939.GetWiringParents();

                case RepairConnectProtocol.Obd2:
                    return this.repairConnectObd2.GetWiringParents();

                default:
                    return this.repairConnectOem.GetWiringParents();
            }
        }

        /// <summary>
        /// Fetches one graphic by the item's Id and Type and decodes the response XML into a
        /// Bitmap. It returns null only for a null imageItem. Failures abort the proxy and rethrow
        /// the original exception; throw keeps its stack trace.
        /// </summary>
        public Bitmap GetImage(ImageItem imageItem)
        {
            if (imageItem != null)
            {

                using (MtImageService service = new MtImageService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        var request = new GetGraphicRequest
                        {
                            SessionTicket = this.SessionTicket,
                            GraphicId = imageItem.Id,
                            GraphicType = imageItem.Type
                        };
                        var response = service.GetGraphic(request);
                        return ImageHelper.DecodeImageFromXml(response.XmlData);
                    }
                    catch (Exception)
                    {
                        service.Abort();
                        throw;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the same request as GetImage but returns the raw bytes from
        /// DecodeSvgImageDataFromXml instead of a Bitmap. A null imageItem gives null, and errors
        /// abort the proxy and rethrow.
        /// </summary>
        public byte[] GetWiringImage(ImageItem imageItem)
        {
            byte[] imageData = null;
            if (imageItem != null)
            {

                using (MtImageService service = new MtImageService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        var request = new GetGraphicRequest
                        {
                            SessionTicket = this.SessionTicket,
                            GraphicId = imageItem.Id,
                            GraphicType = imageItem.Type
                        };
                        var response = service.GetGraphic(request);
                        imageData = ImageHelper.DecodeSvgImageDataFromXml(response.XmlData);
                    }
                    catch (Exception)
                    {
                        service.Abort();
                        throw;
                    }
                }
            }
            return imageData;
        }

        /// <summary>
        /// For each image item that ImageHelper finds in the HTML, it downloads the image, saves it
        /// in the temp folder under its Id and points matching src attributes at that file. A
        /// failure on one item is swallowed; that src stays as it was and the loop moves on to the
        /// next item.
        /// </summary>
        private string ReplaceImageIdsWithLocalImages(string html)
        {
            if (html != null)
            {
                var imageItems = ImageHelper.GetImageItemsFromHtml(html);
                foreach (var item in imageItems)
                {
                    try
                    {
                        var image = this.GetImage(item);
                        // A null Bitmap means nothing is saved and the HTML is left untouched for
                        // this item.
                        if (image != null)
                        {
                            // If the html contains the image id, replace it with the correlating
                            //  image from the server.
                            // Save image to temp path
                            var tempFile = Path.Combine(Path.GetTempPath(), item.Id);
                            // The saved file has no extension, so the format chosen here alone
                            // decides how the image is encoded on disk.
                            var imageFormat = this.GetImageFormat(item);
                            // Overwrites any file saved earlier under the same Id in the temp
                            // folder.
                            image.Save(tempFile, imageFormat);
                            // Replace id with temp save path in html
                            string matchExpression = string.Format("src\\s*=\\s*[\"']?([^'\" >]+?){0}[ '\"][^>]*?", item.Id);
                            string replaceExpression = string.Format("src=\"{0}\"", tempFile);
                            // Replaces every match in the document, so repeated references to the
                            // same image all point at the one saved file.
                            html = Regex.Replace(html, matchExpression, replaceExpression);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return html;
        }

        /// <summary>
        /// Maps Type without regard to case: png gives Png, GIF gives Gif and bmp gives Bmp. Any
        /// other value, such as jpg or tiff, and a null or empty Type, fall back to Jpeg.
        /// </summary>
        private ImageFormat GetImageFormat(ImageItem imageItem)
        {
            var imageFormat = ImageFormat.Jpeg;
            if (imageItem != null && !string.IsNullOrEmpty(imageItem.Type))
            {
                switch (imageItem.Type.ToUpper())
                {
                    case "GIF":
                        imageFormat = ImageFormat.Gif;
                        break;
                    case "BMP":
                        imageFormat = ImageFormat.Bmp;
                        break;
                    case "PNG":
                        imageFormat = ImageFormat.Png;
                        break;
                }
            }
            return imageFormat;
        }
    }
}
