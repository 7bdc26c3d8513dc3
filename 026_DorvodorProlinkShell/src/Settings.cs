namespace Dorvodor.Prolink.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Common;

    /// <summary>
    /// The program's settings: named string values kept in Settings.xml in the xVDS folder (read
    /// once, written by Save). A value that was never set reads as its default; the web service
    /// addresses default to the local stand-in servers (URS on port 8090, M1 on 8092).
    /// </summary>
    public class Settings : ISettings
    {
        private const string UrsBase = "http://127.0.0.1:8090/";
        private const string M1Base = "http://127.0.0.1:8092";

        private readonly string path;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public Settings()
            : this(Path.Combine(Paths.XvdsDirectory, "Settings.xml"))
        {
        }

        public Settings(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (XElement setting in XDocument.Load(path).Root.Elements("Setting"))
                {
                    // A repeated Key keeps the last one read, and a Setting without a Value
                    // attribute stores null, which GetValue then returns in place of the default.
                    values[(string)setting.Attribute("Key")] = (string)setting.Attribute("Value");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool? AcceptedEula
        {
            // Empty means never answered, and the setter stores empty for null, so null, true and
            // false all round-trip. Any other text makes bool.Parse throw.
            get { string value = GetValue("AcceptedEula", string.Empty); return value.Length == 0 ? (bool?)null : bool.Parse(value); }
            set { Set("AcceptedEula", value.HasValue ? value.Value.ToString() : string.Empty); }
        }

        public string AccountServiceUrl
        {
            // The URL getters have no setter, so another address can come only from Settings.xml
            // or SetValue.
            get { return GetValue("AccountServiceUrl", UrsBase + "AccountService.svc"); }
        }

        public bool CollectVehicleSummaryReports
        {
            get { return GetBool("CollectVehicleSummaryReports", true); }
            set { Set("CollectVehicleSummaryReports", value.ToString()); }
        }

        public string DeviceServiceUrl
        {
            get { return GetValue("DeviceServiceUrl", UrsBase + "DeviceService.svc"); }
        }

        public bool Globalized
        {
            get { return GetBool("Globalized", false); }
            set { Set("Globalized", value.ToString()); }
        }

        public string Language
        {
            get { return GetValue("Language", "en-US"); }
            set { Set("Language", value); }
        }

        public bool Logging
        {
            get { return GetBool("Logging", false); }
            set { Set("Logging", value.ToString()); }
        }

        public bool LogVehicleInfo
        {
            get { return GetBool("LogVehicleInfo", false); }
            set { Set("LogVehicleInfo", value.ToString()); }
        }

        public int LogVehicleInfoMaxFileSize
        {
            get { return GetInt("LogVehicleInfoMaxFileSize", 1024 * 1024); }
            set { Set("LogVehicleInfoMaxFileSize", value.ToString(CultureInfo.InvariantCulture)); }
        }

        public string M1AuthLinkServiceUrl
        {
            get { return GetValue("M1AuthLinkServiceUrl", M1Base); }
            set { Set("M1AuthLinkServiceUrl", value); }
        }

        public string M1AuthServiceUrl
        {
            get { return GetValue("M1AuthServiceUrl", M1Base); }
            set { Set("M1AuthServiceUrl", value); }
        }

        public int MaxDaysToKeepVehicleSummaryReports
        {
            get { return GetInt("MaxDaysToKeepVehicleSummaryReports", 30); }
        }

        public int MaxLogFileSize
        {
            get { return GetInt("MaxLogFileSize", 1024 * 1024); }
            set { Set("MaxLogFileSize", value.ToString(CultureInfo.InvariantCulture)); }
        }

        public int MediaVolume
        {
            get { return GetInt("MediaVolume", 50); }
            set { Set("MediaVolume", value.ToString(CultureInfo.InvariantCulture)); }
        }

        public bool NewApplicationGuidesAvailable
        {
            get { return GetBool("NewApplicationGuidesAvailable", false); }
            set { Set("NewApplicationGuidesAvailable", value.ToString()); }
        }

        public int ToolTipDuration
        {
            get { return GetInt("ToolTipDuration", 3000); }
            set { Set("ToolTipDuration", value.ToString(CultureInfo.InvariantCulture)); }
        }

        public UnitOfMeasure Units
        {
            // Stored as the enum name. A stored name that is not a UnitOfMeasure member makes
            // Enum.Parse throw.
            get { return (UnitOfMeasure)Enum.Parse(typeof(UnitOfMeasure), GetValue("Units", UnitOfMeasure.English.ToString())); }
            set { Set("Units", value.ToString()); }
        }

        public string VehicleSummaryServiceUrl
        {
            get { return GetValue("VehicleSummaryServiceUrl", UrsBase + "VehicleSummary.svc"); }
        }

        /// <summary>
        /// Empty means the production zone.
        /// </summary>
        public string UpdateZone
        {
            get { return GetValue("UpdateZone", string.Empty); }
            set { Set("UpdateZone", value); }
        }

        public bool MigrateToUrs
        {
            get { return GetBool("MigrateToUrs", false); }
            set { Set("MigrateToUrs", value.ToString()); }
        }

        public DateTime MigrateToUrsDisplayedDateTime
        {
            // The "o" format keeps the DateTimeKind on the way back. A never-set value reads as
            // DateTime.MinValue.
            get { return DateTime.Parse(GetValue("MigrateToUrsDisplayedDateTime", DateTime.MinValue.ToString("o")), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind); }
            set { Set("MigrateToUrsDisplayedDateTime", value.ToString("o")); }
        }

        public void Save()
        {
            // The folder may not exist on the first save, and CreateDirectory does nothing when it
            // does.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Keys are written sorted, so the file's order never depends on dictionary order. A
            // null value is written as an empty Value and so reads back as empty, not null.
            new XDocument(new XElement("Settings", values.OrderBy(v => v.Key).Select(v =>
                new XElement("Setting", new XAttribute("Key", v.Key), new XAttribute("Value", v.Value ?? string.Empty))))).Save(path);
        }

        public string GetValue(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public void SetValue(string key, string value)
        {
            // Writes directly and raises no PropertyChanged, unlike the property setters.
            values[key] = value;
        }

        private bool GetBool(string key, bool defaultValue)
        {
            // The default goes through bool.ToString, so it is "True" or "False". A stored value
            // other than a boolean text makes bool.Parse throw, and an empty one does too.
            return bool.Parse(GetValue(key, defaultValue.ToString()));
        }

        private int GetInt(string key, int defaultValue)
        {
            // The invariant culture matches the setters, so the stored digits do not depend on the
            // device's culture.
            return int.Parse(GetValue(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores the value and tells listeners which property changed; a value equal to the
        /// stored one changes nothing.
        /// </summary>
        private void Set(string key, string value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The comparison uses null as the default, so the first set of a never-stored key
            // always stores and raises, even when it equals the property's default.
            if (GetValue(key, null) == value)
            {
                return;
            }

            SetValue(key, value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
