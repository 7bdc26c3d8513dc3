namespace Dorvodor.Prolink.Common
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Interface for Settings Management
    /// </summary>
    public interface ISettings
    {
        #region events
        /// <summary>
        /// Property Changed Event
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets the accepted eula.
        /// </summary>
        /// <value>The accepted eula.</value>
        Nullable<bool> AcceptedEula { get; set; }

        /// <summary>
        /// Gets the account web service URL.
        /// </summary>
        /// <value>The account web service URL.</value>
        string AccountServiceUrl { get; }

        /// <summary>
        /// Whether vehicle summary reports are collected. Related members are
        /// MaxDaysToKeepVehicleSummaryReports and VehicleSummaryServiceUrl.
        /// </summary>
        bool CollectVehicleSummaryReports { get; set; }

        /// <summary>
        /// Gets the vehicle web service URL.
        /// </summary>
        /// <value>The vehicle web service URL.</value>
        string DeviceServiceUrl { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [globalized].
        /// </summary>
        /// <value><c>true</c> if [globalized]; otherwise, <c>false</c>.</value>
        bool Globalized { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        string Language { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether logging.
        /// </summary>
        /// <value><c>true</c> if logging; otherwise, <c>false</c>.</value>
        bool Logging { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [log vehicle info].
        /// </summary>
        /// <value><c>true</c> if [log vehicle info]; otherwise, <c>false</c>.</value>
        bool LogVehicleInfo { get; set; }

        /// <summary>
        /// Gets or sets the size of the log vehicle info max file.
        /// </summary>
        /// <value>The size of the log vehicle info max file.</value>
        int LogVehicleInfoMaxFileSize { get; set; }

        /// <summary>
        /// Gets or sets the M1Auth Link Service URL
        /// </summary>
        /// <value>The M1Auth Link Service URL.</value>
        string M1AuthLinkServiceUrl { get; set; }

        /// <summary>
        /// Gets or sets the M1Auth Service URL
        /// </summary>
        /// <value>The M1Auth Service URL.</value>
        string M1AuthServiceUrl { get; set; }

        /// <summary>
        /// Retention limit for vehicle summary reports, counted in days. It is read-only on this
        /// interface.
        /// </summary>
        int MaxDaysToKeepVehicleSummaryReports { get; }

        /// <summary>
        /// Gets or sets the size of the max log file.
        /// </summary>
        /// <value>The size of the max log file.</value>
        int MaxLogFileSize { get; set; }

        /// <summary>
        /// Gets or sets the media volume.
        /// </summary>
        /// <value>The media volume.</value>
        int MediaVolume { get; set; }

        /// <summary>
        /// Settable flag showing whether newer application guides are available.
        /// </summary>
        bool NewApplicationGuidesAvailable { get; set; }

        /// <summary>
        /// Gets or sets the tool tip duration.
        /// </summary>
        /// <value>The tool tip duration.</value>
        int ToolTipDuration { get; set; }

        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        /// <value>The units.</value>
        Dorvodor.IQ.Common.UnitOfMeasure Units { get; set; }

        /// <summary>
        /// Gets the vehicle summary web service URL.
        /// </summary>
        /// <value>The vehicle web service URL.</value>
        string VehicleSummaryServiceUrl { get; }

        /// <summary>
        /// Update zone, held as a free-form string. This interface does no validation on it.
        /// </summary>
        string UpdateZone { get; set; }

        /// <summary>
        /// Whether to migrate to URS. MigrateToUrsDisplayedDateTime records when the migration was
        /// last shown.
        /// </summary>
        bool MigrateToUrs { get; set; }

        // When was the migration to new URS machanism last displayed
        DateTime MigrateToUrsDisplayedDateTime { get; set; }
        #endregion
        #region methods
        /// <summary>
        /// Saves the settings to the data store.
        /// </summary>
        void Save();

        /// <summary>
        /// Gets a value from the data store.
        /// </summary>
        /// <param name="key">Name of the value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        string GetValue(string key, string defaultValue);

        /// <summary>
        /// Sets a value in the data store.
        /// </summary>
        /// <param name="key">Name of the value.</param>
        /// <param name="value">The value.</param>
        void SetValue(string key, string value);
        #endregion
    }
}
