/*
 * Fetches diagnostic content for the first ECM of the first engine of the current vehicle from a
 * remote MtJ1587Service, with one service call per public method. Each method builds a request
 * from the inherited SessionTicket, Vehicle, FaultCode and Component state. It then creates a
 * fresh proxy with the inherited Timeout, calls one operation and disposes the proxy in a finally
 * block. Responses arrive as XML text: some methods return it as received, five pass it through
 * ApplyCss, and two turn it into model lists through SDK helpers. A WebException is rethrown after
 * the proxy is aborted, while any other exception is swallowed and the method returns null or an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Renrizo.RepairConnect.Sdk.ServiceProxy.MtJ1587ServiceReference;

namespace Dorvodor.Prolink.Main.Services
{
    /// <summary>
    /// Wraps the MtJ1587Service operations behind methods that read their context from the
    /// RepairConnectBase members; the two suppressions only silence the class-coupling and
    /// collection-suffix analysis rules.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Natural for this class.")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It does represent a collection.")]
    internal class RepairConnectJ1708 : RepairConnectBase
    {
        /// <summary>
        /// Returns the components tied to a fault code, deserialized from the response XML without
        /// checking StatusCode. The vehicle id is read inside the try, so an empty engine or ECM
        /// list, a null ECM, a null Vehicle or a null FaultCode lands in the generic catch and the
        /// method returns null instead of throwing.
        /// </summary>
        public List<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Component> GetComponents(int uniqueFaultCodeId)
        {
            // A new proxy is built for every call; Timeout comes from the base class and is set
            // before the request goes out.
            var proxy = new MtJ1587Service {Timeout = Timeout};
            try
            {
                // Each xxxSpecified flag marks its matching value field as present, following the
                // pattern of XML-serialized proxies in which a value field whose flag stays false
                // is left out of the message.
                var request = new GetJ1587ComponentsRequest
                                  {
                                      SessionTicket = SessionTicket,
                                      UniqueVehicleId = Vehicle.Engines[0].Ecms.EcmList[0].Id,
                                      UniqueVehicleIdSpecified = true,
                                      IsPid = FaultCode.IsPid,
                                      IsPidSpecified = true,
                                      UniqueFaultCodeId = uniqueFaultCodeId,
                                      UniqueFaultCodeIdSpecified = true
                                  };
                // Any exception from this call or from DeserializeComponents, other than a
                // WebException, is caught below and produces null.
                GetFacetResponse response = proxy.GetComponents(request);
                return MtDiagnosticHelper.DeserializeComponents(response.XmlData);
            }
            catch (WebException ex)
            {
                // Abort runs before the exception leaves the method, and the finally block then
                // disposes the proxy, so network errors reach the caller with the proxy already
                // torn down.
                proxy.Abort();
                // Only WebException escapes to the caller; its handling is the same in every
                // method of this class.
                throw ex;
            }
            catch (Exception)
            {
                proxy.Abort();
                // Every other failure is reported only as a null list, so callers must tell null
                // apart from whatever DeserializeComponents returns on success.
                return null;
            }
            finally 
            {
                if (proxy != null)
                {
                    proxy.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the connector XML for the selected component under a fault code. Null means the
        /// ECM or the component is missing or has a non-positive id, the service answered with a
        /// non-zero StatusCode, or a non-web exception occurred. Unlike the other component facets,
        /// it sends no ApplyXslt flag and does not run ApplyCss.
        /// </summary>
        public string GetConnector(int uniqueFaultCodeId)
        {
            // This lookup is outside the try, so an empty engine or ECM list, or a null Vehicle,
            // throws straight to the caller instead of turning into null.
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            // Both ids must be positive. For example, an ECM with Id 0 or a Component with Id 0
            // skips the service call entirely and leaves result null.
            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                var proxy = new MtJ1587Service {Timeout = Timeout};
                try
                {
                    // FaultCode is dereferenced here inside the try, so a null FaultCode is
                    // swallowed by the generic catch and yields null.
                    var request = new GetJ1587FacetComponentRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true,
                                          IsPid = FaultCode.IsPid,
                                          IsPidSpecified = true,
                                          UniqueFaultCodeId = uniqueFaultCodeId,
                                          UniqueFaultCodeIdSpecified = true,
                                          ComponentId = Component.Id,
                                          ComponentIdSpecified = true
                                      };
                    GetFacetResponse response = proxy.GetConnector(request);
                    // StatusCode 0 is the only value treated as success; any other code leaves
                    // result null even though the call completed.
                    if (response.StatusCode == 0)
                    {
                        result = response.XmlData;
                    }
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    // Non-web failures are swallowed here. result is still null at this point,
                    // because it is assigned only as the last step after a zero status.
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches the fault-code description with server-side XSLT requested and styles it with
        /// ApplyCss. As in GetComponents, the ECM lookup sits inside the try, so missing vehicle or
        /// ECM data yields null instead of an exception. No ECM id or component check is made
        /// before the call.
        /// </summary>
        public string GetDescription(int uniqueFaultCodeId)
        {
            var proxy = new MtJ1587Service { Timeout = Timeout };
            string result = null;

            try
            {
                // GetJ1587FacetDtcRequest carries only vehicle and fault code fields; it has no
                // component id.
                var request = new GetJ1587FacetDtcRequest
                                  {
                                      SessionTicket = SessionTicket,
                                      UniqueVehicleId = Vehicle.Engines[0].Ecms.EcmList[0].Id,
                                      UniqueVehicleIdSpecified = true,
                                      IsPid = FaultCode.IsPid,
                                      IsPidSpecified = true,
                                      UniqueFaultCodeId = uniqueFaultCodeId,
                                      UniqueFaultCodeIdSpecified = true,
                                      ApplyXslt = true,
                                      ApplyXsltSpecified = true
                                  };
                GetFacetResponse response = proxy.GetDescription(request);
                // Only a zero-status response is styled. An exception thrown by ApplyCss is also
                // swallowed by the generic catch, leaving null.
                if (response.StatusCode == 0)
                {
                    result = ApplyCss(response.XmlData);
                }
            }
            catch (WebException ex)
            {
                proxy.Abort();
                throw ex;
            }
            catch (Exception) 
            {
                proxy.Abort();
            }
            finally 
            {
                if (proxy != null)
                {
                    proxy.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up details for a fault code given explicitly as MID, PID-or-SID and FMI on the
        /// supplied ECM, independent of the inherited FaultCode and Component. result starts as an
        /// empty list, so invalid arguments or a swallowed non-web failure return an empty list
        /// rather than null. On success the result is whatever DeserializeFaultCodeDetails
        /// produces.
        /// </summary>
        public List<FaultCodeDetail> GetFaultCodeDetails(Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm,  int mid, bool isPid, int pidOrSid, int fmi)
        {
            var result = new List<FaultCodeDetail>();

            // mid and pidOrSid must be at least 1, while fmi may be 0. For example, mid 128,
            // pidOrSid 110 and fmi 0 pass the check, but fmi -1 or pidOrSid 0 return the empty
            // list without calling the service.
            if (ecm != null && ecm.Id > 0 && mid > 0 && pidOrSid > 0 && fmi > -1)
            {
                var proxy = new MtJ1587Service {Timeout = Timeout};
                try
                {
                    // isPid tells the service whether PidOrSidCode holds a PID or a SID; it comes
                    // from the argument, not from FaultCode.
                    var request = new GetJ1587FaultCodeDetailsRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true,
                                          IsPid = isPid,
                                          IsPidSpecified = true,
                                          MidCode = mid,
                                          MidCodeSpecified = true,
                                          PidOrSidCode = pidOrSid,
                                          PidOrSidCodeSpecified = true,
                                          FmiCode = fmi,
                                          FmiCodeSpecified = true
                                      };
                    GetFaultCodeDetailsResponse response = proxy.GetFaultCodeDetails(request);
                    // No StatusCode check is made. An exception raised during deserialization
                    // falls into the generic catch before the assignment, so result stays the
                    // empty list.
                    result = MtFaultCodeHelper.DeserializeFaultCodeDetails(response.XmlData);
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns the component locator view for a fault code, with XSLT requested and ApplyCss
        /// applied on a zero status. It uses the same guards as GetConnector, so a missing
        /// component or a non-positive id gives null without a service call.
        /// </summary>
        public string GetLocator(int uniqueFaultCodeId)
        {
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                var proxy = new MtJ1587Service { Timeout = Timeout };
                try
                {
                    var request = new GetJ1587FacetComponentRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true,
                                          IsPid = FaultCode.IsPid,
                                          IsPidSpecified = true,
                                          UniqueFaultCodeId = uniqueFaultCodeId,
                                          UniqueFaultCodeIdSpecified = true,
                                          ComponentId = Component.Id,
                                          ComponentIdSpecified = true,
                                          ApplyXslt = true,
                                          ApplyXsltSpecified = true
                                      };
                    // The request has the same shape as GetConnector's, plus ApplyXslt; only the
                    // operation called differs.
                    GetFacetResponse response = proxy.GetLocator(request);
                    if (response.StatusCode == 0)
                    {
                        result = ApplyCss(response.XmlData);
                    }
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception) 
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Fetches removal and installation content for the selected component. The request sets
        /// the same fields as GetLocator, just listed in a different order, which changes nothing
        /// because object initializer order affects only the order of assignment.
        /// </summary>
        public string GetRemoveInstall(int uniqueFaultCodeId)
        {
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                var proxy = new MtJ1587Service { Timeout = Timeout };
                try
                {
                    var request = new GetJ1587FacetComponentRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueFaultCodeIdSpecified = true,
                                          IsPid = FaultCode.IsPid,
                                          IsPidSpecified = true,
                                          UniqueFaultCodeId = uniqueFaultCodeId,
                                          UniqueVehicleIdSpecified = true,
                                          ComponentId = Component.Id,
                                          ComponentIdSpecified = true,
                                          ApplyXslt = true,
                                          ApplyXsltSpecified = true
                                      };
                    GetFacetResponse response = proxy.GetRemoveInstall(request);
                    if (response.StatusCode == 0)
                    {
                        // The result is styled only on a zero status; otherwise it remains null.
                        result = ApplyCss(response.XmlData);
                    }
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Requests the specification facet with ApplyXslt set, but returns the response XML as
        /// received, without ApplyCss, so callers get the service output unstyled.
        /// </summary>
        public string GetSpecification(int uniqueFaultCodeId)
        {
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                var proxy = new MtJ1587Service { Timeout = Timeout };
                try
                {
                    var request = new GetJ1587FacetComponentRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true,
                                          IsPid = FaultCode.IsPid,
                                          IsPidSpecified = true,
                                          UniqueFaultCodeId = uniqueFaultCodeId,
                                          UniqueFaultCodeIdSpecified = true,
                                          ComponentId = Component.Id,
                                          ComponentIdSpecified = true,
                                          ApplyXslt = true,
                                          ApplyXsltSpecified = true
                                      };
                    GetFacetResponse response = proxy.GetSpecification(request);
                    if (response.StatusCode == 0)
                    {
                        // Unlike GetLocator and the other XSLT-enabled component facets, this
                        // result is not passed through ApplyCss.
                        result = response.XmlData;
                    }
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns component-level testing steps. Unlike GetTestingStepsForFaultCode, it requires a
        /// selected Component with a positive id, and it styles a zero-status response with
        /// ApplyCss.
        /// </summary>
        public string GetTestingStepsForComponent(int uniqueFaultCodeId)
        {
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                var proxy = new MtJ1587Service { Timeout = Timeout };
                try
                {
                    var request = new GetJ1587FacetComponentRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true,
                                          IsPid = FaultCode.IsPid,
                                          IsPidSpecified = true,
                                          UniqueFaultCodeId = uniqueFaultCodeId,
                                          UniqueFaultCodeIdSpecified = true,
                                          ComponentId = Component.Id,
                                          ComponentIdSpecified = true,
                                          ApplyXslt = true,
                                          ApplyXsltSpecified = true
                                      };
                    GetFacetResponse response = proxy.GetTestingStepsForComponent(request);
                    if (response.StatusCode == 0)
                    {
                        result = ApplyCss(response.XmlData);
                    }
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns fault-code-level testing steps using the DTC request shape from GetDescription,
        /// so only the ECM id is checked and Component is never read. Unlike GetDescription, the
        /// ECM lookup happens before the try, so missing vehicle data throws to the caller.
        /// </summary>
        public string GetTestingStepsForFaultCode(int uniqueFaultCodeId)
        {
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            // There is no component condition here, so this call works before any component has
            // been selected.
            if (ecm != null && ecm.Id > 0)
            {
                var proxy = new MtJ1587Service {Timeout = Timeout};
                try
                {
                    var request = new GetJ1587FacetDtcRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true,
                                          IsPid = FaultCode.IsPid,
                                          IsPidSpecified = true,
                                          UniqueFaultCodeId = uniqueFaultCodeId,
                                          UniqueFaultCodeIdSpecified = true,
                                          ApplyXslt = true,
                                          ApplyXsltSpecified = true
                                      };
                    GetFacetResponse response = proxy.GetTestingStepsForFaultCode(request);
                    if (response.StatusCode == 0)
                    {
                        result = ApplyCss(response.XmlData);
                    }
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns the wiring XML for the selected component. The request has no fault code fields,
        /// so FaultCode is not read. XmlData is returned without looking at StatusCode.
        /// </summary>
        public string GetWiringComponent()
        {
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
            {
                var proxy = new MtJ1587Service {Timeout = Timeout};
                try
                {
                    // Only the component id, session ticket and ECM id are sent; there is no IsPid
                    // or fault code id.
                    var request = new GetWiringComponentRequest
                                      {
                                          ComponentId = Component.Id,
                                          ComponentIdSpecified = true,
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true
                                      };
                    GetFacetResponse response = proxy.GetWiringComponent(request);
                    result = response.XmlData;
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns the wiring parent XML for the ECM alone, needing neither FaultCode nor
        /// Component. As in GetWiringComponent, StatusCode is not inspected.
        /// </summary>
        public string GetWiringParents()
        {
            Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
            string result = null;

            if (ecm != null && ecm.Id > 0)
            {
                var proxy = new MtJ1587Service {Timeout = Timeout};
                try
                {
                    // This is the smallest request in the class: just the session ticket and the
                    // ECM id.
                    var request = new GetWiringParentsRequest
                                      {
                                          SessionTicket = SessionTicket,
                                          UniqueVehicleId = ecm.Id,
                                          UniqueVehicleIdSpecified = true
                                      };
                    GetFacetResponse response = proxy.GetWiringParents(request);
                    result = response.XmlData;
                }
                catch (WebException ex)
                {
                    proxy.Abort();
                    throw ex;
                }
                catch (Exception)
                {
                    proxy.Abort();
                }
                finally
                {
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }
            }
            // Null here means the ECM guard failed, a non-web exception was swallowed, or the
            // response carried no XmlData.
            return result;
        }
    }
}
