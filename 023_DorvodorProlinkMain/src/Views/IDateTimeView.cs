using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for setting the date and time.
    /// </summary>
    public interface IDateTimeView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the selected time zone changes.
        /// </summary>
        event EventHandler SelectedTimeZoneChanged;

        /// <summary>
        /// Event fired when the date and time is updated.
        /// </summary>
        event EventHandler UpdateDateTime;

        /// <summary>
        /// Gets or sets the AutoDST state
        /// </summary>
        bool AutoDst { get; set; }

        /// <summary>
        /// Gets or sets the Dst Enabled State
        /// </summary>
        bool DstEnabled { get; set; }

        /// <summary>
        /// Gets or sets the selected day
        /// </summary>
        int SelectedDay { get; set; }

        /// <summary>
        /// Gets or sets the selected hour
        /// </summary>
        int SelectedHour { get; set; }

        /// <summary>
        /// Gets or sets the selected minute
        /// </summary>
        int SelectedMinute { get; set; }

        /// <summary>
        /// Gets or sets the selected month
        /// </summary>
        int SelectedMonth { get; set; }

        /// <summary>
        /// Gets or sets the selected time zone.
        /// </summary>
        string SelectedTimeZone { get; set; }

        /// <summary>
        /// Gets or sets the selected year.
        /// </summary>
        int SelectedYear { get; set; }

        /// <summary>
        /// Display the days
        /// </summary>
        /// <param name="days">The days to display</param>
        void DisplayDays(IEnumerable<int> days);

        /// <summary>
        /// Display the hours
        /// </summary>
        /// <param name="hours">The hours to display</param>
        void DisplayHours(IEnumerable<int> hours);

        /// <summary>
        /// Display the minutes
        /// </summary>
        /// <param name="minutes">The minutes to display</param>
        void DisplayMinutes(IEnumerable<int> minutes);

        /// <summary>
        /// Display the months
        /// </summary>
        /// <param name="months">The months to display</param>
        void DisplayMonths(IEnumerable<int> months);

        /// <summary>
        /// Display the time zones
        /// </summary>
        /// <param name="timezones">The time zones to display</param>
        void DisplayTimeZones(IEnumerable<string> timezones);

        /// <summary>
        /// Display the years
        /// </summary>
        /// <param name="years">The years to display</param>
        void DisplayYears(IEnumerable<int> years);

    }
}
