/*
 * Pairs a two-letter country code with a display name and keeps one static table of such pairs for
 * the rest of the program to read. Lookups walk the table from its first entry, compare
 * case-insensitively with ordinal rules and stop at the first hit, so table order decides which
 * entry wins if a code or name ever appears twice. GetCountryDescription and
 * GetCountrySelectionByCode map codes to names, GetCountrySelectionByDescription maps names back,
 * and All and AllDescriptions hand out the whole table in its stored order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorvodor.IQ.Common
{
	/// <summary>
	/// One code and name pair. Neither Equals nor GetHashCode is overridden, so two pairs with the
	/// same code compare unequal unless they are the same object.
	/// </summary>
	public class CountrySelection
	{
		/// <summary>
		/// The code used as the lookup key; readonly, so it is fixed once the constructor runs.
		/// </summary>
		private readonly string value;
		/// <summary>
		/// The display name; it is assigned only in the constructor here, so in practice it stays
		/// fixed as well.
		/// </summary>
		private string description;

		/// <summary>
		/// Stores both arguments as given, with no null check and no case change; case needs no
		/// normalizing because every lookup below ignores it.
		/// </summary>
		public CountrySelection(string value, string description)
		{
			this.value = value;
			this.description = description;
		}

		public string Value
		{
			get { return value; }
		}

		public string Description
		{
			get { return description; }
		}

		/// <summary>
		/// Returns the name rather than the code, so anything that shows the object through
		/// ToString, such as a list or combo box with no display member set, displays the name.
		/// GetCountryDescription also relies on this to produce its result.
		/// </summary>
		override public string ToString()
		{
			return description;
		}

		/// <summary>
		/// The single shared table, built once when the type is initialized; each Description is
		/// read from the matching CountryNames member at that moment. US and CA sit ahead of the
		/// rest, so they head every list drawn from All or AllDescriptions. Moving an entry changes
		/// display order and which entry wins on a duplicate.
		/// </summary>
		static readonly CountrySelection[] allCountries = new CountrySelection[]
		{
			new CountrySelection("US", CountryNames.US), 
			new CountrySelection("CA", CountryNames.CA), 
			new CountrySelection("AF", CountryNames.AF),
			new CountrySelection("AL", CountryNames.AL), 
			new CountrySelection("DZ", CountryNames.DZ),
			new CountrySelection("AS", CountryNames.AS),
			new CountrySelection("AD", CountryNames.AD),
			new CountrySelection("AO", CountryNames.AO),
			new CountrySelection("AI", CountryNames.AI),
			new CountrySelection("AQ", CountryNames.AQ),
			new CountrySelection("AG", CountryNames.AG),
			new CountrySelection("AR", CountryNames.AR),
			new CountrySelection("AM", CountryNames.AM),
			new CountrySelection("AW", CountryNames.AW),
			new CountrySelection("AU", CountryNames.AU),
			new CountrySelection("AT", CountryNames.AT),
			new CountrySelection("AZ", CountryNames.AZ),
			new CountrySelection("BS", CountryNames.BS),
			new CountrySelection("BH", CountryNames.BH),
			new CountrySelection("BD", CountryNames.BD),
			new CountrySelection("BB", CountryNames.BB),
			new CountrySelection("BY", CountryNames.BY),
			new CountrySelection("BE", CountryNames.BE),
			new CountrySelection("BZ", CountryNames.BZ),
			new CountrySelection("BJ", CountryNames.BJ),
			new CountrySelection("BM", CountryNames.BM),
			new CountrySelection("BT", CountryNames.BT),
			new CountrySelection("BO", CountryNames.BO),
			new CountrySelection("BA", CountryNames.BA),
			new CountrySelection("BW", CountryNames.BW),
			new CountrySelection("BR", CountryNames.BR),
			new CountrySelection("BN", CountryNames.BN),
			new CountrySelection("BG", CountryNames.BG),
			new CountrySelection("BF", CountryNames.BF),
			new CountrySelection("BI", CountryNames.BI),
			new CountrySelection("KH", CountryNames.KH),
			new CountrySelection("CM", CountryNames.CM),
			new CountrySelection("CV", CountryNames.CV),
			new CountrySelection("KY", CountryNames.KY),
			new CountrySelection("CF", CountryNames.CF),
			new CountrySelection("CL", CountryNames.CL),
			new CountrySelection("CN", CountryNames.CN),
			new CountrySelection("CO", CountryNames.CO),
			new CountrySelection("CD", CountryNames.CD),
			new CountrySelection("CR", CountryNames.CR),
			new CountrySelection("CI", CountryNames.CI),
			new CountrySelection("HR", CountryNames.HR),
			new CountrySelection("CU", CountryNames.CU),
			new CountrySelection("CY", CountryNames.CY),
			new CountrySelection("CZ", CountryNames.CZ),
			new CountrySelection("DK", CountryNames.DK),
			new CountrySelection("DM", CountryNames.DM),
			new CountrySelection("DO", CountryNames.DO),
			new CountrySelection("EC", CountryNames.EC),
			new CountrySelection("EG", CountryNames.EG),
			new CountrySelection("SV", CountryNames.SV),
			new CountrySelection("GQ", CountryNames.GQ),
			new CountrySelection("EE", CountryNames.EE),
			new CountrySelection("ET", CountryNames.ET),
			new CountrySelection("FO", CountryNames.FO),
			new CountrySelection("FJ", CountryNames.FJ),
			new CountrySelection("FI", CountryNames.FI),
			new CountrySelection("FR", CountryNames.FR),
			new CountrySelection("GF", CountryNames.GF),
			new CountrySelection("PF", CountryNames.PF),
			new CountrySelection("GA", CountryNames.GA),
			new CountrySelection("GM", CountryNames.GM),
			new CountrySelection("GE", CountryNames.GE),
			new CountrySelection("DE", CountryNames.DE),
			new CountrySelection("GH", CountryNames.GH),
			new CountrySelection("GI", CountryNames.GI),
			new CountrySelection("GR", CountryNames.GR),
			new CountrySelection("GL", CountryNames.GL),
			new CountrySelection("GD", CountryNames.GD),
			new CountrySelection("GP", CountryNames.GP),
			new CountrySelection("GU", CountryNames.GU),
			new CountrySelection("GT", CountryNames.GT),
			new CountrySelection("GN", CountryNames.GN),
			new CountrySelection("GY", CountryNames.GY),
			new CountrySelection("HT", CountryNames.HT),
			new CountrySelection("VA", CountryNames.VA),
			new CountrySelection("HN", CountryNames.HN),
			new CountrySelection("HK", CountryNames.HK),
			new CountrySelection("HU", CountryNames.HU),
			new CountrySelection("IS", CountryNames.IS),
			new CountrySelection("IN", CountryNames.IN),
			new CountrySelection("ID", CountryNames.ID),
			new CountrySelection("IR", CountryNames.IR),
			new CountrySelection("IQ", CountryNames.IQ),
			new CountrySelection("IE", CountryNames.IE),
			new CountrySelection("IL", CountryNames.IL),
			new CountrySelection("IT", CountryNames.IT),
			new CountrySelection("JM", CountryNames.JM),
			new CountrySelection("JP", CountryNames.JP),
			new CountrySelection("JO", CountryNames.JO),
			new CountrySelection("KZ", CountryNames.KZ),
			new CountrySelection("KE", CountryNames.KE),
			new CountrySelection("KP", CountryNames.KP),
			new CountrySelection("KR", CountryNames.KR),
			new CountrySelection("KW", CountryNames.KW),
			new CountrySelection("KG", CountryNames.KG),
			new CountrySelection("LA", CountryNames.LA),
			new CountrySelection("LV", CountryNames.LV),
			new CountrySelection("LB", CountryNames.LB),
			new CountrySelection("LS", CountryNames.LS),
			new CountrySelection("LY", CountryNames.LY),
			new CountrySelection("LI", CountryNames.LI),
			new CountrySelection("LT", CountryNames.LT),
			new CountrySelection("LU", CountryNames.LU),
			new CountrySelection("MO", CountryNames.MO),
			new CountrySelection("MK", CountryNames.MK),
			new CountrySelection("MG", CountryNames.MG),
			new CountrySelection("MW", CountryNames.MW),
			new CountrySelection("MY", CountryNames.MY),
			new CountrySelection("MV", CountryNames.MV),
			new CountrySelection("ML", CountryNames.ML),
			new CountrySelection("MT", CountryNames.MT),
			new CountrySelection("MQ", CountryNames.MQ),
			new CountrySelection("MR", CountryNames.MR),
			new CountrySelection("MU", CountryNames.MU),
			new CountrySelection("MX", CountryNames.MX),
			new CountrySelection("FM", CountryNames.FM),
			new CountrySelection("MD", CountryNames.MD),
			new CountrySelection("MC", CountryNames.MC),
			new CountrySelection("MN", CountryNames.MN),
			new CountrySelection("ME", CountryNames.ME),
			new CountrySelection("MA", CountryNames.MA),
			new CountrySelection("MZ", CountryNames.MZ),
			new CountrySelection("MM", CountryNames.MM),
			new CountrySelection("NA", CountryNames.NA),
			new CountrySelection("NP", CountryNames.NP),
			new CountrySelection("NL", CountryNames.NL),
			new CountrySelection("AN", CountryNames.AN),
			new CountrySelection("NC", CountryNames.NC),
			new CountrySelection("NZ", CountryNames.NZ),
			new CountrySelection("NI", CountryNames.NI),
			new CountrySelection("NE", CountryNames.NE),
			new CountrySelection("NG", CountryNames.NG),
			new CountrySelection("NO", CountryNames.NO),
			new CountrySelection("OM", CountryNames.OM),
			new CountrySelection("PK", CountryNames.PK),
			new CountrySelection("PS", CountryNames.PS),
			new CountrySelection("PA", CountryNames.PA),
			new CountrySelection("PG", CountryNames.PG),
			new CountrySelection("PY", CountryNames.PY),
			new CountrySelection("PE", CountryNames.PE),
			new CountrySelection("PH", CountryNames.PH),
			new CountrySelection("PL", CountryNames.PL),
			new CountrySelection("PT", CountryNames.PT),
			new CountrySelection("PR", CountryNames.PR),
			new CountrySelection("QA", CountryNames.QA),
			new CountrySelection("RE", CountryNames.RE),
			new CountrySelection("RO", CountryNames.RO),
			new CountrySelection("RU", CountryNames.RU),
			new CountrySelection("RW", CountryNames.RW),
			new CountrySelection("SH", CountryNames.SH),
			new CountrySelection("LC", CountryNames.LC),
			new CountrySelection("WS", CountryNames.WS),
			new CountrySelection("SM", CountryNames.SM),
			new CountrySelection("SA", CountryNames.SA),
			new CountrySelection("SN", CountryNames.SN),
			new CountrySelection("RS", CountryNames.RS),
			new CountrySelection("SL", CountryNames.SL),
			new CountrySelection("SG", CountryNames.SG),
			new CountrySelection("SK", CountryNames.SK),
			new CountrySelection("SI", CountryNames.SI),
			new CountrySelection("ZA", CountryNames.ZA),
			new CountrySelection("ES", CountryNames.ES),
			new CountrySelection("LK", CountryNames.LK),
			new CountrySelection("SD", CountryNames.SD),
			new CountrySelection("SR", CountryNames.SR),
			new CountrySelection("SZ", CountryNames.SZ),
			new CountrySelection("SE", CountryNames.SE),
			new CountrySelection("CH", CountryNames.CH),
			new CountrySelection("SY", CountryNames.SY),
			new CountrySelection("TW", CountryNames.TW),
			new CountrySelection("TJ", CountryNames.TJ),
			new CountrySelection("TZ", CountryNames.TZ),
			new CountrySelection("TH", CountryNames.TH),
			new CountrySelection("TG", CountryNames.TG),
			new CountrySelection("TO", CountryNames.TO),
			new CountrySelection("TT", CountryNames.TT),
			new CountrySelection("TN", CountryNames.TN),
			new CountrySelection("TR", CountryNames.TR),
			new CountrySelection("TM", CountryNames.TM),
			new CountrySelection("UG", CountryNames.UG),
			new CountrySelection("UA", CountryNames.UA),
			new CountrySelection("AE", CountryNames.AE),
			new CountrySelection("GB", CountryNames.GB),
			new CountrySelection("UY", CountryNames.UY),
			new CountrySelection("UZ", CountryNames.UZ),
			new CountrySelection("VU", CountryNames.VU),
			new CountrySelection("VE", CountryNames.VE),
			new CountrySelection("VN", CountryNames.VN),
			new CountrySelection("VG", CountryNames.VG),
			new CountrySelection("VI", CountryNames.VI),
			new CountrySelection("WF", CountryNames.WF),
			new CountrySelection("YE", CountryNames.YE),
			new CountrySelection("YU", CountryNames.YU),
			new CountrySelection("ZM", CountryNames.ZM),
			new CountrySelection("ZW", CountryNames.ZW)
		};

		/// <summary>
		/// Hands out the table itself, not a copy. Readonly fixes only the field's reference, so an
		/// element assigned through this array changes what every later lookup and enumeration
		/// sees.
		/// </summary>
		public static CountrySelection[] All
		{
			get { return allCountries; }
		}

		/// <summary>
		/// Lazily yields each name in table order. Nothing runs until enumeration starts, and each
		/// new enumeration walks the table again from the first entry.
		/// </summary>
		public static IEnumerable<string> AllDescriptions
		{
			get
			{
				foreach (CountrySelection country in allCountries)
				{
					yield return country.Description;
				}
			}
		}

		/// <summary>
		/// Returns the name for a code, or an empty string when nothing matches. For example "gb"
		/// matches the entry with value "GB" because case is ignored, and that entry's ToString,
		/// its name, is returned. A null code compares as less than any non-null value, so it
		/// matches nothing and also yields the empty string rather than throwing.
		/// </summary>
		public static string GetCountryDescription(string code)
		{
			foreach (CountrySelection sel in allCountries)
			{
				// Ordinal comparison keeps culture settings from changing the result; only letter
				// case is ignored, so a padded code such as "GB " still fails to match.
				if (string.Compare(code, sel.Value, StringComparison.OrdinalIgnoreCase) == 0)
					return sel.ToString();
			}

			// Empty string rather than null, so callers can display the result directly;
			// GetCountrySelectionByCode returns null for the same miss.
			return string.Empty;
		}

		/// <summary>
		/// Same scan as GetCountryDescription but returns the entry itself, or null when no code
		/// matches, so callers must check for null before reading Value or Description.
		/// </summary>
		public static CountrySelection GetCountrySelectionByCode(string code)
		{
			foreach (CountrySelection sel in allCountries)
			{
				// Reads the private field directly; it holds the same value the Value property
				// returns.
				if (string.Compare(code, sel.value, StringComparison.OrdinalIgnoreCase) == 0)
					return sel;
			}

			return null;
		}

		/// <summary>
		/// Reverse lookup from a displayed name, for example a string taken from AllDescriptions.
		/// The whole name must match apart from letter case; a partial or padded name returns null,
		/// as does any name absent from the table.
		/// </summary>
		public static CountrySelection GetCountrySelectionByDescription(string description)
		{
			foreach (CountrySelection sel in allCountries)
			{
				// Being ordinal, the comparison treats names that differ in accents or other
				// culture-sensitive forms as different.
				if (string.Compare(description, sel.Description, StringComparison.OrdinalIgnoreCase) == 0)
					return sel;
			}

			return null;
		}
	}
}
