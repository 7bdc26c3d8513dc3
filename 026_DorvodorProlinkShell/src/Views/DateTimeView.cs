/*
 * A settings screen for choosing a date, a 12-hour time with AM/PM, a time zone and an automatic
 * daylight-time option, exposed to other code through IDateTimeView. The caller fills the six
 * combo boxes with the Display methods and then reads or writes the choices through the Selected
 * properties, which convert between integers and the item text. Every combo box selection change
 * runs one handler. That handler raises SelectedTimeZoneChanged and re-evaluates whether Apply may
 * be pressed. Pressing Apply raises UpdateDateTime, and the back button asks the base view to
 * navigate back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Every Selected property matches items by their Text, so values must be written in the same
    /// format the matching Display method used to fill that list.
    /// </summary>
    public class DateTimeView : ProlinkView, IDateTimeView
    {
        public DateTimeView ()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// Enables Apply only when all six combo boxes (year, month, day, hour, minute, time zone)
        /// have a selection, so the property getters that parse the selected text are never reached
        /// through Apply with an empty box. The AM/PM radios and the daylight checkbox are not
        /// checked here because they always hold a value.
        /// </summary>
        private void UpdateView ()
        {
            buttonApply.Enabled =
                comboBoxDays.SelectedItem != null &&
                comboBoxHours.SelectedItem != null &&
                comboBoxMinutes.SelectedItem != null &&
                comboBoxMonths.SelectedItem != null &&
                comboBoxTimeZones.SelectedItem != null &&
                comboBoxYears.SelectedItem != null;
        }

        /// <summary>
        /// Raises UpdateDateTime with this view as sender; subscribers are expected to read the
        /// Selected properties and AutoDst to learn what was chosen.
        /// </summary>
        private void buttonApply_Click (object sender, EventArgs e)
        {
            if (UpdateDateTime != null)
            {
                UpdateDateTime (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Delegates to the base view's back navigation; this view keeps no state of its own to
        /// discard.
        /// </summary>
        private void buttonBack_Click (object sender, EventArgs e)
        {
            RaiseNavigateBack ();
        }

        /// <summary>
        /// Wired in InitializeComponent to all six combo boxes, not only the time zone box, so
        /// SelectedTimeZoneChanged fires on any date, time or zone selection change. The event is
        /// raised before UpdateView, so subscribers see Apply's previous enabled state.
        /// </summary>
        private void comboBox_SelectedIndexChanged (object sender, EventArgs e)
        {
            if (SelectedTimeZoneChanged != null)
            {
                SelectedTimeZoneChanged (this, EventArgs.Empty);
            }

            UpdateView ();
        }

        /// <summary>
        /// Raised from comboBox_SelectedIndexChanged for a selection change in any of the six combo
        /// boxes.
        /// </summary>
        public event EventHandler SelectedTimeZoneChanged;
        /// <summary>
        /// Raised only from the Apply button's click handler.
        /// </summary>
        public event EventHandler UpdateDateTime;

        #region Properties

        /// <summary>
        /// Reads and writes the checked state of the daylight-time checkbox directly; nothing in
        /// this class reacts when it changes.
        /// </summary>
        public Boolean AutoDst
        {
            get { return checkBoxAutoDst.Checked; }
            set { checkBoxAutoDst.Checked = value; }
        }

        /// <summary>
        /// Controls whether the user can toggle the daylight-time checkbox. Disabling it leaves its
        /// Checked value, and so AutoDst, unchanged.
        /// </summary>
        public Boolean DstEnabled
        {
            get { return checkBoxAutoDst.Enabled; }
            set { checkBoxAutoDst.Enabled = value; }
        }

        /// <summary>
        /// The getter requires a selected day: with no selection the cast yields null and reading
        /// Text throws. Int32.Parse also throws if the item text is not a plain integer.
        /// </summary>
        public Int32 SelectedDay
        {
            get
            {
                return Int32.Parse (((ProlinkListItem)comboBoxDays.SelectedItem).Text);
            }
            set
            {
                // Matches the item whose text equals the plain decimal form of the value, e.g. 7
                // matches "7". If nothing matches, null is assigned as the selection. If
                // DisplayDays was given duplicate days, SingleOrDefault throws
                // InvalidOperationException.
                var item = comboBoxDays.Items.SingleOrDefault (i => i.Text == value.ToString ()) as ProlinkListItem;
                comboBoxDays.SelectedItem = item;
            }
        }

        /// <summary>
        /// Converts between the 24-hour value used by callers and the 12-hour list plus AM/PM
        /// radios shown to the user.
        /// </summary>
        public Int32 SelectedHour
        {
            get
            {
                // The hour list holds 12-hour values. This parse throws when no hour is selected.
                var hour = Int32.Parse (((ProlinkListItem)comboBoxHours.SelectedItem).Text);
                // PM adds 12 except at 12, so "3" PM gives 15 and "12" PM stays 12 (noon). In AM
                // only "12" changes, becoming 0 (midnight), while "3" AM stays 3.
                if (radioButtonPM.Checked)
                {
                    if (hour < 12)
                    {
                        hour += 12;
                    }
                }
                else if (hour == 12)
                {
                    hour = 0;
                }

                return hour;
            }
            set
            {
                // Inverse of the getter. For example, 0 becomes "12" with AM, 12 stays "12" with
                // PM, 15 becomes "3" with PM, and 7 stays "7" with AM. Values above 23 or below 0
                // produce text that will likely not match any item.
                int hour = value;

                if (hour == 0)
                {
                    hour = 12;
                    // Checking one radio button unchecks the other within the same container. The
                    // radios have no event handlers, so this does not run UpdateView or raise any
                    // event.
                    radioButtonAM.Checked = true;
                }
                else if (hour == 12)
                {
                    radioButtonPM.Checked = true;
                }
                else if (hour > 12)
                {
                    hour -= 12;
                    radioButtonPM.Checked = true;
                }
                else
                {
                    radioButtonAM.Checked = true;
                }

                // The half of the day is set before the hour item is selected, so by the time the
                // combo box selection changes, SelectedHour already combines the new hour with the
                // matching AM or PM. If no item has this text, null is assigned.
                var item = comboBoxHours.Items.SingleOrDefault (i => i.Text == hour.ToString ()) as ProlinkListItem;
                comboBoxHours.SelectedItem = item;
            }
        }

        /// <summary>
        /// Minutes are stored as two-digit text, so both directions use the "00" format that
        /// DisplayMinutes writes.
        /// </summary>
        public Int32 SelectedMinute
        {
            get
            {
                // Parses the zero-padded text, e.g. "05" gives 5. This throws when no minute is
                // selected.
                return Int32.Parse (((ProlinkListItem)comboBoxMinutes.SelectedItem).Text);
            }
            set
            {
                // Formats with "00" so 5 looks for "05". Plain ToString would look for "5", which
                // DisplayMinutes never adds.
                var item = comboBoxMinutes.Items.SingleOrDefault (i => i.Text == value.ToString ("00")) as ProlinkListItem;
                comboBoxMinutes.SelectedItem = item;
            }
        }

        public Int32 SelectedMonth
        {
            get
            {
                return Int32.Parse (((ProlinkListItem)comboBoxMonths.SelectedItem).Text);
            }
            set
            {
                var item = comboBoxMonths.Items.SingleOrDefault (i => i.Text == value.ToString ()) as ProlinkListItem;
                comboBoxMonths.SelectedItem = item;
            }
        }

        /// <summary>
        /// Unlike the numeric properties, this getter tolerates an empty selection and returns null
        /// instead of throwing.
        /// </summary>
        public String SelectedTimeZone
        {
            get
            {
                if (comboBoxTimeZones.SelectedItem != null)
                {
                    return ((ProlinkListItem)comboBoxTimeZones.SelectedItem).Text;
                }

                return null;
            }
            set
            {
                // Requires an exact, case-sensitive text match against the names passed to
                // DisplayTimeZones. A value with no match assigns null as the selection.
                var item = comboBoxTimeZones.Items.SingleOrDefault (i => i.Text == value) as ProlinkListItem;
                comboBoxTimeZones.SelectedItem = item;
            }
        }

        public Int32 SelectedYear
        {
            get
            {
                // Throws when no year is selected, the same as the other numeric getters.
                return Int32.Parse (((ProlinkListItem)comboBoxYears.SelectedItem).Text);
            }
            set
            {
                // Matches the plain decimal text written by DisplayYears, e.g. 2030 looks for
                // "2030".
                var item = comboBoxYears.Items.SingleOrDefault (i => i.Text == value.ToString ()) as ProlinkListItem;
                comboBoxYears.SelectedItem = item;
            }
        }

        #endregion

        /// <summary>
        /// Replaces the day list with the given values in plain decimal text. A null sequence
        /// leaves the list empty. BeginUpdate and EndUpdate bracket the refill so the box is
        /// redrawn once rather than once per added item.
        /// </summary>
        public void DisplayDays (IEnumerable<Int32> days)
        {
            comboBoxDays.BeginUpdate ();
            comboBoxDays.Items.Clear ();

            if (days != null)
            {
                foreach (var day in days)
                {
                    // Duplicate values are added as separate items, which would make the
                    // SelectedDay setter throw when it looks one up.
                    comboBoxDays.Items.Add (day.ToString ());
                }
            }

            comboBoxDays.EndUpdate ();
        }

        /// <summary>
        /// Expects 12-hour values, since SelectedHour reads and writes the hour text together with
        /// the AM/PM radios. Passing 13 to 23 or 0 would add items that the setter never selects.
        /// </summary>
        public void DisplayHours (IEnumerable<Int32> hours)
        {
            comboBoxHours.BeginUpdate ();
            comboBoxHours.Items.Clear ();

            if (hours != null)
            {
                foreach (var hour in hours)
                {
                    comboBoxHours.Items.Add (hour.ToString ());
                }
            }

            comboBoxHours.EndUpdate ();
        }

        /// <summary>
        /// Writes every minute as two digits ("00" to "59" for 0 to 59), the format both
        /// SelectedMinute accessors depend on.
        /// </summary>
        public void DisplayMinutes (IEnumerable<Int32> minutes)
        {
            comboBoxMinutes.BeginUpdate ();
            comboBoxMinutes.Items.Clear ();

            if (minutes != null)
            {
                foreach (var minute in minutes)
                {
                    comboBoxMinutes.Items.Add (minute.ToString ("00"));
                }
            }

            comboBoxMinutes.EndUpdate ();
        }

        /// <summary>
        /// Months are listed and matched as numbers in plain decimal text, not as names.
        /// </summary>
        public void DisplayMonths (IEnumerable<Int32> months)
        {
            comboBoxMonths.BeginUpdate ();
            comboBoxMonths.Items.Clear ();

            if (months != null)
            {
                foreach (var month in months)
                {
                    comboBoxMonths.Items.Add (month.ToString ());
                }
            }

            comboBoxMonths.EndUpdate ();
        }

        /// <summary>
        /// Adds the zone strings unchanged. SelectedTimeZone compares against exactly these
        /// strings, so the caller must use the same spelling when setting the property.
        /// </summary>
        public void DisplayTimeZones (IEnumerable<String> timezones)
        {
            comboBoxTimeZones.BeginUpdate ();
            comboBoxTimeZones.Items.Clear ();

            if (timezones != null)
            {
                foreach (var timezone in timezones)
                {
                    comboBoxTimeZones.Items.Add (timezone);
                }
            }

            comboBoxTimeZones.EndUpdate ();
        }

        /// <summary>
        /// Same pattern as DisplayDays: the list is cleared, refilled in plain decimal text inside
        /// one update bracket, and left empty when the sequence is null.
        /// </summary>
        public void DisplayYears(IEnumerable<Int32> years)
        {
            comboBoxYears.BeginUpdate();
            comboBoxYears.Items.Clear();

            if (years != null)
            {
                foreach (var year in years)
                {
                    comboBoxYears.Items.Add(year.ToString());
                }
            }

            comboBoxYears.EndUpdate();
        }

        /// <summary>
        /// Releases the designer components container, when it exists, only during explicit
        /// disposal, then lets the base view dispose its own controls.
        /// </summary>
        protected override void Dispose (Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose ();
            }

            base.Dispose (disposing);
        }

        /// <summary>
        /// Builds and lays out the child controls. SuspendLayout and ResumeLayout(false) batch the
        /// property changes so layout is not recalculated after each one.
        /// </summary>
        private void InitializeComponent ()
        {
            this.checkBoxAutoDst = new System.Windows.Forms.CheckBox ();
            this.buttonApply = new Dorvodor.Prolink.Controls.ProlinkButton ();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton ();
            this.labelTitle = new System.Windows.Forms.Label ();
            this.comboBoxTimeZones = new Dorvodor.Prolink.Controls.ProlinkComboBox ();
            this.labelTimeZone = new System.Windows.Forms.Label ();
            this.labelDate = new System.Windows.Forms.Label ();
            this.labelTime = new System.Windows.Forms.Label ();
            this.comboBoxYears = new Dorvodor.Prolink.Controls.ProlinkComboBox ();
            this.comboBoxMonths = new Dorvodor.Prolink.Controls.ProlinkComboBox ();
            this.comboBoxDays = new Dorvodor.Prolink.Controls.ProlinkComboBox ();
            this.comboBoxMinutes = new Dorvodor.Prolink.Controls.ProlinkComboBox ();
            this.comboBoxHours = new Dorvodor.Prolink.Controls.ProlinkComboBox ();
            this.radioButtonAM = new System.Windows.Forms.RadioButton ();
            this.radioButtonPM = new System.Windows.Forms.RadioButton ();
            this.labelHour = new System.Windows.Forms.Label ();
            this.labelMinutes = new System.Windows.Forms.Label ();
            this.labelDay = new System.Windows.Forms.Label ();
            this.labelMonth = new System.Windows.Forms.Label ();
            this.labelYear = new System.Windows.Forms.Label ();
            this.SuspendLayout ();
            // 
            // checkBoxAutoDst
            // 
            this.checkBoxAutoDst.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxAutoDst.Location = new System.Drawing.Point (60, 370);
            this.checkBoxAutoDst.Name = "checkBoxAutoDst";
            this.checkBoxAutoDst.Size = new System.Drawing.Size (720, 26);
            this.checkBoxAutoDst.TabIndex = 8;
            this.checkBoxAutoDst.Text = "Automatically adjust clock for daylight time";
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // Apply starts disabled and is only enabled by UpdateView after all six combo boxes
            // have a selection.
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point (640, 502);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size (140, 48);
            this.buttonApply.TabIndex = 10;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler (this.buttonApply_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point (20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size (48, 48);
            this.buttonBack.TabIndex = 9;
            this.buttonBack.Click += new System.EventHandler (this.buttonBack_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font ("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point (40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size (740, 24);
            this.labelTitle.Text = "Set Date / Time";
            // 
            // comboBoxTimeZones
            // 
            this.comboBoxTimeZones.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxTimeZones.Location = new System.Drawing.Point (126, 306);
            this.comboBoxTimeZones.Name = "comboBoxTimeZones";
            this.comboBoxTimeZones.Size = new System.Drawing.Size (400, 21);
            this.comboBoxTimeZones.TabIndex = 7;
            // This box and the five date/time boxes below all share the
            // comboBox_SelectedIndexChanged handler.
            this.comboBoxTimeZones.SelectedIndexChanged += new System.EventHandler (this.comboBox_SelectedIndexChanged);
            // 
            // labelTimeZone
            // 
            this.labelTimeZone.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTimeZone.Font = new System.Drawing.Font ("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelTimeZone.Location = new System.Drawing.Point (60, 280);
            this.labelTimeZone.Name = "labelTimeZone";
            this.labelTimeZone.Size = new System.Drawing.Size (720, 23);
            this.labelTimeZone.Text = "Time Zone";
            // 
            // labelDate
            // 
            this.labelDate.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDate.Font = new System.Drawing.Font ("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelDate.Location = new System.Drawing.Point (60, 100);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size (720, 16);
            this.labelDate.Text = "Date";
            // 
            // labelTime
            // 
            this.labelTime.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTime.Font = new System.Drawing.Font ("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelTime.Location = new System.Drawing.Point (60, 190);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size (720, 23);
            this.labelTime.Text = "Time";
            // 
            // comboBoxYears
            // 
            this.comboBoxYears.Location = new System.Drawing.Point (126, 119);
            this.comboBoxYears.Name = "comboBoxYears";
            this.comboBoxYears.Size = new System.Drawing.Size (74, 21);
            this.comboBoxYears.TabIndex = 0;
            this.comboBoxYears.SelectedIndexChanged += new System.EventHandler (this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxMonths
            // 
            this.comboBoxMonths.Location = new System.Drawing.Point (366, 119);
            this.comboBoxMonths.Name = "comboBoxMonths";
            this.comboBoxMonths.Size = new System.Drawing.Size (74, 21);
            this.comboBoxMonths.TabIndex = 1;
            this.comboBoxMonths.SelectedIndexChanged += new System.EventHandler (this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxDays
            // 
            this.comboBoxDays.Location = new System.Drawing.Point (606, 119);
            this.comboBoxDays.Name = "comboBoxDays";
            this.comboBoxDays.Size = new System.Drawing.Size (74, 21);
            this.comboBoxDays.TabIndex = 2;
            this.comboBoxDays.SelectedIndexChanged += new System.EventHandler (this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxMinutes
            // 
            this.comboBoxMinutes.Location = new System.Drawing.Point (366, 213);
            this.comboBoxMinutes.Name = "comboBoxMinutes";
            this.comboBoxMinutes.Size = new System.Drawing.Size (74, 21);
            this.comboBoxMinutes.TabIndex = 4;
            this.comboBoxMinutes.SelectedIndexChanged += new System.EventHandler (this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxHours
            // 
            this.comboBoxHours.Location = new System.Drawing.Point (126, 213);
            this.comboBoxHours.Name = "comboBoxHours";
            this.comboBoxHours.Size = new System.Drawing.Size (74, 21);
            this.comboBoxHours.TabIndex = 3;
            this.comboBoxHours.SelectedIndexChanged += new System.EventHandler (this.comboBox_SelectedIndexChanged);
            // 
            // radioButtonAM
            // 
            this.radioButtonAM.Checked = true;
            this.radioButtonAM.Location = new System.Drawing.Point (577, 213);
            this.radioButtonAM.Name = "radioButtonAM";
            this.radioButtonAM.Size = new System.Drawing.Size (60, 23);
            this.radioButtonAM.TabIndex = 5;
            this.radioButtonAM.Text = "AM";
            // 
            // radioButtonPM
            // 
            this.radioButtonPM.Location = new System.Drawing.Point (643, 213);
            this.radioButtonPM.Name = "radioButtonPM";
            this.radioButtonPM.Size = new System.Drawing.Size (60, 23);
            this.radioButtonPM.TabIndex = 6;
            // With TabStop off, PM is not a separate tab stop; keyboard focus reaches the AM/PM
            // pair through AM.
            this.radioButtonPM.TabStop = false;
            this.radioButtonPM.Text = "PM";
            // 
            // labelHour
            // 
            this.labelHour.Location = new System.Drawing.Point (60, 213);
            this.labelHour.Name = "labelHour";
            this.labelHour.Size = new System.Drawing.Size (60, 23);
            this.labelHour.Text = "Hour:";
            this.labelHour.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMinutes
            // 
            this.labelMinutes.Location = new System.Drawing.Point (300, 213);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size (60, 23);
            this.labelMinutes.Text = "Minutes:";
            this.labelMinutes.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDay
            // 
            this.labelDay.Location = new System.Drawing.Point (540, 119);
            this.labelDay.Name = "labelDay";
            this.labelDay.Size = new System.Drawing.Size (60, 23);
            this.labelDay.Text = "Day:";
            this.labelDay.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMonth
            // 
            this.labelMonth.Location = new System.Drawing.Point (300, 119);
            this.labelMonth.Name = "labelMonth";
            this.labelMonth.Size = new System.Drawing.Size (60, 23);
            this.labelMonth.Text = "Month:";
            this.labelMonth.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelYear
            // 
            this.labelYear.Location = new System.Drawing.Point (60, 119);
            this.labelYear.Name = "labelYear";
            this.labelYear.Size = new System.Drawing.Size (60, 23);
            this.labelYear.Text = "Year:";
            this.labelYear.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DateTimeView
            // 
            this.AcceptButton = this.buttonApply;
            // Positions and sizes above are given for 96 DPI and are scaled by the DPI auto-scale
            // mode on displays with other settings.
            this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add (this.labelHour);
            this.Controls.Add (this.labelMinutes);
            this.Controls.Add (this.labelDay);
            this.Controls.Add (this.labelMonth);
            this.Controls.Add (this.labelYear);
            this.Controls.Add (this.radioButtonPM);
            this.Controls.Add (this.radioButtonAM);
            this.Controls.Add (this.comboBoxMinutes);
            this.Controls.Add (this.comboBoxHours);
            this.Controls.Add (this.comboBoxDays);
            this.Controls.Add (this.comboBoxMonths);
            this.Controls.Add (this.comboBoxYears);
            this.Controls.Add (this.labelTime);
            this.Controls.Add (this.labelDate);
            this.Controls.Add (this.labelTimeZone);
            this.Controls.Add (this.comboBoxTimeZones);
            this.Controls.Add (this.buttonApply);
            this.Controls.Add (this.buttonBack);
            this.Controls.Add (this.labelTitle);
            this.Controls.Add (this.checkBoxAutoDst);
            this.Name = "DateTimeView";
            this.ResumeLayout (false);

        }

        /// <summary>
        /// Stays null unless designer components are added. Dispose checks for that before
        /// disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backs both AutoDst (checked state) and DstEnabled (enabled state).
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxAutoDst;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonApply;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private System.Windows.Forms.Label labelTitle;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxTimeZones;
        private System.Windows.Forms.Label labelTimeZone;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelTime;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxYears;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxMonths;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxDays;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxMinutes;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxHours;
        /// <summary>
        /// The AM and PM radios together give the half of the day that SelectedHour combines with
        /// the 12-hour list.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonAM;
        private System.Windows.Forms.RadioButton radioButtonPM;
        private System.Windows.Forms.Label labelYear;
        private System.Windows.Forms.Label labelHour;
        private System.Windows.Forms.Label labelMinutes;
        private System.Windows.Forms.Label labelDay;
        private System.Windows.Forms.Label labelMonth;
    }
}
