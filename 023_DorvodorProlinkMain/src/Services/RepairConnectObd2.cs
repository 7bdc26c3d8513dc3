/*
 * Fetches OBD-II diagnostic content from the remote MtObdiiService for the first ECM of the first
 * engine of the inherited Vehicle, with one web-service call per method. Each method builds a
 * request from the inherited SessionTicket, the ECM's Id as the vehicle id and, where needed, a
 * fault code id and the inherited Component's Id. It then opens a new service client, applies the
 * inherited Timeout, makes the call and disposes the client. Responses arrive as XML strings: some
 * go through ApplyCss, some are returned as received, and two are turned into model lists by SDK
 * helpers. Exceptions are swallowed by aborting the client and returning null, or an empty list
 * for fault code details.
 */
using System;
using System.Collections.Generic;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference;
using GetComponentsRequest = Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference.GetComponentsRequest;
using GetFacetComponentRequest = Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference.GetFacetComponentRequest;
using GetFacetDtcRequest = Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference.GetFacetDtcRequest;
using GetWiringComponentRequest = Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference.GetWiringComponentRequest;
using GetWiringParentsRequest = Renrizo.RepairConnect.Sdk.ServiceProxy.MtObdiiServiceReference.GetWiringParentsRequest;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Holds no fields of its own, so every call depends only on what RepairConnectBase currently
    /// holds. Component-scoped methods need Component set to a positive Id before they are called;
    /// otherwise they return null without reaching the service.
    /// </summary>
    class RepairConnectObd2 : RepairConnectBase
    {
        /// <summary>
        /// Returns the components tied to a fault code, deserialized from the response XML by
        /// MtDiagnosticHelper. Unlike most methods here it does not check StatusCode. It returns
        /// null rather than an empty list when anything in the try throws.
        /// </summary>
        public List<Component> GetComponents(int uniqueFaultCodeId)
        {
            using (MtObdiiService service = new MtObdiiService())
            {
                // A new client is created on every call, so the inherited Timeout has to be copied
                // onto it each time.
                service.Timeout = Timeout;
                try
                {
                    // The ECM lookup sits inside the try, so a missing Vehicle, engine or ECM ends
                    // in the catch and a null result rather than an exception. Each Specified flag
                    // set to true tells the XML serializer to send the matching value field;
                    // without it the id would be left out of the request.
                    GetComponentsRequest componentsRequest = new GetComponentsRequest()
                    {
                        SessionTicket = SessionTicket,
                        UniqueVehicleId = Vehicle.Engines[0].Ecms.EcmList[0].Id,
                        UniqueVehicleIdSpecified = true,
                        UniqueFaultCodeId = uniqueFaultCodeId,
                        UniqueFaultCodeIdSpecified = true
                    };

                    GetFacetResponse facetResponse = service.GetComponents(componentsRequest);
                    return MtDiagnosticHelper.DeserializeComponents(facetResponse.XmlData);
                }
                catch (Exception)
                {
                    // Abort runs before the using block disposes the client. The exception is
                    // discarded, and the caller gets only null.
                    service.Abort();
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns connector XML for the selected Component and the given fault code as received,
        /// with no ApplyXslt and no ApplyCss. It returns null when the ECM or Component is null or
        /// has a non-positive Id, when StatusCode is non-zero, or when the call throws.
        /// </summary>
        public string GetConnector(int uniqueFaultCodeId)
        {
            // This lookup is outside the try, so an empty engine or ECM list throws to the caller
            // instead of producing null.
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string connectorXml = null;

            // Both Ids must be positive. For example, a Component with Id 0 skips the service
            // entirely and the method returns null.
            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = Component.Id,
                            ComponentIdSpecified = true
                        };

                        GetFacetResponse response = service.GetConnector(request);
                        // Only StatusCode 0 counts as success. Any other code leaves the result
                        // null, the same as a thrown call.
                        if(response.StatusCode == 0)
                        {
                            connectorXml = response.XmlData;
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return connectorXml;
        }

        /// <summary>
        /// Returns the fault code description, requested with ApplyXslt and then passed through
        /// ApplyCss. It needs no Component and has no guard on the ECM.
        /// </summary>
        public string GetDescription(int uniqueFaultCodeId)
        {
            using (MtObdiiService service = new MtObdiiService())
            {
                service.Timeout = Timeout;
                string descriptionData = null;
                try
                {
                    // As in GetComponents, the ECM lookup is inside the try, so a vehicle without
                    // an engine or ECM yields null rather than an exception.
                    GetFacetDtcRequest request = new GetFacetDtcRequest()
                    {
                        SessionTicket = SessionTicket,
                        UniqueVehicleId = Vehicle.Engines[0].Ecms.EcmList[0].Id,
                        UniqueVehicleIdSpecified = true,
                        UniqueFaultCodeId = uniqueFaultCodeId,
                        UniqueFaultCodeIdSpecified = true,
                        ApplyXslt = true,
                        ApplyXsltSpecified = true
                    };

                    GetFacetResponse facetResponse = service.GetDescription(request);
                    if (facetResponse.StatusCode == 0)
                    {
                        descriptionData = ApplyCss(facetResponse.XmlData);
                    }
                }
                catch (Exception)
                {
                    service.Abort();
                }

                // The return is inside the using block, so the client is disposed after
                // descriptionData is read. Null means a non-zero status or a thrown call.
                return descriptionData;
            }
        }

        /// <summary>
        /// Looks up details for a system id and trouble code on an ECM passed in by the caller
        /// rather than the Vehicle's first one, so it uses neither Vehicle nor Component.
        /// </summary>
        public List<FaultCodeDetail> GetFaultCodeDetails(Ecm ecm, string systemId, string troubleCode)
        {
            // Starts as an empty list, so bad arguments or a thrown call return an empty list. On
            // success it is replaced by whatever the helper returns.
            List<FaultCodeDetail> faultCodeDetails = new List<FaultCodeDetail>();

            // A null or empty systemId or troubleCode, a null ECM, or an ECM Id of 0 or less skips
            // the service.
            if (ecm != null && ecm.Id > 0 && !string.IsNullOrEmpty(systemId) && !string.IsNullOrEmpty(troubleCode))
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;

                    try
                    {
                        // SystemIdCode and TroubleCode are strings, so unlike the integer fields
                        // they have no Specified flag to set.
                        GetObdiiFaultCodeDetailsRequest request = new GetObdiiFaultCodeDetailsRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            SystemIdCode = systemId,
                            TroubleCode = troubleCode
                        };

                        GetFaultCodeDetailsResponse faultCodeDetailsResponse = service.GetFaultCodeDetails(request);
                        // There is no StatusCode check here: XmlData goes straight to
                        // MtFaultCodeHelper. If either the call or the helper throws, the
                        // assignment never happens and the list stays empty.
                        faultCodeDetails = MtFaultCodeHelper.DeserializeFaultCodeDetails(faultCodeDetailsResponse.XmlData);
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return faultCodeDetails;
        }

        /// <summary>
        /// Uses the same guards and request fields as GetConnector, but asks for ApplyXslt output
        /// and passes the XML through ApplyCss before returning it.
        /// </summary>
        public string GetLocator(int uniqueFaultCodeId)
        {
            // This lookup is outside the try, so it throws to the caller on an empty engine or ECM
            // list.
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string locatorXml = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };

                        GetFacetResponse response = service.GetLocator(request);
                        if (response.StatusCode == 0)
                        {
                            locatorXml = ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return locatorXml;
        }

        /// <summary>
        /// Fetches removal and installation content for the selected Component. It has the same
        /// guards, null results and ApplyCss step as GetLocator.
        /// </summary>
        public string GetRemoveInstall(int uniqueFaultCodeId)
        {
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string removeInstallXml = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        // The fields are set in a different order than in the sibling methods, but
                        // they are the same fields, so the request matches GetLocator's.
                        GetFacetComponentRequest request = new GetFacetComponentRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueFaultCodeIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueVehicleIdSpecified = true,
                            ComponentId = Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };

                        GetFacetResponse response = service.GetRemoveInstall(request);
                        if (response.StatusCode == 0)
                        {
                            removeInstallXml = ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return removeInstallXml;
        }

        /// <summary>
        /// Uses the same component-scoped request as GetLocator, including ApplyXslt. When
        /// StatusCode is 0 it returns XmlData as received.
        /// </summary>
        public string GetSpecification(int uniqueFaultCodeId)
        {
            // This lookup is outside the try, so it throws to the caller on an empty engine or ECM
            // list.
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string specificationXml = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };

                        GetFacetResponse response = service.GetSpecification(request);
                        if (response.StatusCode == 0)
                        {
                            specificationXml = response.XmlData;
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return specificationXml;
        }

        /// <summary>
        /// Fetches testing steps for the selected Component and the given fault code. The ECM,
        /// Component and StatusCode checks match GetLocator, and the result goes through ApplyCss.
        /// </summary>
        public string GetTestingStepsForComponent(int uniqueFaultCodeId)
        {
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string testingStepsForComponentXml = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };

                        GetFacetResponse response = service.GetTestingStepsForComponent(request);
                        if (response.StatusCode == 0)
                        {
                            testingStepsForComponentXml = ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return testingStepsForComponentXml;
        }

        /// <summary>
        /// Fetches testing steps for the fault code alone. It needs a valid ECM but no Component,
        /// and it uses the same DTC request type as GetDescription.
        /// </summary>
        public string GetTestingStepsForFaultCode(int uniqueFaultCodeId)
        {
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string testingStepsForFaultCodeXml = null;

            // Unlike the component-scoped methods, only the ECM is checked here. A null Component
            // does not stop the call.
            if (ecm != null && ecm.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        GetFacetDtcRequest request = new GetFacetDtcRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };

                        GetFacetResponse response = service.GetTestingStepsForFaultCode(request);
                        if (response.StatusCode == 0)
                        {
                            testingStepsForFaultCodeXml = ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return testingStepsForFaultCodeXml;
        }

        /// <summary>
        /// Takes no fault code. The wiring request carries only the session, the ECM Id and the
        /// Component Id, and both Ids must be positive for the call to happen.
        /// </summary>
        public string GetWiringComponent()
        {
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string locatorXml = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        GetWiringComponentRequest request = new GetWiringComponentRequest()
                        {
                            ComponentId = Component.Id,
                            ComponentIdSpecified = true,
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true
                        };

                        GetFacetResponse response = service.GetWiringComponent(request);
                        // XmlData is returned without checking StatusCode, so a non-zero status
                        // still yields whatever XML the service sent.
                        locatorXml = response.XmlData;
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return locatorXml;
        }

        /// <summary>
        /// Needs only a valid ECM. It returns XmlData without checking StatusCode, or null if the
        /// guard fails or the call throws.
        /// </summary>
        public string GetWiringParents()
        {
            // This lookup is outside the try, so it throws to the caller on an empty engine or ECM
            // list.
            Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string wiringParentsXml = null;

            if (ecm != null && ecm.Id > 0)
            {
                using (MtObdiiService service = new MtObdiiService())
                {
                    service.Timeout = Timeout;
                    try
                    {
                        GetWiringParentsRequest request = new GetWiringParentsRequest()
                        {
                            SessionTicket = SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true
                        };

                        GetFacetResponse response = service.GetWiringParents(request);
                        wiringParentsXml = response.XmlData;
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return wiringParentsXml;
        }
    }
}
