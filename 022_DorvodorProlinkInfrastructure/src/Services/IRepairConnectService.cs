/*
 * Contract for repair information lookups: open a session with a user name and password, watch
 * SessionTicket through SessionTicketChanged, then query by vehicle and fault. The parameters
 * chain: years feed GetMakes, a year and make feed GetModels, and a model feeds GetEngines. An ECM
 * with year, make and model gives a unique vehicle id. Fault details take an ECM and a
 * RepairConnectFault, and the component and text lookups are keyed by a unique fault code id.
 * GetImage returns a Bitmap, and GetWiringImage returns raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Renrizo.RepairConnect.Sdk.ServiceProxy;
using Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Renrizo.RepairConnect.Sdk.ServiceProxy.MtcServiceReference;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IRepairConnectService
    {
        event EventHandler SessionTicketChanged;

        Component Component { get; set; }
        RepairConnectFault FaultCode { get; set; }
        string SessionTicket { get; }
        Vehicle Vehicle { get; set; }

        string ApplyCss(string bodyHtml);
        void CloseSession();
        CreateSessionResponse CreateSession(string username, string password);
        UpdateUserNamePasswordResponse UpdateUsernamePassword(string oldUsername, string oldPassword, string newUsername, string newPassword);
        DecodeVinResponse DecodeVin(string vin);
        IList<Engine> GetEngines(Model model);
        IList<FaultCodeDetail> GetFaultCodeDetails(Ecm ecm, RepairConnectFault fault);
        IList<Make> GetMakes(Year year);
        IList<Model> GetModels(Year year, Make make);
        int GetUniqueVehicleId(Ecm ecm, Year year, Make make, Model model);
        IList<Year> GetYears();
        List<Component> GetComponents(int uniqueFaultCodeId);
        String GetConnector(int uniqueFaultCodeId);
        String GetDescription(int uniqueFaultCodeId);
        Bitmap GetImage(ImageItem imageItem);
        String GetLocator(int uniqueFaultCodeId);
        String GetRemoveInstall(int uniqueFaultCodeId);
        String GetSpecification(int uniqueFaultCodeId);
        String GetTestingStepsForComponent(int uniqueFaultCodeId);
        String GetTestingStepsForFaultCode(int uniqueFaultCodeId);
        String GetWiringComponent();
        Byte[] GetWiringImage(ImageItem imageItem);
        String GetWiringParents();
    }
}
