/*
 * Shows one selected fault code and enriches it with RepairConnect repair data. On activation the
 * view requires a fault code, shows data read from the vehicle module (title, description, code
 * tips, freeze frames), then starts the online chain. That chain runs login if there is no session
 * ticket, then vehicle lookup, then fault code details on a pool thread, then a second pool thread
 * that loads description, testing steps, specifications, diagrams and remove/install menus.
 * Pool-thread results reach the view through RootWorkItem.Invoke. The fields faultCode,
 * faultCodeDetail and freezeFrames are shared across these steps, and
 * RepairConnectService.Component is set just before each per-component service call, so those
 * calls depend on that order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Renrizo.RepairConnect.Sdk.ServiceProxy;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Reports;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Component = Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Component;
using RepairConnectProtocol = Dorvodor.Prolink.Infrastructure.Entities.RepairConnectProtocol;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Presenter for IFaultView; it is stored in RootWorkItem.Items and removes itself when the
    /// view is disposed.
    /// </summary>
    public class FaultPresenter
    {
        /// <summary>
        /// Only view events are wired here; the ServiceDependency properties are not set by this
        /// constructor, so they must be filled before the view raises Activated, Print or
        /// PrintCodeTips.
        /// </summary>
        public FaultPresenter(IFaultView view)
        {
            IFaultView = view;
            IFaultView.Activated += IFaultView_Activated;
            IFaultView.Deactivated += IFaultView_Deactivated;
            IFaultView.Disposed += IFaultView_Disposed;
            IFaultView.Print += IFaultView_Print;
            IFaultView.PrintCodeTips += IFaultView_PrintCodeTips;
        }

        /// <summary>
        /// Fetched HTML is written to these fixed device paths and the view is given a file Uri;
        /// each write replaces the previous file because the StreamWriter is opened without append.
        /// </summary>
        private const string ComponentTestingStepsPath = "\\Windows\\ComponentTestingSteps.html";
        private const string SpecificationsPath = "\\Windows\\Specifications.html";
        private const string TroubleCodeTestingStepsPath = "\\Windows\\TroubleCodeTestingSteps.html";
        /// <summary>
        /// Module id checked in BuildRepairConnectFault to spot an OBDII module on the Iso protocol
        /// that reports SPN-type faults.
        /// </summary>
        private const int ObdIIModuleId = 1150;

        /// <summary>
        /// Makes the automatic login with stored credentials run at most once for this presenter;
        /// the FaultCode setter does not reset it, so later attempts are left to the user on the
        /// login screen.
        /// </summary>
        private bool authenticateOneShot;
        /// <summary>
        /// Makes the automatic VIN decode run at most once for this presenter; like
        /// authenticateOneShot it survives fault code changes.
        /// </summary>
        private bool decodeVinOneShot;
        /// <summary>
        /// Set when fault details, or any later online section, fail or come back empty; while set,
        /// LoadOnlineData does not start a new online load. It is cleared only when a different
        /// fault code is assigned.
        /// </summary>
        private bool errorLoadingOnlineData;
        /// <summary>
        /// The first detail returned by RepairConnect for the current fault; its Id is read by
        /// every worker thread that loads descriptions, specs, images, testing steps or
        /// remove/install data.
        /// </summary>
        private FaultCode faultCode;
        private FaultCodeDetail faultCodeDetail;
        /// <summary>
        /// Freeze frames last read from the module; redisplayed on unit changes and passed to the
        /// printed report, and null after a new fault code is assigned until offline data is
        /// loaded.
        /// </summary>
        private IList<FreezeFrame> freezeFrames;

        public FaultCode FaultCode
        {
            get { return faultCode; }
            // Reassigning the same fault code keeps everything that is loaded; a different one
            // clears the error flag and freeze frames and marks both data sets unloaded, so the
            // next activation reloads offline and online data from scratch.
            set
            {
                if (faultCode != value)
                {
                    faultCode = value;
                    errorLoadingOnlineData = false;
                    freezeFrames = null;
                    IFaultView.OfflineDataLoaded = false;
                    IFaultView.OnlineDataLoaded = false;
                }
            }
        }

        private IFaultView IFaultView { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private IModuleService ModuleService { get; set; }

        [ServiceDependency]
        private IOwnerSettings OwnerSettings { get; set; }

        [ServiceDependency]
        private IPrintReportService PrintReportService { get; set; }

        [ServiceDependency]
        private IRepairConnectService RepairConnectService { get; set; }

        [ServiceDependency]
        private IRepairConnectSettings RepairConnectSettings { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        [ServiceDependency]
        private XvdsClient XvdsClient { get; set; }

        /// <summary>
        /// Entry point each time the view is shown. The session and unit-type handlers are attached
        /// only while the view is active and are detached in IFaultView_Deactivated, so each
        /// activation adds exactly one subscription.
        /// </summary>
        private void IFaultView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (FaultCode == null)
                throw new InvalidOperationException("A fault code must be selected");

            RepairConnectService.SessionTicketChanged += RepairConnectService_SessionTicketChanged;
            XvdsClient.UnitTypeChanged += XvdsClient_UnitTypeChanged;

            // With no ticket, OnRepairConnectLogout clears OnlineDataLoaded first, which makes
            // LoadOnlineData below take its not-loaded path.
            if (string.IsNullOrEmpty(RepairConnectService.SessionTicket))
                OnRepairConnectLogout();

            // Offline data goes first because it opens the task dialog; LoadOnlineData either
            // hides it or keeps it open while online work continues.
            LoadOfflineData();
            LoadOnlineData();
        }

        /// <summary>
        /// Removes the handlers added in IFaultView_Activated so session and unit changes are
        /// ignored while the view is not shown.
        /// </summary>
        private void IFaultView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            RepairConnectService.SessionTicketChanged -= RepairConnectService_SessionTicketChanged;
            XvdsClient.UnitTypeChanged -= XvdsClient_UnitTypeChanged;
        }

        /// <summary>
        /// Drops the presenter from the work item so it is no longer found there once its view is
        /// gone.
        /// </summary>
        private void IFaultView_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        /// <summary>
        /// GetReport is handed over as a callback, so the report is built from whatever data is
        /// loaded when the print service calls it.
        /// </summary>
        private void IFaultView_Print(object sender, EventArgs e)
        {
            PrintReportService.Start(GetReport, true);
        }

        private void IFaultView_PrintCodeTips(object sender, EventArgs e)
        {
            PrintReportService.Start(GetCodeTipsReport, true);
        }

        /// <summary>
        /// Only an emptied ticket, meaning a logout, is handled; a new non-empty ticket is ignored
        /// here because login success arrives through OnRepairConnectAuthenticated.
        /// </summary>
        private void RepairConnectService_SessionTicketChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(RepairConnectService.SessionTicket))
                RootWorkItem.Invoke(new Action(() => OnRepairConnectLogout()));
        }

        /// <summary>
        /// The freeze frames are not read from the module again; the stored list is passed back so
        /// the view renders it again.
        /// </summary>
        private void XvdsClient_UnitTypeChanged(object sender, UnitTypeChangedEventArgs e)
        {
            RootWorkItem.Invoke(new Action(() => IFaultView.ShowFreezeFrameData(freezeFrames)));
        }

        /// <summary>
        /// First call for a fault code builds the whole offline section; on later activations only
        /// the freeze frames are read again and the title, description and tips stay as first
        /// shown. The task dialog opened here is left open for LoadOnlineData to hide or reuse.
        /// </summary>
        private void LoadOfflineData()
        {
            if (IFaultView.OfflineDataLoaded)
            {
                TaskDialogService.Show(Strings.RefreshingFreezeFrameData);
                freezeFrames = GetFreezeFrameData(FaultCode);
                IFaultView.ShowFreezeFrameData(freezeFrames);
            }
            else
            {
                // Marked loaded before any module call, so an exception below still leaves this
                // path marked done for the next activation.
                IFaultView.OfflineDataLoaded = true;
                TaskDialogService.Show(Strings.RepairConnectLoadingFaultInformation);

                var builder = new StringBuilder();
                // Without a flash code the title leads with the id, e.g. module "Engine", IdType
                // "SPN", Id "100", Fmi "3" gives "Engine: SPN 100, <Fmi label> 3"; with flash code
                // "23" it becomes "Engine: <FaultCode label> 23, SPN 100, <Fmi label> 3".
                if (string.IsNullOrEmpty(FaultCode.FlashCode.Value))
                {
                    builder.AppendFormat("{0}: {1} {2}", FaultCode.Module.Name, FaultCode.IdType.Value, FaultCode.Id.Value);
                    if (!string.IsNullOrEmpty(FaultCode.Fmi.Value))
                        builder.AppendFormat(", {0} {1}", Strings.Fmi, FaultCode.Fmi.Value);
                }
                else
                {
                    builder.AppendFormat("{0}: {1} {2}", FaultCode.Module.Name, Strings.FaultCode, FaultCode.FlashCode.Value);
                    if (!string.IsNullOrEmpty(FaultCode.Id.Value))
                        builder.AppendFormat(", {0} {1}", FaultCode.IdType.Value, FaultCode.Id.Value);
                    if (!string.IsNullOrEmpty(FaultCode.Fmi.Value))
                        builder.AppendFormat(", {0} {1}", Strings.Fmi, FaultCode.Fmi.Value);
                }
                IFaultView.FaultTitleId = builder.ToString();
                IFaultView.FaultTitleDescription = FaultCode.Description;

                // Uses the module's own text when it answers, else fields of the fault code, and
                // then applies the RepairConnect stylesheet before display.
                string description = BuildHtmlFaultDescription();
                string html = RepairConnectService.ApplyCss(description);
                IFaultView.ShowFaultDescription(html);

                // Tips are wrapped in an html element only when present; a null or empty value is
                // passed to the view unchanged.
                string tips = FaultCode.GetCodeTips();
                if (!string.IsNullOrEmpty(tips))
                    tips = string.Format("<html>{0}</html>", tips);
                IFaultView.ShowCodeTips(tips);

                freezeFrames = GetFreezeFrameData(FaultCode);
                IFaultView.ShowFreezeFrameData(freezeFrames);
            }
        }

        /// <summary>
        /// Decides how far the online chain must go. Already loaded: just close the dialog left by
        /// LoadOfflineData. Earlier error for this fault code: close it and stop. No session
        /// ticket: open login. Otherwise go straight to vehicle identification.
        /// </summary>
        private void LoadOnlineData()
        {
            if (IFaultView.OnlineDataLoaded)
            {
                TaskDialogService.Hide();
            }
            else
            {
                if (errorLoadingOnlineData)
                {
                    TaskDialogService.Hide();
                    return;
                }

                // The login screen gets OnRepairConnectAuthenticated as its callback, which
                // continues with IdentifyVehicle after a successful login.
                if (string.IsNullOrEmpty(RepairConnectService.SessionTicket))
                {
                    ApplicationController.NavigateTo("RepairConnectLogin", new Action(OnRepairConnectAuthenticated));
                    // Stored credentials start a login through the login presenter only once; the
                    // task dialog stays open while that runs. Otherwise the dialog is closed and
                    // the user logs in on the screen.
                    if (!string.IsNullOrEmpty(RepairConnectSettings.Username) &&
                        !string.IsNullOrEmpty(RepairConnectSettings.Password) &&
                        !authenticateOneShot)
                    {
                        authenticateOneShot = true;
                        var presenter = RootWorkItem.Items.Get<RepairConnectLoginPresenter>("presenter:RepairConnectLogin");
                        presenter.BeginLogin(RepairConnectSettings.Username, RepairConnectSettings.Password);
                    }
                    else
                    {
                        TaskDialogService.Hide();
                    }
                }
                else
                {
                    IdentifyVehicle();
                }
            }
        }

        /// <summary>
        /// Screen form of the fault description; shares GetFaultDescriptionKeyValuePairs with
        /// BuildPlainFaultDescription, which feeds the printed report.
        /// </summary>
        private string BuildHtmlFaultDescription()
        {
            var values = GetFaultDescriptionKeyValuePairs();
            var description = GetHtmlFaultDescription(values);
            return description;
        }

        private string BuildPlainFaultDescription()
        {
            var values = GetFaultDescriptionKeyValuePairs();
            var description = GetPlainTextFaultDescription(values);
            return description;
        }

        /// <summary>
        /// Asks the module for a text description of the fault. The buffer is seeded with
        /// "GroupId§FaultId§Key" and the command is expected to replace it with lines of "Name:
        /// value". A non-Ok result, an empty buffer or a buffer still equal to the seed falls back
        /// to BuildFaultDescriptionFromFaultCode.
        /// </summary>
        private List<KeyValuePair<string, string>> GetFaultDescriptionKeyValuePairs()
        {
            var buffer = new StringBuilder(1024);

            var faultData = FaultCode.FaultData;
            var bufferLength = 0;

            var header = string.Format("{0}§{1}§{2}", FaultCode.GroupId, FaultCode.FaultId, FaultCode.Key);
            buffer.Insert(0, header);

            var result = FaultCode.Module.RunVehicleAppCommand(VehicleAppCommand.GetFaultDescription, buffer, faultData, ref bufferLength);
            var faultInfo = buffer.ToString();

            if (result != XvdsResult.Ok || faultInfo.Length == 0 || faultInfo == header)
                return BuildFaultDescriptionFromFaultCode();

            // CRLF is folded to CR so that lines ending in CRLF or in CR alone both split on a
            // single character.
            faultInfo = faultInfo.Replace("\r\n", "\r");
            var nameValuePairs = faultInfo.Split(new[] { '\r' });

            var values = new List<KeyValuePair<string, string>>();
            foreach (string nameValuePair in nameValuePairs)
            {
                // Only the first colon splits; "Time: 12:30" gives name "Time:" and value "12:30".
                // Lines with no colon are dropped.
                int colonIndex = nameValuePair.IndexOf(':');
                if (colonIndex != -1)
                {
                    // The name keeps its colon, which is what makes the formatters treat it as a
                    // descriptor and not add another colon. The value starts two characters after
                    // the colon: "Fault: Low oil" has colonIndex 5, so the value is read from
                    // index 7, "Low oil"; "Status:" is only 7 long, 8 > 7, so its value is empty.
                    string name = nameValuePair.Substring(0, colonIndex + 1).Trim();
                    string value = colonIndex + 2 <= nameValuePair.Length
                                       ? nameValuePair.Substring(colonIndex + 2, nameValuePair.Length - colonIndex - 2).Trim()
                                       : string.Empty;
                    values.Add(new KeyValuePair<string, string>(name, value));
                }
            }
            return values;
        }

        /// <summary>
        /// Fallback description built from fields of the fault code. The Fault entry is always
        /// first and the associated parameter entry always last; each entry in between is added
        /// only when its value is non-empty. These keys carry no colon, so the formatters add one.
        /// </summary>
        private List<KeyValuePair<string, string>> BuildFaultDescriptionFromFaultCode()
        {
            var values = new List<KeyValuePair<string, string>>();
            values.Add(new KeyValuePair<string, string>(Strings.Fault, FaultCode.Description));
            if (!string.IsNullOrEmpty(FaultCode.FmiDescription.Value))
                values.Add(new KeyValuePair<string, string>(Strings.FmiDescription, FaultCode.FmiDescription.Value));
            if (!string.IsNullOrEmpty(FaultCode.Fmi.Value))
                values.Add(new KeyValuePair<string, string>(Strings.Fmi, FaultCode.Fmi.Value));
            if (!string.IsNullOrEmpty(FaultCode.Id.Value))
                values.Add(new KeyValuePair<string, string>(FaultCode.IdType.Value, FaultCode.Id.Value));
            if (!string.IsNullOrEmpty(FaultCode.FlashCode.Value))
                values.Add(new KeyValuePair<string, string>(Strings.FlashCode, FaultCode.FlashCode.Value));
            if (!string.IsNullOrEmpty(FaultCode.ReportingEcuSourceAddress.Value))
                values.Add(new KeyValuePair<string, string>(Strings.SourceAddress, FaultCode.ReportingEcuSourceAddress.Value));
            if (!string.IsNullOrEmpty(FaultCode.ReportingEcuProtocol.Value))
            {
                // The reporting protocol is stored as a number and shown by its Protocol enum
                // name; a non-numeric value makes Convert.ToInt32 throw a FormatException.
                var protocol = (Protocol) Convert.ToInt32(FaultCode.ReportingEcuProtocol.Value, CultureInfo.InvariantCulture);
                values.Add(new KeyValuePair<string, string>(Strings.Protocol, protocol.ToString()));
            }
            if (!string.IsNullOrEmpty(FaultCode.Group.Value))
                values.Add(new KeyValuePair<string, string>(Strings.FaultGroup, FaultCode.Group.Value));
            if (!string.IsNullOrEmpty(FaultCode.Ftb.Value))
                values.Add(new KeyValuePair<string, string>(Strings.Ftb, FaultCode.Ftb.Value));
            if (!string.IsNullOrEmpty(FaultCode.FtbDescription.Value))
                values.Add(new KeyValuePair<string, string>(Strings.FtbDescription, FaultCode.FtbDescription.Value));
            if (!string.IsNullOrEmpty(FaultCode.Status.Value))
                values.Add(new KeyValuePair<string, string>(Strings.Status, FaultCode.Status.Value));
            if (!string.IsNullOrEmpty(FaultCode.Occurrences.Value))
                values.Add(new KeyValuePair<string, string>(Strings.Occurrences, FaultCode.Occurrences.Value));
            // Only the first associated datapoint is shown; with none, the entry still appears
            // with the None text.
            if (FaultCode.AssociatedDatapoints.Length > 0)
                values.Add(new KeyValuePair<string, string>(Strings.AssociatedParameter, FaultCode.AssociatedDatapoints[0].LongDescription));
            else
                values.Add(new KeyValuePair<string, string>(Strings.AssociatedParameter, Strings.None));

            return values;
        }

        /// <summary>
        /// Keys ending in ":" come from the module and are printed as they are, e.g.
        /// "&lt;b&gt;Fault:&lt;/b&gt; Low oil&lt;br&gt;"; other keys, including null, get a colon,
        /// e.g. key "SPN" value "100" gives "&lt;b&gt;SPN:&lt;/b&gt; 100&lt;br&gt;". Everything
        /// sits inside one span with font-size 22.
        /// </summary>
        private string GetHtmlFaultDescription(List<KeyValuePair<string, string>> keyValuePairs)
        {
            var fieldFormat = "<b>{0}:</b> {1}<br>";
            var descriptorFormat = "<b>{0}</b> {1}<br>";
            var builder = new StringBuilder();

            builder.Append("<span style=\"font-size: 22;\">");
            foreach (var pair in keyValuePairs)
            {
                if (pair.Key != null && pair.Key.EndsWith(":"))
                    builder.AppendFormat(descriptorFormat, pair.Key, pair.Value);
                else
                    builder.AppendFormat(fieldFormat, pair.Key, pair.Value);
            }
            builder.Append("</span>");
            return builder.ToString();
        }

        /// <summary>
        /// Same colon rule as the HTML form, one pair per line, with no markup, for the printed
        /// FaultInfoReport.
        /// </summary>
        private string GetPlainTextFaultDescription(List<KeyValuePair<string, string>> keyValuePairs)
        {
            var fieldFormat = "{0}: {1}";
            var descriptorFormat = "{0} {1}";
            var builder = new StringBuilder();

            foreach (var pair in keyValuePairs)
            {
                if (pair.Key != null && pair.Key.EndsWith(":"))
                    builder.AppendFormat(descriptorFormat, pair.Key, pair.Value);
                else
                    builder.AppendFormat(fieldFormat, pair.Key, pair.Value);
                builder.AppendLine();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Translates the fault into the query RepairConnect expects. It starts from the physical
        /// module's protocol and EcuId and parses Id and Fmi as numbers. Reporting-ECU fields from
        /// the fault override them when they parse, and UpdateRepairConnectFaultBasedOnProtocol
        /// then fills the protocol-specific fields.
        /// </summary>
        private RepairConnectFault BuildRepairConnectFault()
        {
            var fault = new RepairConnectFault();

            var protocol = FaultCode.Module.Protocol;
            var ecuId = FaultCode.Module.EcuId;

            int spn;
            ParseHelper.TryParse(FaultCode.Id.Value, out spn);

            int fmi;
            ParseHelper.TryParse(FaultCode.Fmi.Value, out fmi);

            // Additional Processing for OBDII modules
            if (FaultCode.Module.ModuleId == ObdIIModuleId &&
                FaultCode.Module.Protocol == Protocol.Iso &&
                FaultCode.Module.EcuId == 128 &&
                string.Compare(FaultCode.IdType.Value, "SPN", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // This OBDII case is then sent as J1939 with source address 0, because Sae maps to
                // J1939 with Sa = ecuId in the final switch.
                protocol = Protocol.Sae;
                ecuId = 0;
            }

            // Use the reporting module protocol and address, if available
            var rcProtocol = RepairConnectProtocol.Unknown;
            int tmp;
            // The reporting ECU protocol wins; the RepairConnect protocol value is only consulted
            // when the reporting protocol is empty or does not parse.
            if (!string.IsNullOrEmpty(FaultCode.ReportingEcuProtocol.Value) &&
                ParseHelper.TryParse(FaultCode.ReportingEcuProtocol.Value, out tmp))
            {
                protocol = (Protocol) tmp;
            }
            else if (!string.IsNullOrEmpty(FaultCode.RepairConnectProtocol.Value) &&
                     ParseHelper.TryParse(FaultCode.RepairConnectProtocol.Value, out tmp))
            {
                rcProtocol = (RepairConnectProtocol) tmp;
                switch (rcProtocol)
                {
                    case RepairConnectProtocol.Unknown:
                        // Using physical module protocol
                        break;
                    case RepairConnectProtocol.J1939:
                        protocol = Protocol.Sae;
                        break;
                    case RepairConnectProtocol.ObdII:
                        protocol = Protocol.ObdIISae;
                        break;
                    case RepairConnectProtocol.J1587:
                        protocol = Protocol.Iso;
                        break;
                    case RepairConnectProtocol.Generic:
                        // Generic is set on the fault right away, because
                        // UpdateRepairConnectFaultBasedOnProtocol checks fault.Protocol before
                        // looking at the protocol argument.
                        fault.Protocol = RepairConnectProtocol.Generic;
                        break;
                }
            }

            // A parseable reporting source address replaces ecuId in every case, including the 0
            // chosen for the OBDII case above.
            if (!string.IsNullOrEmpty(FaultCode.ReportingEcuSourceAddress.Value) &&
                ParseHelper.TryParse(FaultCode.ReportingEcuSourceAddress.Value, out tmp))
            {
                ecuId = tmp;
            }

            UpdateRepairConnectFaultBasedOnProtocol(protocol, fault, ecuId, spn, fmi, FaultCode.IdType.Value);

            return fault;
        }

        /// <summary>
        /// A fault already marked Generic, or any fault whose id type is exactly "OEM" in any case,
        /// is sent as Generic with the raw Id text. Otherwise the protocol chooses the fields to
        /// fill. None, and any protocol not listed, leave the fault without protocol fields.
        /// </summary>
        private void UpdateRepairConnectFaultBasedOnProtocol(Protocol protocol, RepairConnectFault fault, int ecuId, int spn, int fmi, string idType)
        {
            if (fault.Protocol == RepairConnectProtocol.Generic || string.Compare(idType, "OEM", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fault.Protocol = RepairConnectProtocol.Generic;
                fault.Oem = FaultCode.Id.Value;
                return;
            }

            switch (protocol)
            {
                case Protocol.None:
                    return;
                case Protocol.Sae:
                    // Exact "OEM" was handled above, so this catches longer Sae id types beginning
                    // with OEM; these are sent as Generic using the parsed number, not the raw Id
                    // text.
                    if (!string.IsNullOrEmpty(idType) && idType.StartsWith("OEM", StringComparison.OrdinalIgnoreCase))
                    {
                        fault.Protocol = RepairConnectProtocol.Generic;
                        fault.Oem = spn.ToString();
                    }
                    else
                    {
                        fault.Protocol = RepairConnectProtocol.J1939;
                        fault.Sa = ecuId;
                        fault.Spn = spn;
                        fault.Fmi = fmi;
                    }
                    return;
                case Protocol.ObdIISae:
                case Protocol.ObdIIKwp:
                case Protocol.ObdIIIso:
                case Protocol.ObdIIPwm:
                case Protocol.ObdIIVpw:
                case Protocol.EOBD:
                case Protocol.EOBDJ1850:
                case Protocol.SCR:
                    fault.Protocol = RepairConnectProtocol.ObdII;
                    // Only a 5-character id is split, e.g. "P0301" gives SystemId "P" and
                    // TroubleCode "0301"; any other length leaves both unset.
                    if (!string.IsNullOrEmpty(FaultCode.Id.Value) && FaultCode.Id.Value.Length == 5)
                    {
                        fault.SystemId = FaultCode.Id.Value.Substring(0, 1);
                        fault.TroubleCode = FaultCode.Id.Value.Substring(1);
                    }
                    return;
                case Protocol.Iso:
                    fault.Protocol = RepairConnectProtocol.J1587;
                    fault.Mid = ecuId;
                    int val;
                    // A non-numeric id is sent as PidOrSid -1.
                    if (ParseHelper.TryParse(FaultCode.Id.Value, out val))
                        fault.PidOrSid = val;
                    else
                        fault.PidOrSid = -1;
                    fault.IsPid = FaultCode.IsPid;
                    fault.Fmi = fmi;
                    return;
            }
        }

        /// <summary>
        /// Reads freeze frames for a fault from its module and returns them as a list, empty when
        /// there are none. Modules answer in one of two styles, chosen by whether the first count
        /// query reports data. A category id that the module does not know is skipped without
        /// ending the search. Datapoints are requested with Hidden and NotAvailable as the filter.
        /// </summary>
        public static IList<FreezeFrame> GetFreezeFrameData(FaultCode faultCode)
        {
            if (faultCode == null)
                throw new ArgumentNullException("faultCode");

            bool isFreezeFramePresent = false;
            // Reply buffer for both query styles; it is reused without clearing between calls.
            byte[] buffer = new byte[16];
            var bufferLength = (short) buffer.Length;
            var freezeFrames = new List<FreezeFrame>();

            // First check to see if there is freezeframe data available
            var contextString = new StringBuilder();
            contextString.AppendFormat("{0}§{1}§{2}", faultCode.GroupId, faultCode.FaultId, faultCode.Key);
            faultCode.Module.RunVehicleAppCommand(VehicleAppCommand.GetFaultSubcategoryCount, contextString, buffer, ref bufferLength, ref isFreezeFramePresent);

            const DatapointAttributes filterAttributes = DatapointAttributes.Hidden | DatapointAttributes.NotAvailable;

            // Count-style modules put a 4-byte category id in the buffer, read with BitConverter
            // in machine byte order, so this path yields at most one freeze frame.
            if (isFreezeFramePresent && bufferLength > 0)
            {
                // We are using a module that returns subcategory id only
                int subCategoryId = BitConverter.ToInt32(buffer, 0);
                var category = faultCode.Module.GetCategoryById(subCategoryId);
                if (category != null)
                {
                    var freezeFrame = new FreezeFrame
                                          {
                                              Category = category,
                                              Datapoints = category.GetDatapoints(filterAttributes)
                                          };
                    freezeFrames.Add(freezeFrame);
                }
            }
            else
            {
                // We are using a module that returns the subcategory name and ID
                int start = 0;
                // Index-style modules are asked for entry 0, then 1, 2, and so on by appending
                // "§n" to the context, e.g. "GroupId§FaultId§Key§0". The loop ends at the first
                // reply that reports no data or zero length.
                var query = new StringBuilder(contextString.ToString());
                query.AppendFormat("§{0}", start);
                faultCode.Module.RunVehicleAppCommand(VehicleAppCommand.GetFaultSubcategory, query, buffer, ref bufferLength, ref isFreezeFramePresent);
                while (isFreezeFramePresent && bufferLength > 0)
                {
                    // In this style the category id is the first byte of the reply.
                    int subCategoryId = buffer[0];
                    var category = faultCode.Module.GetCategoryById(subCategoryId);
                    if (category != null)
                    {
                        var freezeFrame = new FreezeFrame
                                              {
                                                  Category = category,
                                                  CategoryText = query.ToString(),
                                                  Datapoints = category.GetDatapoints(filterAttributes)
                                              };
                        freezeFrames.Add(freezeFrame);
                    }
                    query = new StringBuilder(contextString.ToString());
                    query.AppendFormat("§{0}", ++start);
                    faultCode.Module.RunVehicleAppCommand(VehicleAppCommand.GetFaultSubcategory, query, buffer, ref bufferLength, ref isFreezeFramePresent);
                }
            }
            return freezeFrames;
        }

        /// <summary>
        /// Called by the print service when printing starts; freezeFrames is whatever
        /// LoadOfflineData last read and may be null if offline data was never loaded for this
        /// fault code.
        /// </summary>
        private IReport GetReport()
        {
            var faultText = BuildPlainFaultDescription();
            return new FaultInfoReport
                       {
                           FaultText = faultText,
                           FreezeFrame = freezeFrames,
                           Owner = OwnerSettings.Owner,
                           VehicleId = ModuleService.VehicleId,
                           VehicleInfo = ModuleService.GetVehicleInfoDatapoints(),
                           Vin = ModuleService.Vin
                       };
        }

        /// <summary>
        /// The view builds the code tips report itself.
        /// </summary>
        private IReport GetCodeTipsReport()
        {
            return IFaultView.GetCodeTipsReport();
        }

        /// <summary>
        /// Pool-thread step of the online chain that sends the fault built in
        /// OnRepairConnectVehicleIdentified. It queries only the first engine's first ECM of the
        /// identified vehicle. Any exception, including one from a missing engine or ECM, is caught
        /// and handed to GetFaultCodeDetailsComplete through Invoke together with the result.
        /// </summary>
        private void GetFaultCodeDetailsThread(object state)
        {
            var fault = (RepairConnectFault) state;
            IList<FaultCodeDetail> faultCodeDetails = null;
            Exception exception = null;
            try
            {
                var firstEngine = RepairConnectService.Vehicle.Engines[0];
                var firstEngineEcu = firstEngine.Ecms.EcmList[0];
                faultCodeDetails = RepairConnectService.GetFaultCodeDetails(firstEngineEcu, fault);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            RootWorkItem.Invoke(new Action(() => GetFaultCodeDetailsComplete(faultCodeDetails, exception)));
        }

        /// <summary>
        /// Finishes the details lookup. With at least one detail, the first one is kept and the
        /// bulk load starts. An empty result or an exception sets errorLoadingOnlineData so
        /// reactivation does not retry on its own. WebException shows a fixed could-not-connect
        /// message; other errors show their own message.
        /// </summary>
        private void GetFaultCodeDetailsComplete(IList<FaultCodeDetail> faultCodeDetails, Exception exception)
        {
            if (exception == null)
            {
                if (faultCodeDetails.Count > 0)
                {
                    TaskDialogService.Show(Strings.RepairConnectLoadingComponents);
                    // The field is set before the worker is queued, because
                    // LoadRenrizoDataThread reads it.
                    faultCodeDetail = faultCodeDetails[0];
                    ThreadPool.QueueUserWorkItem(LoadRenrizoDataThread);
                }
                else
                {
                    errorLoadingOnlineData = true;
                    TaskDialogService.Hide();

                    // Retry calls OnRepairConnectVehicleIdentified directly, so it builds the
                    // fault again and repeats the lookup without passing through LoadOnlineData
                    // and its error check.
                    var options = new RepairConnectMessageOptions
                                      {
                                          Button1Action = OnRepairConnectVehicleIdentified,
                                          Button1Text = Strings.Retry,
                                          Message = Strings.RepairConnectFaultInformationNotFound
                                      };
                    ApplicationController.NavigateTo("RepairConnectMessage", options);
                }
            }
            else
            {
                errorLoadingOnlineData = true;
                TaskDialogService.Hide();
                if (exception is WebException)
                    MessageDialogService.ShowDialog(Strings.RepairConnectCouldNotConnect);
                else
                    MessageDialogService.ShowDialog(exception.Message);
            }
        }

        /// <summary>
        /// Runs on the LoadRenrizoDataThread worker. The RepairConnect description is appended
        /// after the module-based description so both appear on one page. A fault code value found
        /// in the returned HTML replaces the title, e.g. "Engine: &lt;FaultCode label&gt; 1234, SPN
        /// 100, FMI 3".
        /// </summary>
        private void LoadDescriptionData()
        {
            string desc = RepairConnectService.GetDescription(faultCodeDetail.Id);
            string faultCodeValue = ParseFaultCodeValue(desc);
            string head = BuildHtmlFaultDescription();
            string content = head + desc;
            string html = RepairConnectService.ApplyCss(content);

            RootWorkItem.Invoke(new Action(() =>
                                {
                                    if (!string.IsNullOrEmpty(faultCodeValue))
                                    {
                                        IFaultView.FaultTitleId =
                                            string.Format("{0}: {1} {2}, {3} {4}, FMI {5}", FaultCode.Module.Name, Strings.FaultCode, faultCodeValue, FaultCode.IdType.Value, FaultCode.Id.Value, FaultCode.Fmi.Value);
                                    }
                                    IFaultView.ShowFaultDescription(html);
                                }));
        }

        /// <summary>
        /// One menu item per component, tagged with the component. OnTestSelected tells the two
        /// kinds apart by text prefix, so this format must begin with the component prefix text.
        /// </summary>
        private List<SelectableItem> LoadComponentTestingSteps(List<Component> components)
        {
            var items = new List<SelectableItem>();
            foreach (var component in components)
            {
                var item = new SelectableItem
                               {
                                   Tag = component,
                                   Text = string.Format(Strings.RepairConnectComponentTestItemFormat, component.Name)
                               };
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Same as the component list, but this format must begin with the trouble code prefix text
        /// that OnTestSelected checks.
        /// </summary>
        private List<SelectableItem> LoadTroubleCodeTestingSteps(List<Component> components)
        {
            var items = new List<SelectableItem>();
            foreach (var component in components)
            {
                var item = new SelectableItem
                               {
                                   Tag = component,
                                   Text = string.Format(Strings.RepairConnectTroubleCodeTestItemFormat, component.Name)
                               };
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Pulls the fault code value out of description HTML by looking, case-insensitively, for
        /// the first marker and then for the second one. The value is the run of letters and digits
        /// starting at the fixed offset past the marker. Null is returned for empty HTML or when
        /// neither marker is found, and an empty string when the first character there is not a
        /// letter or digit.
        /// </summary>
        private static string ParseFaultCodeValue(string html)
        {
            if (!string.IsNullOrEmpty(html))
            {
                int start = html.IndexOf(InvariantStrings.RepairConnectFaultCodeDescriptor1, StringComparison.OrdinalIgnoreCase);
                if (start != -1)
                {
                    // The offset is counted from where the marker begins, not from where it ends.
                    start += 11;
                }
                else
                {
                    start = html.IndexOf(InvariantStrings.RepairConnectFaultCodeDescriptor2, StringComparison.OrdinalIgnoreCase);
                    if (start != -1)
                        start += 12;
                }
                var builder = new StringBuilder();
                if (start != -1)
                {
                    var c = html[start];
                    // Reading stops at the first character that is not a letter or digit, so
                    // punctuation or markup ends the value.
                    while (!char.IsWhiteSpace(c) && char.IsLetterOrDigit(c))
                    {
                        builder.Append(c);
                        c = html[++start];
                    }
                    return builder.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Runs through Invoke. With no items a stylised no-information page is shown; otherwise a
        /// menu whose selection goes to OnTestSelected.
        /// </summary>
        private void ShowTestingItems(List<SelectableItem> testItems)
        {
            if (testItems.Count == 0)
            {
                var html = RepairConnectService.ApplyCss(Strings.RepairConnectNoTestingInformationBody);
                ApplicationController.NavigateTo("RepairConnectTestingData", html);
            }
            else
            {
                var options = new RepairConnectMenuOptions
                                  {
                                      Items = testItems,
                                      OnItemSelected = OnTestSelected
                                  };
                ApplicationController.NavigateTo("RepairConnectTestingMenu", options);
            }
        }

        /// <summary>
        /// Runs on the worker thread. RepairConnectService.Component is switched to each component
        /// before its specification is fetched, and the results are joined with line breaks,
        /// written as one HTML file and shown through Invoke.
        /// </summary>
        private void LoadSpecificationData(List<Component> components)
        {
            var builder = new StringBuilder();
            var dataAvailable = true;
            foreach (var component in components)
            {
                RepairConnectService.Component = component;
                var spec = RepairConnectService.GetSpecification(faultCodeDetail.Id);
                builder.AppendLine(spec);
            }

            // AppendLine adds a line break even for an empty specification, so the no-specs body
            // and dataAvailable = false are used only when there are no components; one component
            // returning "" still yields a page with dataAvailable true.
            if (builder.Length == 0)
            {
                builder.Append(Strings.RepairConnectNoSpecsInformationBody);
                dataAvailable = false;
            }

            var html = RepairConnectService.ApplyCss(builder.ToString());
            var uri = new Uri(Path.GetFullPath(SpecificationsPath));
            // The file path is taken from the Uri built on the full path, the file is overwritten,
            // and it is written with Encoding.Default.
            using (var writer = new StreamWriter(uri.AbsolutePath, false, Encoding.Default))
                writer.WriteLine(html);

            RootWorkItem.Invoke(new Action(() => IFaultView.ShowSpecificationData(uri, dataAvailable)));
        }

        /// <summary>
        /// One entry covers every system diagram; it is not tied to a component. SubText shows the
        /// image count only when there is more than one image, and the list is empty when the
        /// service returns nothing or no images are found.
        /// </summary>
        private List<SelectableItem> LoadSystemWiringDiagramItems()
        {
            var items = new List<SelectableItem>();
            var wires = RepairConnectService.GetWiringParents();
            if (!string.IsNullOrEmpty(wires))
            {
                var imageItems = ImageHelper.GetImageItems(wires);
                if (imageItems != null && imageItems.Count > 0)
                {
                    var item = new RepairConnectImageSet
                                   {
                                       ImageItems = imageItems,
                                       ImageType = RepairConnectImageType.SystemDiagram,
                                       SubText = imageItems.Count > 1 ? string.Format(Strings.RepairConnectImagesFormat, imageItems.Count) : null,
                                       Tag = imageItems,
                                       Text = Strings.RepairConnectWiringSystemDiagrams
                                   };
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// One entry per component that has component wiring images; the service's Component is set
        /// before each call, which takes no component argument.
        /// </summary>
        private List<SelectableItem> LoadComponentWiringDiagramItems(List<Component> components)
        {
            var items = new List<SelectableItem>();
            foreach (var component in components)
            {
                RepairConnectService.Component = component;
                var wires = RepairConnectService.GetWiringComponent();
                if (!string.IsNullOrEmpty(wires))
                {
                    var imageItems = ImageHelper.GetImageItems(wires);
                    if (imageItems != null && imageItems.Count > 0)
                    {
                        var item = new RepairConnectImageSet
                                       {
                                           Component = component,
                                           ImageItems = imageItems,
                                           ImageType = RepairConnectImageType.ComponentDiagram,
                                           SubText = imageItems.Count > 1 ? string.Format(Strings.RepairConnectImagesFormat, imageItems.Count) : null,
                                           Tag = imageItems,
                                           Text = string.Format(Strings.RepairConnectWiringItemFormat, component.Name)
                                       };
                        items.Add(item);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// One entry per component with connector images for the current fault detail; components
        /// with none are left out.
        /// </summary>
        private List<SelectableItem> LoadConnectorImageItems(List<Component> components)
        {
            var items = new List<SelectableItem>();
            foreach (var component in components)
            {
                RepairConnectService.Component = component;
                var wires = RepairConnectService.GetConnector(faultCodeDetail.Id);
                if (!string.IsNullOrEmpty(wires))
                {
                    var imageItems = ImageHelper.GetImageItems(wires);
                    if (imageItems != null && imageItems.Count > 0)
                    {
                        var item = new RepairConnectImageSet
                                       {
                                           Component = component,
                                           ImageItems = imageItems,
                                           ImageType = RepairConnectImageType.Connector,
                                           SubText = imageItems.Count > 1 ? string.Format(Strings.RepairConnectImagesFormat, imageItems.Count) : null,
                                           Tag = imageItems,
                                           Text = string.Format(Strings.RepairConnectConnectorItemFormat, component.Name)
                                       };
                        items.Add(item);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// One entry per component with locator images; unlike the other image sets, Tag holds the
        /// raw HTML and no image count subtext is set.
        /// </summary>
        private List<SelectableItem> LoadLocatorImageItems(List<Component> components)
        {
            var items = new List<SelectableItem>();
            foreach (var component in components)
            {
                RepairConnectService.Component = component;
                var wires = RepairConnectService.GetLocator(faultCodeDetail.Id);
                if (!string.IsNullOrEmpty(wires))
                {
                    // Locator is the only one where Repair Connect does not do the image replacement,
                    // we have to call the helper method to do it ourselves
                    var imageItems = ImageHelper.GetImageItemsFromHtml(wires);
                    if (imageItems != null && imageItems.Count > 0)
                    {
                        var item = new RepairConnectImageSet
                                       {
                                           Component = component,
                                           ImageItems = imageItems,
                                           ImageType = RepairConnectImageType.Locator,
                                           Tag = wires,
                                           Text = string.Format(Strings.RepairConnectLocatorItemFormat, component.Name)
                                       };

                        items.Add(item);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Runs on the worker thread. Every component gets a menu item without checking whether
        /// data exists; that is fetched only on selection by GetRemoveInstallThread. Navigation
        /// goes through Invoke.
        /// </summary>
        private void LoadRemoveInstallData(List<Component> components)
        {
            var items = new List<SelectableItem>();
            foreach (var component in components)
            {
                var item = new SelectableItem
                               {
                                   Tag = component,
                                   Text = string.Format(Strings.RepairConnectRemoveInstallItemFormat, component.Name)
                               };
                items.Add(item);
            }

            if (items.Count == 0)
            {
                var html = RepairConnectService.ApplyCss(Strings.RepairConnectNoRemoveInstallInformationBody);
                RootWorkItem.Invoke(new Action(() => ApplicationController.NavigateTo("RepairConnectRemoveInstallData", html)));
            }
            else
            {
                var options = new RepairConnectMenuOptions
                                  {
                                      Items = items,
                                      OnItemSelected = OnRemoveInstallSelected
                                  };
                RootWorkItem.Invoke(new Action(() => ApplicationController.NavigateTo("RepairConnectRemoveInstallMenu", options)));
            }
        }

        /// <summary>
        /// Runs through Invoke. With no image sets a stylised no-diagram page is shown; otherwise a
        /// menu whose selection goes to OnImageSelected.
        /// </summary>
        private void ShowImageItems(List<SelectableItem> imageItems)
        {
            if (imageItems.Count == 0)
            {
                var html = RepairConnectService.ApplyCss(Strings.RepairConnectNoDiagramInformationBody);
                ApplicationController.NavigateTo("RepairConnectImageData", html);
            }
            else
            {
                var options = new RepairConnectMenuOptions
                                  {
                                      Items = imageItems,
                                      OnItemSelected = OnImageSelected
                                  };
                ApplicationController.NavigateTo("RepairConnectImageMenu", options);
            }
        }

        /// <summary>
        /// This runs on a pool thread, and each UI step is sent through Invoke. The first exception
        /// skips all remaining sections and is reported once in LoadRenrizoDataComplete.
        /// </summary>
        private void LoadRenrizoDataThread(object state)
        {
            Exception exception = null;
            try
            {
                // Components are fetched once and shared by every section below. Sections run in a
                // fixed order, and each one first updates the dialog text. Afterwards
                // RepairConnectService.Component is left set to the last component used by the
                // last per-component call.
                var components = RepairConnectService.GetComponents(faultCodeDetail.Id);

                RootWorkItem.Invoke(new Action(() => TaskDialogService.Show(Strings.RepairConnectLoadingTroubleCodeDescription)));
                LoadDescriptionData();

                RootWorkItem.Invoke(new Action(() => TaskDialogService.Show(Strings.RepairConnectLoadingTroubleCodeTestingSteps)));
                var dtcSteps = LoadTroubleCodeTestingSteps(components);

                RootWorkItem.Invoke(new Action(() => TaskDialogService.Show(Strings.RepairConnectLoadingComponentTestingSteps)));
                var componentSteps = LoadComponentTestingSteps(components);

                // Trouble code items come first in the testing menu, then component items.
                var testItems = new List<SelectableItem>();
                testItems.AddRange(dtcSteps);
                testItems.AddRange(componentSteps);

                RootWorkItem.Invoke(new Action(() => ShowTestingItems(testItems)));

                RootWorkItem.Invoke(new Action(() => TaskDialogService.Show(Strings.RepairConnectLoadingSpecifications)));
                LoadSpecificationData(components);

                RootWorkItem.Invoke(new Action(() => TaskDialogService.Show(Strings.RepairConnectLoadingDiagrams)));
                var systemDiagrams = LoadSystemWiringDiagramItems();
                var componentDiagrams = LoadComponentWiringDiagramItems(components);
                var connectors = LoadConnectorImageItems(components);
                var locators = LoadLocatorImageItems(components);

                // Menu order is system diagrams, component wiring, connectors, then locators.
                var imageItems = new List<SelectableItem>();
                imageItems.AddRange(systemDiagrams);
                imageItems.AddRange(componentDiagrams);
                imageItems.AddRange(connectors);
                imageItems.AddRange(locators);

                RootWorkItem.Invoke(new Action(() => ShowImageItems(imageItems)));

                RootWorkItem.Invoke(new Action(() => TaskDialogService.Show(Strings.RepairConnectLoadingRemoveInstallInformation)));
                LoadRemoveInstallData(components);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            // Reached on success and on failure; a null exception means every section completed.
            RootWorkItem.Invoke(new Action(() => LoadRenrizoDataComplete(exception)));
        }

        /// <summary>
        /// Closes the dialog and records the outcome. Success marks online data loaded so
        /// reactivation only hides the dialog. Failure clears that flag and sets
        /// errorLoadingOnlineData, so nothing is fetched again until a different fault code is
        /// assigned.
        /// </summary>
        private void LoadRenrizoDataComplete(Exception exception)
        {
            TaskDialogService.Hide();
            if (exception == null)
            {
                IFaultView.OnlineDataLoaded = true;
            }
            else
            {
                IFaultView.OnlineDataLoaded = false;
                errorLoadingOnlineData = true;
                if (exception is WebException)
                    MessageDialogService.ShowDialog(Strings.RepairConnectCouldNotConnect);
                else
                    MessageDialogService.ShowDialog(exception.Message);
            }
        }

        /// <summary>
        /// Only RepairConnectImageSet items open the image screen; the image loaders produce only
        /// that type.
        /// </summary>
        private void OnImageSelected(SelectableItem item)
        {
            if (item != null)
            {
                var imageSet = item as RepairConnectImageSet;
                if (imageSet != null)
                {
                    ApplicationController.NavigateTo("RepairConnectImage", imageSet);
                }
            }
        }

        /// <summary>
        /// Login-screen callback: marks the view authenticated and continues the chain with vehicle
        /// identification.
        /// </summary>
        private void OnRepairConnectAuthenticated()
        {
            IFaultView.Authenticated = true;
            IdentifyVehicle();
        }

        /// <summary>
        /// Clearing OnlineDataLoaded makes the next LoadOnlineData fetch again after a new login;
        /// OnRepairConnectAuthenticated is passed so a successful login resumes the chain.
        /// </summary>
        private void OnRepairConnectLogout()
        {
            IFaultView.Authenticated = false;
            IFaultView.OnlineDataLoaded = false;
            ApplicationController.NavigateTo("RepairConnectLogin", new Action(OnRepairConnectAuthenticated));
        }

        /// <summary>
        /// Opens the lookup screen with OnRepairConnectVehicleIdentified as its callback. A vehicle
        /// already known to the service continues at once. Otherwise a known VIN starts one
        /// automatic decode and keeps the dialog open; with no VIN, or after that one try, the
        /// dialog is closed and the user identifies the vehicle on the screen.
        /// </summary>
        private void IdentifyVehicle()
        {
            string vin = ModuleService.Vin;
            ApplicationController.NavigateTo("RepairConnectLookup", new Action(OnRepairConnectVehicleIdentified));
            if (RepairConnectService.Vehicle == null)
            {
                if (string.IsNullOrEmpty(vin) || decodeVinOneShot)
                {
                    TaskDialogService.Hide();
                }
                else
                {
                    decodeVinOneShot = true;
                    var presenter = RootWorkItem.Items.Get<RepairConnectLookupPresenter>("presenter:RepairConnectLookup");
                    presenter.BeginDecodeVin(vin);
                }
            }
            else
            {
                OnRepairConnectVehicleIdentified();
            }
        }

        /// <summary>
        /// The fault is built on the calling thread; the view update, dialog and queueing of
        /// GetFaultCodeDetailsThread, with the fault as its state, go through Invoke.
        /// </summary>
        private void OnRepairConnectVehicleIdentified()
        {
            var fault = BuildRepairConnectFault();
            RootWorkItem.Invoke(new Action(() =>
                                {
                                    IFaultView.VehicleIdentified = true;
                                    TaskDialogService.Show(Strings.RepairConnectGettingFaultDetails);
                                    ThreadPool.QueueUserWorkItem(GetFaultCodeDetailsThread, fault);
                                }));
        }

        /// <summary>
        /// The service's Component is set before queueing because GetRemoveInstallThread passes
        /// only the fault detail id and relies on that property.
        /// </summary>
        private void OnRemoveInstallSelected(SelectableItem item)
        {
            if (item != null)
            {
                var component = item.Tag as Component;
                if (component != null)
                {
                    TaskDialogService.Show(Strings.RepairConnectGettingRemoveInstallInformation);
                    RepairConnectService.Component = component;
                    ThreadPool.QueueUserWorkItem(GetRemoveInstallThread);
                }
            }
        }

        private void OnTestSelected(SelectableItem item)
        {
            if (item != null)
            {
                var component = item.Tag as Component;
                if (component != null)
                {
                    TaskDialogService.Show(Strings.RepairConnectGettingTestInformation);
                    RepairConnectService.Component = component;
                    // The worker is chosen by the item text's prefix; if neither prefix matches,
                    // nothing is queued and the dialog shown above stays open.
                    if (item.Text.StartsWith(Strings.RepairConnectTroubleCode))
                        ThreadPool.QueueUserWorkItem(GetTroubleCodeTestingStepsThread);
                    else if (item.Text.StartsWith(Strings.RepairConnectComponent))
                        ThreadPool.QueueUserWorkItem(GetComponentTestingStepsThread);
                }
            }
        }

        /// <summary>
        /// Fetches trouble code testing steps on a pool thread for the component set in
        /// OnTestSelected. The HTML file is written inside the Invoke callback, then the testing
        /// screen is opened with its Uri. Empty data shows a no-information message; errors follow
        /// the usual WebException split.
        /// </summary>
        private void GetTroubleCodeTestingStepsThread(object state)
        {
            string data = null;
            Exception exception = null;
            try
            {
                data = RepairConnectService.GetTestingStepsForFaultCode(faultCodeDetail.Id);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            RootWorkItem.Invoke(new Action(() =>
                                {
                                    if (exception == null)
                                    {
                                        if (string.IsNullOrEmpty(data))
                                        {
                                            TaskDialogService.Hide();
                                            MessageDialogService.ShowDialog(Strings.RepairConnectNoTestInformation);
                                        }
                                        else
                                        {
                                            var uri = new Uri(Path.GetFullPath(TroubleCodeTestingStepsPath));
                                            using (var writer = new StreamWriter(uri.AbsolutePath, false, Encoding.Default))
                                                writer.WriteLine(data);
                                            ApplicationController.NavigateTo("RepairConnectTestingData", uri);
                                            TaskDialogService.Hide();
                                        }
                                    }
                                    else
                                    {
                                        TaskDialogService.Hide();
                                        if (exception is WebException)
                                            MessageDialogService.ShowDialog(Strings.RepairConnectCouldNotConnect);
                                        else
                                            MessageDialogService.ShowDialog(exception.Message);
                                    }
                                }));
        }

        /// <summary>
        /// Same flow as GetTroubleCodeTestingStepsThread, but for component testing steps and
        /// written to its own file, so the two pages do not overwrite each other.
        /// </summary>
        private void GetComponentTestingStepsThread(object state)
        {
            string data = null;
            Exception exception = null;
            try
            {
                data = RepairConnectService.GetTestingStepsForComponent(faultCodeDetail.Id);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            RootWorkItem.Invoke(new Action(() =>
                                {
                                    if (exception == null)
                                    {
                                        if (string.IsNullOrEmpty(data))
                                        {
                                            TaskDialogService.Hide();
                                            MessageDialogService.ShowDialog(Strings.RepairConnectNoTestInformation);
                                        }
                                        else
                                        {
                                            var uri = new Uri(Path.GetFullPath(ComponentTestingStepsPath));
                                            using (var writer = new StreamWriter(uri.AbsolutePath, false, Encoding.Default))
                                                writer.WriteLine(data);
                                            ApplicationController.NavigateTo("RepairConnectTestingData", uri);
                                            TaskDialogService.Hide();
                                        }
                                    }
                                    else
                                    {
                                        TaskDialogService.Hide();
                                        if (exception is WebException)
                                            MessageDialogService.ShowDialog(Strings.RepairConnectCouldNotConnect);
                                        else
                                            MessageDialogService.ShowDialog(exception.Message);
                                    }
                                }));
        }

        /// <summary>
        /// Fetches remove/install data for the component set in OnRemoveInstallSelected; the
        /// content is passed to the screen directly, with no file written. Empty data and errors
        /// are reported as in the testing workers.
        /// </summary>
        private void GetRemoveInstallThread(object state)
        {
            string data = null;
            Exception exception = null;
            try
            {
                data = RepairConnectService.GetRemoveInstall(faultCodeDetail.Id);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            RootWorkItem.Invoke(new Action(() =>
                                {
                                    if (exception == null)
                                    {
                                        if (string.IsNullOrEmpty(data))
                                        {
                                            TaskDialogService.Hide();
                                            MessageDialogService.ShowDialog(Strings.RepairConnectNoRemoveInstallInformation);
                                        }
                                        else
                                        {
                                            ApplicationController.NavigateTo("RepairConnectRemoveInstallData", data);
                                            TaskDialogService.Hide();
                                        }
                                    }
                                    else
                                    {
                                        TaskDialogService.Hide();
                                        if (exception is WebException)
                                            MessageDialogService.ShowDialog(Strings.RepairConnectCouldNotConnect);
                                        else
                                            MessageDialogService.ShowDialog(exception.Message);
                                    }
                                }));
        }
    }
}
