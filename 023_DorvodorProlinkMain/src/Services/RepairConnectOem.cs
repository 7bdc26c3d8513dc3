using System;
using System.Collections.Generic;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Renrizo.RepairConnect.Sdk.ServiceProxy.MtOemServiceReference;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Main.Services
{
	/// <summary>
	/// Each call opens its own service client. On a failed call the client is aborted and the
	/// caller gets null, or an empty list for fault code details, so callers must check the result.
	/// </summary>
	class RepairConnectOem : RepairConnectBase
	{
		/// <summary>
		/// Retrieve OEM-specific component data.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id</param>
		/// <returns>Parsed list of components</returns>
		public List<Component> GetComponents(int uniqueFaultCodeId)
		{
			// A new client per call keeps an aborted client from being reused by the next request.
			using (MtOemService repairConnect = new MtOemService())
			{
				// Set request timeout to override the default timeout setting.
				repairConnect.Timeout = Timeout;
				try
				{
					GetComponentsRequest datRequest = new GetComponentsRequest
														{
															SessionTicket = SessionTicket,
															UniqueVehicleId = Vehicle.Engines[0].Ecms.EcmList[0].Id,
															UniqueVehicleIdSpecified = true,
															UniqueFaultCodeId = uniqueFaultCodeId,
															UniqueFaultCodeIdSpecified = true
														};
					// A failed call or bad XML falls into the catch and returns null. StatusCode
					// is not checked here, unlike the facet article calls.
					GetFacetResponse response = repairConnect.GetComponents(datRequest);
					return MtDiagnosticHelper.DeserializeComponents(response.XmlData);
				}
				catch (Exception)
				{
					repairConnect.Abort();
					return null;
				}
			}
		}

		/// <summary>
		/// Retrieve connector used by search component.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id for selected vehicle</param>
		/// <returns>Connectors XML</returns>
		public string GetConnector(int uniqueFaultCodeId)
		{
			// This runs before the try block, so a vehicle with no engine or no ECM throws to the
			// caller instead of returning null.
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;
			// The service is only called when the ECM and the selected component have positive
			// ids. Otherwise null is returned without a network call.
			if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						GetFacetComponentRequest datRequest = new GetFacetComponentRequest
															{
																SessionTicket = SessionTicket,
																UniqueVehicleId = ecm.Id,
																UniqueVehicleIdSpecified = true,
																UniqueFaultCodeId = uniqueFaultCodeId,
																UniqueFaultCodeIdSpecified = true,
																ComponentId = Component.Id,
																ComponentIdSpecified = true
															};
						GetFacetResponse r = repairConnect.GetConnector(datRequest);
						// A non-zero status leaves the response null, so the caller can't tell a
						// service refusal from a network failure.
						if (r.StatusCode == 0)
						{
							// Connector data is returned as raw XML, without the stylesheet
							// wrapper.
							response = r.XmlData;
						}
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Retrieve OEM-specific fault code description for the selected vehicle.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id for selected vehicle</param>
		/// <returns>Article content (returns null if there is a problem)</returns>
		public string GetDescription(int uniqueFaultCodeId)
		{
			using (MtOemService repairConnect = new MtOemService())
			{
				// Set request timeout to override the default timeout setting.
				repairConnect.Timeout = Timeout;
				string response = null;
				try
				{
					// ApplyXslt asks the service for transformed article markup, which is then
					// wrapped with the stylesheet.
					GetFacetDtcRequest datRequest = new GetFacetDtcRequest
														{
															SessionTicket = SessionTicket,
															UniqueVehicleId = Vehicle.Engines[0].Ecms.EcmList[0].Id,
															UniqueVehicleIdSpecified = true,
															UniqueFaultCodeId = uniqueFaultCodeId,
															UniqueFaultCodeIdSpecified = true,
															ApplyXslt = true,
															ApplyXsltSpecified = true
														};
					GetFacetResponse r = repairConnect.GetDescription(datRequest);
					if (r.StatusCode == 0)
					{
						response = ApplyCss(r.XmlData);
					}
				}
				catch (Exception)
				{
					repairConnect.Abort();
				}
				return response;
			}
		}

		/// <summary>
		/// Get OEM fault code details.
		/// </summary>
		/// <param name="ecm">ECM of the selected vehicle</param>
		/// <param name="oem">OEM fault code</param>
		/// <returns>List of OEM specific fault code details</returns>
		public List<FaultCodeDetail> GetFaultCodeDetails(Ecm ecm, string oem)
		{
			// Starts as an empty list, so a skipped or failed call returns an empty list rather
			// than null.
			List<FaultCodeDetail> details = new List<FaultCodeDetail>();
			if (ecm != null && ecm.Id > 0 && !string.IsNullOrEmpty(oem))
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						// No ...Specified flag accompanies OemCode, since it is a string. The
						// SDK's flags here cover value-type fields only.
						GetOemFaultCodeDetailsRequest datRequest = new GetOemFaultCodeDetailsRequest
																	{
																		SessionTicket = SessionTicket,
																		UniqueVehicleId = ecm.Id,
																		UniqueVehicleIdSpecified = true,
																		OemCode = oem
																	};
						GetFaultCodeDetailsResponse response = repairConnect.GetFaultCodeDetails(datRequest);
						// Whatever the helper returns replaces the empty list, so this may return
						// null if the helper does.
						details = MtFaultCodeHelper.DeserializeFaultCodeDetails(response.XmlData);
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return details;
		}

		/// <summary>
		/// Retrieve location article used by search component.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id for selected vehicle</param>
		/// <returns>Locator article content</returns>
		public string GetLocator(int uniqueFaultCodeId)
		{
			// Same precondition as GetConnector: Engines[0] and EcmList[0] must exist, or this
			// throws before any request.
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;

			if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						GetFacetComponentRequest datRequest = new GetFacetComponentRequest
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
						GetFacetResponse r = repairConnect.GetLocator(datRequest);
						if (r.StatusCode == 0)
						{
							response = ApplyCss(r.XmlData);
						}
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Retrieve removal/install article for vehicle and FMI/SPN.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id for selected vehicle</param>
		/// <returns>Removal/install article content</returns>
		public string GetRemoveInstall(int uniqueFaultCodeId)
		{
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;

			if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						// Field order differs from the other component requests, but object
						// initializers set each named property, so the request content is the
						// same.
						GetFacetComponentRequest datRequest = new GetFacetComponentRequest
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
						GetFacetResponse r = repairConnect.GetRemoveInstall(datRequest);
						if (r.StatusCode == 0)
						{
							response = ApplyCss(r.XmlData);
						}
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Retrieve OEM-specific component data.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id</param>
		/// <returns>branded xml data indicating specifications for the given component</returns>
		public string GetSpecification(int uniqueFaultCodeId)
		{
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;
			if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						GetFacetComponentRequest datRequest = new GetFacetComponentRequest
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
						// ApplyXslt is requested, but the result is returned without the
						// stylesheet wrapper, unlike the other article calls.
						GetFacetResponse r = repairConnect.GetSpecification(datRequest);
						if (r.StatusCode == 0)
						{
							response = r.XmlData;
						}
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Retrieve test step article for vehicle and FMI/SPN and component.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id for selected vehicle</param>
		/// <returns>Testing steps article content</returns>
		public string GetTestingStepsForComponent(int uniqueFaultCodeId)
		{
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;

			if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						GetFacetComponentRequest datRequest = new GetFacetComponentRequest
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
						GetFacetResponse r = repairConnect.GetTestingStepsForComponent(datRequest);
						if (r.StatusCode == 0)
						{
							response = ApplyCss(r.XmlData);
						}
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Retrieve test step article for vehicle and FMI/SPN.
		/// </summary>
		/// <param name="uniqueFaultCodeId">Fault code id for selected vehicle</param>
		/// <returns>Testing steps article content</returns>
		public string GetTestingStepsForFaultCode(int uniqueFaultCodeId)
		{
			// Needs only a valid ECM. The selected Component is not used, because this request is
			// keyed by fault code alone.
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;

			if (ecm != null && ecm.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						GetFacetDtcRequest datRequest = new GetFacetDtcRequest
						{
							SessionTicket = SessionTicket,
							UniqueVehicleId = ecm.Id,
							UniqueVehicleIdSpecified = true,
							UniqueFaultCodeId = uniqueFaultCodeId,
							UniqueFaultCodeIdSpecified = true,
							ApplyXslt = true,
							ApplyXsltSpecified = true
						};
						GetFacetResponse r = repairConnect.GetTestingStepsForFaultCode(datRequest);
						if (r.StatusCode == 0)
						{
							response = ApplyCss(r.XmlData);
						}
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Returns wiring XML for the selected component. Null means the precondition failed or the
		/// call failed.
		/// </summary>
		public string GetWiringComponent()
		{
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;

			if (ecm != null && ecm.Id > 0 && Component != null && Component.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						GetWiringComponentRequest datRequest = new GetWiringComponentRequest
																{
																	ComponentId = Component.Id,
																	ComponentIdSpecified = true,
																	SessionTicket = SessionTicket,
																	UniqueVehicleId = ecm.Id,
																	UniqueVehicleIdSpecified = true
																};
						GetFacetResponse r = repairConnect.GetWiringComponent(datRequest);
						// StatusCode is not checked, so the XML is passed through even on a
						// non-zero status.
						response = r.XmlData;
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Retrieve all the components.
		/// </summary>
		/// <returns>XML string containing component list or null on any kind of problem</returns>
		public string GetWiringParents()
		{
			Ecm ecm = Vehicle.Engines[0].Ecms.EcmList[0];
			string response = null;
			if (ecm != null && ecm.Id > 0)
			{
				using (MtOemService repairConnect = new MtOemService())
				{
					// Set request timeout to override the default timeout setting.
					repairConnect.Timeout = Timeout;
					try
					{
						GetWiringParentsRequest datRequest = new GetWiringParentsRequest
						{
							SessionTicket = SessionTicket,
							UniqueVehicleId = ecm.Id,
							UniqueVehicleIdSpecified = true
						};
						GetFacetResponse r = repairConnect.GetWiringParents(datRequest);
						// Like GetWiringComponent, this ignores StatusCode and returns whatever
						// XmlData holds.
						response = r.XmlData;
					}
					catch (Exception)
					{
						repairConnect.Abort();
					}
				}
			}
			return response;
		}
	}
}
