/*
 * Holds one process-wide culture and one ResourceManager so that every form in an application
 * reads localized strings, objects and designer layouts for the same culture. CallingAssembly must
 * be set before GetString or GetObject, which dereference the manager it creates. Culture can
 * change at any time, and each real change raises CultureChanged so that listeners can call
 * UpdateControls or UpdateComponentByName to reapply designer resources. GetCulture turns a name
 * into a CultureInfo, building hand-made Russian formats for "ru", without changing the held
 * culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace Dorvodor.IQ.Common
{
	/// <summary>
	/// Custom resource manager, applications should reference
	/// this class in order to set CallingAssembly and create
	/// their own resource contents and resource manager as
	/// the list below.
	/// 
	/// SOFTWARE A
	///		public class Resources
	///		{
	///			public static readonly Resources Instance = new Resources();
	///			private readonly ResourceManager resourceManager;
	///		
	///			private Resources()
	///			{
	///				Assembly executingAssembly = Assembly.GetExecutingAssembly();
	///				string ns = executingAssembly.GetName().Name + ".Resources.";
	///				resourceManager = new ResourceManager(ns + "Resources", executingAssembly);
	///			}
	///	
	///			public string GetString(string name)
	///			{
	///				return resourceManager.GetString(name);
	///			}
	///		}
	///
	///	SOFTWARE B
	///		public class Resources
	///		{
	///			public static readonly Resources Instance = new Resources();
	///		
	///			private readonly ResourceManager resourceManager;
	///		
	///			private Resources()
	///			{
	///				CustomResourceManager customManager = CustomResourceManager.Instance;
	///				customManager.CallingAssembly = Assembly.GetExecutingAssembly();
	///				resourceManager = customManager.ResourceManager;
	///			}
	///			
	///			public string GetString(string name)
	///			{
	///				return resourceManager.GetString(name);
	///			}
	///		}
	///		
	///		
	///		NOTE: Use of this class is required for obedience
	///		at the MDI level. That is, individual ActiveMdiChild
	///		application/forms will not need to set the Culture,
	///		but will easily lift it from it's parent.
	/// </summary>
	public sealed class CustomResourceManager
	{
		/// <summary>
		/// Raised synchronously inside the Culture setter with a null sender, after the new culture
		/// is stored, so handlers already see it through Culture.
		/// </summary>
		public event EventHandler CultureChanged;

		/// <summary>
		/// Russian culture kept in the shared library
		/// to be consistant between applications.
		/// </summary>
		private const string RussianCultureName = "ru-RU";

		private Assembly assembly;
		private CultureInfo culture;
		private ResourceManager resMgr = null;

		/// <summary>
		/// Created once by the static constructor when the type is first used; the private
		/// constructor leaves no way to make another.
		/// </summary>
		static readonly CustomResourceManager instance;

		static CustomResourceManager()
		{
			instance = new CustomResourceManager();
		}

		/// <summary>
		/// Starting from InvariantCulture means IsDefaultCulture reports false until Culture is
		/// set, unless the thread itself runs the invariant culture.
		/// </summary>
		CustomResourceManager()
		{
			// N.B. intentionally left as InvariantCulture
			culture = CultureInfo.InvariantCulture;
		}

		public static CustomResourceManager Instance
		{
			get
			{
				return instance;
			}
		}

		public Assembly CallingAssembly
		{
			get { return assembly; }
			set
			{
				try
				{
					assembly = value;
					// The base name is the assembly's simple name followed by
					// ".Resources.Resources"; an assembly named Foo gives
					// "Foo.Resources.Resources". Creating the manager loads nothing, so a wrong
					// name surfaces later as a MissingManifestResourceException from GetString or
					// GetObject.
					resMgr = new ResourceManager(string.Format("{0}.{1}.{1}", assembly.GetName().Name, "Resources"), assembly);
					if (resMgr == null)
					{
						throw new InvalidOperationException("Unable to create the CustomResourceManager");
					}
				}
				catch (Exception)
				{
					// Any failure, such as a null assembly, clears both fields before rethrowing,
					// so the singleton never pairs an assembly with a manager built for another
					// one. The previously set assembly is lost as well.
					assembly = null;
					resMgr = null;
					throw;
				}
			}
		}

		public CultureInfo Culture
		{
			get { return culture; }
			set
			{
				// Assigning a culture equal to the current one under CultureInfo.Equals changes
				// nothing and raises no event, so setting the same culture twice reapplies
				// nothing.
				if (!culture.Equals(value))
				{
					culture = value;
					OnCultureChanged(EventArgs.Empty);
				}
			}
		}

		public bool IsDefaultCulture
		{
			// Compares names against the thread's current culture; with Culture set to ru-RU on a
			// thread running en-US the result is false.
			get { return culture.Name == CultureInfo.CurrentCulture.Name; }
		}

		/// <summary>
		/// Builds Russian date and number formats by hand and installs them on a ru-RU culture, so
		/// output follows these tables rather than the formats the operating system supplies for
		/// ru-RU.
		/// </summary>
		private CultureInfo CreateRussianCulture()
		{
			DateTimeFormatInfo dateTimeFormat = new DateTimeFormatInfo();
			dateTimeFormat.AbbreviatedDayNames = new string[] { "Вс", "Пн", "Вт", "Ср", "Чт", "Пт", "Сб" };
			// Month name arrays hold 13 entries because DateTimeFormatInfo requires a thirteenth
			// slot for 13-month calendars and throws on shorter arrays; the day arrays hold
			// exactly seven, Sunday first.
			dateTimeFormat.AbbreviatedMonthGenitiveNames = new string[] { "янв", "фев", "мар", "апр", "май", "июн", "июл", "авг", "сен", "окт", "ноя", "дек", "" };
			dateTimeFormat.AbbreviatedMonthNames = new string[] { "янв", "фев", "мар", "апр", "май", "июн", "июл", "авг", "сен", "окт", "ноя", "дек", "" };
			dateTimeFormat.AMDesignator = "";
			dateTimeFormat.Calendar = new GregorianCalendar();
			dateTimeFormat.CalendarWeekRule = CalendarWeekRule.FirstDay;
			dateTimeFormat.DateSeparator = ".";
			dateTimeFormat.DayNames = new string[] { "воскресенье", "понедельник", "вторник", "среда", "четверг", "пятница", "суббота" };
			dateTimeFormat.FirstDayOfWeek = DayOfWeek.Monday;
			dateTimeFormat.FullDateTimePattern = "d MMMM yyyy 'г.' H:mm:ss";
			dateTimeFormat.LongDatePattern = "d MMMM yyyy 'г.'";
			dateTimeFormat.LongTimePattern = "H:mm:ss";
			dateTimeFormat.MonthDayPattern = "MMMM dd";
			dateTimeFormat.MonthGenitiveNames = new string[] { "января", "февраля", "марта", "апреля", "мая", "июня", "июля", "августа", "сентября", "октября", "ноября", "декабря", "" };
			dateTimeFormat.MonthNames = new string[] { "Январь", "Февраль", "Март", "Апрель", "Май", "Июнь", "Июль", "Август", "Сентябрь", "Октябрь", "Ноябрь", "Декабрь", "" };
			dateTimeFormat.PMDesignator = "";
			dateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
			dateTimeFormat.ShortestDayNames = new string[] { "Вс", "Пн", "Вт", "Ср", "Чт", "Пт", "Сб" };
			dateTimeFormat.ShortTimePattern = "H:mm";
			dateTimeFormat.TimeSeparator = ":";
			dateTimeFormat.YearMonthPattern = "MMMM yyyy 'г.'";

			// With these settings 1234567.891 formatted with "N" gives 1 234 567,89 using no-break
			// spaces. "C" on 1234.5 gives 1234,50р. because the currency group separator is empty
			// and positive pattern 1 puts the symbol right after the number.
			NumberFormatInfo numberFormat = new NumberFormatInfo();
			numberFormat.CurrencyDecimalDigits = 2;
			numberFormat.CurrencyDecimalSeparator = ",";
			numberFormat.CurrencyGroupSeparator = "";
			numberFormat.CurrencyGroupSizes = new int[] { 3 };
			numberFormat.CurrencyNegativePattern = 5;
			numberFormat.CurrencyPositivePattern = 1;
			numberFormat.CurrencySymbol = "р.";
			numberFormat.NaNSymbol = "NaN";
			numberFormat.NegativeInfinitySymbol = "-бесконечность";
			numberFormat.NegativeSign = "-";
			numberFormat.NumberDecimalDigits = 2;
			numberFormat.NumberDecimalSeparator = ",";
			numberFormat.NumberGroupSeparator = "\u00A0";
			numberFormat.NumberGroupSizes = new int[] { 3 };
			numberFormat.NumberNegativePattern = 1;
			numberFormat.PercentDecimalDigits = 2;
			numberFormat.PercentDecimalSeparator = ",";
			numberFormat.PercentGroupSeparator = "\u00A0";
			numberFormat.PercentGroupSizes = new int[] { 3 };
			numberFormat.PercentNegativePattern = 1;
			numberFormat.PercentPositivePattern = 1;
			numberFormat.PercentSymbol = "%";
			numberFormat.PerMilleSymbol = "‰";
			numberFormat.PositiveInfinitySymbol = "бесконечность";
			numberFormat.PositiveSign = "+";

			// The culture from CreateSpecificCulture is not read-only, which is what allows its
			// two format objects to be replaced.
			CultureInfo russianCulture = CultureInfo.CreateSpecificCulture(RussianCultureName);
			russianCulture.DateTimeFormat = dateTimeFormat;
			russianCulture.NumberFormat = numberFormat;

			return russianCulture;
		}

		public ResourceManager ResourceManager
		{
			get { return resMgr; }
		}

		/// <summary>
		/// Only the exact, case-sensitive name "ru" gets the hand-built formats; "ru-RU" or "RU"
		/// goes to the CultureInfo constructor and gets the system formats. An unknown name makes
		/// that constructor throw. The result is not stored, so callers assign it to Culture
		/// themselves.
		/// </summary>
		public CultureInfo GetCulture(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			string tmp = name;
			CultureInfo result;
			switch (tmp)
			{
				case "ru":
					result = CreateRussianCulture();
					break;
				default:
					result = new CultureInfo(name);
					break;
			}
			return result;
		}

		public object GetObject(string name)
		{
			// Both lookups use the held culture, not the thread's, and the ResourceManager falls
			// back to neutral resources when that culture has no entry.
			return resMgr.GetObject(name, culture);
		}

		public string GetString(string name)
		{
			return resMgr.GetString(name, culture);
		}

		private void OnCultureChanged(EventArgs e)
		{
			if (CultureChanged != null)
			{
				CultureChanged(null, e);
			}
		}

		/// <summary>
		/// Reapplies the designer resources of the control's own type. The root gets the entries
		/// stored under "$this", and every descendant at any depth gets the entries stored under
		/// its Name. Properties with no entry keep their current values.
		/// </summary>
		public void UpdateControls(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			ComponentResourceManager resources = new ComponentResourceManager(control.GetType());
			resources.ApplyResources(control, "$this", culture);
			foreach (Control childControl in control.Controls)
			{
				UpdateControlsInternal(resources, childControl, culture);
			}
		}

		private void UpdateControlsInternal(ComponentResourceManager resources, Control control, CultureInfo culture)
		{
			// Nested user controls are looked up by Name in the root type's resources, not in
			// their own type's resources.
			resources.ApplyResources(control, control.Name, culture);
			foreach (Control childControl in control.Controls)
			{
				UpdateControlsInternal(resources, childControl, culture);
			}
		}

		/// <summary>
		/// Covers components outside the Controls tree, which UpdateControls never reaches; name is
		/// the resource key prefix the designer used for that component in the owner type's
		/// resources.
		/// </summary>
		public void UpdateComponentByName(Control owner, Component component, string name)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}
			if (component == null)
			{
				throw new ArgumentNullException("component");
			}
			ComponentResourceManager resources = new ComponentResourceManager(owner.GetType());
			resources.ApplyResources(component, name, culture);
		}
	}
}
