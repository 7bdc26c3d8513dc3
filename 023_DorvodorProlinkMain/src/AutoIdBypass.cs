namespace Dorvodor.Prolink.Main
{
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using Dorvodor.IQ.Platform.ActivationCodeDecoder;
    using Dorvodor.IQ.Xvds;

    /// <summary>
    /// Reads the AutoId items that replace a live scan from a bypass file (an XML array of
    /// AutoIdItem). No file gives no items.
    /// </summary>
    internal static class AutoIdBypass
    {
        public static AutoIdItem[] Load(string path)
        {
            if (!File.Exists(path))
            {
                return new AutoIdItem[0];
            }

            AutoIdItem[] items;
            using (var stream = File.OpenRead(path))
            {
                items = (AutoIdItem[])new XmlSerializer(typeof(AutoIdItem[])).Deserialize(stream);
            }

            // Registration is only ever learned from the vehicle data server, never from the file: the status of the
            // installed application of the item's module (not installed: not registered). Its uses are counted under
            // the module's id, as Manual Select counts them under its application's.
            var applications = ActivationCodeManager.GetInstalledApplications();
            for (int i = 0; i < items.Length; i++)
            {
                VehicleApplication application = applications.FirstOrDefault(a => a.ModuleId == items[i].ModuleId);
                items[i].RegistrationStatus = application != null ? application.RegistrationStatus : RegistrationStatus.NotRegistered;
                items[i].UsageCountModuleId = items[i].ModuleId;
            }

            return items;
        }
    }
}
