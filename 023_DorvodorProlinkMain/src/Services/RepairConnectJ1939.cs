/*
 * Fetches J1939 repair content for a vehicle and fault code from MtJ1939Service and returns it as
 * XML strings or deserialized lists. Each public method creates its own service client, copies
 * base.Timeout onto it, and builds a request from state held by RepairConnectBase. That state is
 * SessionTicket, the Id of the first ECM of the first engine of Vehicle and, for component facets,
 * Component.Id. It must be set before any call, and component facets return null until Component
 * has a positive Id. Exceptions are caught: the client is aborted and the method returns null, or
 * an empty list for fault code details.
 */
namespace Dorvodor.Prolink.Main.Services
{
    using Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1939ServiceReference;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Methods write nothing to instance fields and only read base state, so once that state is
    /// ready they can be called in any order.
    /// </summary>
    internal class RepairConnectJ1939 : RepairConnectBase
    {
        /// <summary>
        /// Returns the components linked to a fault code, deserialized from the response XML by
        /// MtDiagnosticHelper. It does not check StatusCode. The ECM lookup sits inside the try, so
        /// an empty engine or ECM list, a service error or a parse failure all end in null.
        /// </summary>
        public List<Component> GetComponents(int uniqueFaultCodeId)
        {
            using (MtJ1939Service service = new MtJ1939Service())
            {
                // Set before the request is sent, so the call uses the shared base.Timeout.
                service.Timeout = base.Timeout;
                try
                {
                    // Each Specified flag is set to true next to its value; with the flag false,
                    // the serializer leaves that value out of the request.
                    GetComponentsRequest request = new GetComponentsRequest
                    {
                        SessionTicket = base.SessionTicket,
                        UniqueVehicleId = base.Vehicle.Engines[0].Ecms.EcmList[0].Id,
                        UniqueVehicleIdSpecified = true,
                        UniqueFaultCodeId = uniqueFaultCodeId,
                        UniqueFaultCodeIdSpecified = true
                    };
                    return MtDiagnosticHelper.DeserializeComponents(service.GetComponents(request).XmlData);
                }
                catch (Exception)
                {
                    // Abort drops the client after a failure, and the using block still disposes
                    // it; control then falls through to return null.
                    service.Abort();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the connector facet for the current Component and fault code as raw XML, with no
        /// XSLT requested and no ApplyCss step. The guard needs both the first ECM and Component to
        /// have positive Ids, so with Component unset no request is made and null comes back.
        /// </summary>
        public string GetConnector(int uniqueFaultCodeId)
        {
            // This read is outside the try, so a Vehicle with no engines, or an engine with no
            // ECMs, throws to the caller instead of yielding null.
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];
            string xmlData = null;
            if (((ecm != null) && (ecm.Id > 0)) && ((base.Component != null) && (base.Component.Id > 0)))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest {
                            SessionTicket = base.SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = base.Component.Id,
                            ComponentIdSpecified = true
                        };
                        GetFacetResponse response = service.GetConnector(request);
                        // A non-zero StatusCode leaves xmlData null, the same result as a failed
                        // call.
                        if (response.StatusCode == 0)
                        {
                            xmlData = response.XmlData;
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }
            // xmlData holds the response only when the guard passed, no exception occurred and
            // StatusCode was 0.
            return xmlData;
        }

        /// <summary>
        /// Returns the fault code description with server-side XSLT requested, then passes it
        /// through ApplyCss. There is no ECM or Component guard here, and the ECM Id is read inside
        /// the try, so a missing ECM gives null rather than an exception.
        /// </summary>
        public string GetDescription(int uniqueFaultCodeId)
        {
            using (MtJ1939Service service = new MtJ1939Service())
            {
                service.Timeout = base.Timeout;
                string content = null;
                try
                {
                    GetFacetDtcRequest request = new GetFacetDtcRequest
                    {
                        SessionTicket = base.SessionTicket,
                        UniqueVehicleId = base.Vehicle.Engines[0].Ecms.EcmList[0].Id,
                        UniqueVehicleIdSpecified = true,
                        UniqueFaultCodeId = uniqueFaultCodeId,
                        UniqueFaultCodeIdSpecified = true,
                        ApplyXslt = true,
                        ApplyXsltSpecified = true
                    };
                    GetFacetResponse response = service.GetDescription(request);
                    if (response.StatusCode == 0)
                    {
                        content = RepairConnectBase.ApplyCss(response.XmlData);
                    }
                    // null here means a non-zero StatusCode, the same value the catch path
                    // returns.
                    return content;
                }
                catch (Exception)
                {
                    service.Abort();
                }
                return null;
            }
        }

        /// <summary>
        /// Looks up details for a J1939 fault given by source address, SPN and FMI on the ECM
        /// passed in, not the base vehicle's first ECM. For example, sa 0, spn 100, fmi 1 passes
        /// the check and sends a request, while spn 0 or fmi -1 returns the empty list without
        /// calling the service.
        /// </summary>
        public List<FaultCodeDetail> GetFaultCodeDetails(Ecm ecm, int sa, int spn, int fmi)
        {
            List<FaultCodeDetail> faultCodeDetails = new List<FaultCodeDetail>();

            // sa and fmi may be 0 (as for J1708, an FMI runs from 0), but spn must be at least 1;
            // otherwise no request is made and the result is an empty list.
            if ((ecm != null) && (ecm.Id > 0) && sa>-1 && spn>0 && fmi>-1)
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetJ1939FaultCodeDetailsRequest request = new GetJ1939FaultCodeDetailsRequest
                        {
                            SessionTicket = base.SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            SaCode = sa,
                            SaCodeSpecified = true,
                            SpnCode = spn,
                            SpnCodeSpecified = true,
                            FmiCode = fmi,
                            FmiCodeSpecified = true
                        };
                        // No StatusCode check here: whatever XmlData comes back is handed straight
                        // to the deserializer.
                        GetFaultCodeDetailsResponse response = service.GetFaultCodeDetails(request);
                        // If the call or the deserialization throws, this assignment is skipped
                        // and the empty list created at the start is returned, not null.
                        faultCodeDetails = MtFaultCodeHelper.DeserializeFaultCodeDetails(response.XmlData);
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
        /// Returns the locator facet for the current Component, with XSLT applied by the server and
        /// the result passed through ApplyCss. It returns null when the guard fails, StatusCode is
        /// non-zero or the call throws.
        /// </summary>
        public string GetLocator(int uniqueFaultCodeId)
        {
            // Read outside the try, as in GetConnector, so an empty engine or ECM list throws to
            // the caller.
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];
            string xmlData = null;
            if (((ecm != null) && (ecm.Id > 0)) && ((base.Component != null) && (base.Component.Id > 0)))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest {
                            SessionTicket = base.SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = base.Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };
                        GetFacetResponse response = service.GetLocator(request);
                        if (response.StatusCode == 0)
                        {
                            xmlData = RepairConnectBase.ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }
            return xmlData;
        }

        /// <summary>
        /// Same flow as GetLocator, but asks for the remove and install facet; the request fields
        /// are set in a different order, which does not change what is sent.
        /// </summary>
        public string GetRemoveInstall(int uniqueFaultCodeId)
        {
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];
            string xmlData = null;
            if (((ecm != null) && (ecm.Id > 0)) && ((base.Component != null) && (base.Component.Id > 0)))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest {
                            SessionTicket = base.SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueFaultCodeIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueVehicleIdSpecified = true,
                            ComponentId = base.Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };
                        GetFacetResponse response = service.GetRemoveInstall(request);
                        if (response.StatusCode == 0)
                        {
                            xmlData = RepairConnectBase.ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }
            return xmlData;
        }

        /// <summary>
        /// Asks for the specification facet with XSLT applied, but returns XmlData as received,
        /// without the ApplyCss step that GetLocator and GetDescription use.
        /// </summary>
        public string GetSpecification(int uniqueFaultCodeId)
        {
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];
            string xmlData = null;
            if (((ecm != null) && (ecm.Id > 0)) && ((base.Component != null) && (base.Component.Id > 0)))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest {
                            SessionTicket = base.SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = base.Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };
                        GetFacetResponse response = service.GetSpecification(request);
                        if (response.StatusCode == 0)
                        {
                            xmlData = response.XmlData;
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }
            return xmlData;
        }

        /// <summary>
        /// Returns testing steps for the current Component under a fault code, passed through
        /// ApplyCss; it needs a Component with a positive Id, like the other component facets.
        /// </summary>
        public string GetTestingStepsForComponent(int uniqueFaultCodeId)
        {
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];
            string xmlData = null;
            if (((ecm != null) && (ecm.Id > 0)) && ((base.Component != null) && (base.Component.Id > 0)))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetFacetComponentRequest request = new GetFacetComponentRequest {
                            SessionTicket = base.SessionTicket,
                            UniqueVehicleId = ecm.Id,
                            UniqueVehicleIdSpecified = true,
                            UniqueFaultCodeId = uniqueFaultCodeId,
                            UniqueFaultCodeIdSpecified = true,
                            ComponentId = base.Component.Id,
                            ComponentIdSpecified = true,
                            ApplyXslt = true,
                            ApplyXsltSpecified = true
                        };
                        GetFacetResponse response = service.GetTestingStepsForComponent(request);
                        if (response.StatusCode == 0)
                        {
                            xmlData = RepairConnectBase.ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }
            return xmlData;
        }

        /// <summary>
        /// Returns testing steps for the fault code itself. Unlike the component facets, it needs
        /// only a valid first ECM and sends a GetFacetDtcRequest, which carries no ComponentId.
        /// </summary>
        public string GetTestingStepsForFaultCode(int uniqueFaultCodeId)
        {
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];
            string xmlData = null;
            if ((ecm != null) && (ecm.Id > 0))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetFacetDtcRequest request = new GetFacetDtcRequest {
                            SessionTicket = base.SessionTicket,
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
                            xmlData = RepairConnectBase.ApplyCss(response.XmlData);
                        }
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }
            return xmlData;
        }

        /// <summary>
        /// Returns wiring XML for the current Component. The request has no fault code and
        /// StatusCode is not checked, so any XmlData the service sends is returned unchanged. It
        /// returns null when the guard fails or the call throws.
        /// </summary>
        public string GetWiringComponent()
        {
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];

            string wc = null;

            if ((ecm != null) && (ecm.Id > 0) && (base.Component != null) && (base.Component.Id > 0))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        // Fields are assigned one by one, and each Specified flag is set to true
                        // so its value is serialized.
                        GetWiringComponentRequest request = new GetWiringComponentRequest();
                        request.ComponentId = base.Component.Id;
                        request.ComponentIdSpecified = true;
                        request.SessionTicket = base.SessionTicket;
                        request.UniqueVehicleId = ecm.Id;
                        request.UniqueVehicleIdSpecified = true;
                        var response = service.GetWiringComponent(request);
                        wc = response.XmlData;
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return wc;
        }

        /// <summary>
        /// Returns the wiring parent XML for the vehicle's first ECM. It needs no Component and no
        /// fault code, and like GetWiringComponent it ignores StatusCode.
        /// </summary>
        public string GetWiringParents()
        {
            Ecm ecm = base.Vehicle.Engines[0].Ecms.EcmList[0];

            string wp = null;
            if ((ecm != null) && (ecm.Id > 0))
            {
                using (MtJ1939Service service = new MtJ1939Service())
                {
                    service.Timeout = base.Timeout;
                    try
                    {
                        GetWiringParentsRequest request2 = new GetWiringParentsRequest();
                        request2.SessionTicket = base.SessionTicket;
                        request2.UniqueVehicleId = ecm.Id;
                        request2.UniqueVehicleIdSpecified = true;
                        // request and request2 refer to the same object, so the call sends the
                        // fields set just above.
                        GetWiringParentsRequest request = request2;
                        var response = service.GetWiringParents(request);
                        wp = response.XmlData;
                    }
                    catch (Exception)
                    {
                        service.Abort();
                    }
                }
            }

            return wp;
        }
    }
}
