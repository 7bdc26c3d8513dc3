using System;
using System.Linq;
using System.Runtime.InteropServices;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Presenters
{
    /// <summary>
    /// Sets the device's date, time and time zone. The time zone is applied first, so the date and
    /// time entered are taken as local time in the chosen zone.
    /// </summary>
    public class DateTimePresenter
    {
        [StructLayout(LayoutKind.Sequential)]
        struct SYSTEMTIME
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Milliseconds;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct TIME_ZONE_INFORMATION
        {
            public int Bias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;
            public SYSTEMTIME StandardDate;
            public int StandardBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;
            public SYSTEMTIME DaylightDate;
            public int DaylightBias;
        }

        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool SetLocalTime(ref SYSTEMTIME time);

        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool SetTimeZoneInformation(ref TIME_ZONE_INFORMATION timeZoneInformation);

        public DateTimePresenter(IDateTimeView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;
            View.SelectedTimeZoneChanged += View_SelectedTimeZoneChanged;
            View.UpdateDateTime += View_UpdateDateTime;
        }

        IDateTimeView View { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            DateTime now = DateTime.Now;
            View.DisplayYears(Enumerable.Range(2000, 38));
            View.DisplayMonths(Enumerable.Range(1, 12));
            View.DisplayDays(Enumerable.Range(1, 31));
            // The view lists the hours of a 12-hour clock with AM and PM.
            View.DisplayHours(Enumerable.Range(1, 12));
            View.DisplayMinutes(Enumerable.Range(0, 60));
            View.DisplayTimeZones(GetTimeZones().Select(z => z.Id));

            View.SelectedYear = now.Year;
            View.SelectedMonth = now.Month;
            View.SelectedDay = now.Day;
            View.SelectedHour = now.Hour;
            View.SelectedMinute = now.Minute;
            View.SelectedTimeZone = TimeZoneInfo.Local.Id;
            View.DstEnabled = TimeZoneInfo.Local.SupportsDaylightSavingTime;
            View.AutoDst = View.DstEnabled;
        }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        void View_SelectedTimeZoneChanged(object sender, EventArgs e)
        {
            TimeZoneInfo timeZone = GetSelectedTimeZone();
            View.DstEnabled = timeZone != null && timeZone.SupportsDaylightSavingTime;
        }

        void View_UpdateDateTime(object sender, EventArgs e)
        {
            TimeZoneInfo timeZone = GetSelectedTimeZone();
            if (timeZone != null)
            {
                TIME_ZONE_INFORMATION timeZoneInformation = GetTimeZoneInformation(timeZone, View.AutoDst && View.DstEnabled);
                SetTimeZoneInformation(ref timeZoneInformation);
            }

            // A day past the end of the month, such as 31 April, becomes the month's last day.
            int day = Math.Min(View.SelectedDay, DateTime.DaysInMonth(View.SelectedYear, View.SelectedMonth));
            DateTime time = new DateTime(View.SelectedYear, View.SelectedMonth, day, View.SelectedHour, View.SelectedMinute, 0);
            SYSTEMTIME systemTime = ToSystemTime(time);
            SetLocalTime(ref systemTime);

            ApplicationController.NavigateBack();
        }

        TimeZoneInfo GetSelectedTimeZone()
        {
            string id = View.SelectedTimeZone;
            return GetTimeZones().FirstOrDefault(z => z.Id == id);
        }

        /// <summary>
        /// The zones are listed by id, since display names can repeat; the local zone is listed even
        /// where the system's list leaves its id out (such as Etc/UTC).
        /// </summary>
        static System.Collections.Generic.IEnumerable<TimeZoneInfo> GetTimeZones()
        {
            return TimeZoneInfo.GetSystemTimeZones().Where(z => z.Id != TimeZoneInfo.Local.Id)
                .Concat(new[] { TimeZoneInfo.Local }).OrderBy(z => z.BaseUtcOffset);
        }

        static SYSTEMTIME ToSystemTime(DateTime time)
        {
            return new SYSTEMTIME
            {
                Year = (ushort)time.Year,
                Month = (ushort)time.Month,
                DayOfWeek = (ushort)time.DayOfWeek,
                Day = (ushort)time.Day,
                Hour = (ushort)time.Hour,
                Minute = (ushort)time.Minute,
                Second = (ushort)time.Second
            };
        }

        /// <summary>
        /// Biases are minutes to add to local time to get UTC. Without daylight saving the
        /// transition dates stay empty, which turns it off.
        /// </summary>
        static TIME_ZONE_INFORMATION GetTimeZoneInformation(TimeZoneInfo timeZone, bool daylightSaving)
        {
            var information = new TIME_ZONE_INFORMATION
            {
                Bias = -(int)timeZone.BaseUtcOffset.TotalMinutes,
                StandardName = timeZone.StandardName,
                DaylightName = timeZone.DaylightName
            };

            DateTime today = DateTime.Today;
            TimeZoneInfo.AdjustmentRule rule = daylightSaving
                ? timeZone.GetAdjustmentRules().FirstOrDefault(r => r.DateStart <= today && r.DateEnd >= today)
                : null;
            if (rule != null)
            {
                information.DaylightBias = -(int)rule.DaylightDelta.TotalMinutes;
                information.DaylightDate = ToTransitionDate(rule.DaylightTransitionStart, today.Year);
                information.StandardDate = ToTransitionDate(rule.DaylightTransitionEnd, today.Year);
            }
            return information;
        }

        /// <summary>
        /// A floating rule gives the week of the month (5 for the last) and the day of the week
        /// with no year; a fixed one gives the date in this year.
        /// </summary>
        static SYSTEMTIME ToTransitionDate(TimeZoneInfo.TransitionTime transition, int year)
        {
            return new SYSTEMTIME
            {
                Year = transition.IsFixedDateRule ? (ushort)year : (ushort)0,
                Month = (ushort)transition.Month,
                DayOfWeek = (ushort)transition.DayOfWeek,
                Day = (ushort)(transition.IsFixedDateRule ? transition.Day : transition.Week),
                Hour = (ushort)transition.TimeOfDay.Hour,
                Minute = (ushort)transition.TimeOfDay.Minute
            };
        }
    }
}
