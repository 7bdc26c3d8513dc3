using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers
{
	/// <summary>
	/// MTC XML data to .NET class helper
	/// </summary>
	public class MtcHelper
	{
		/// <summary>
		/// Deserialize a string with MTC xml data
		/// </summary>
		/// <param name="xmlData"></param>
		/// <returns></returns>
		public static List<Year> DeserializeYears(string xmlData)
		{
			// Null or empty input yields an empty list, never null.
			var years = new List<Year>();

			if (string.IsNullOrEmpty(xmlData) == false)
			{
				// Parsing throws XmlException if the repaired text is still not well-formed XML.
				var xDoc = XDocument.Parse(FixUnescapedAmpersands(xmlData));

				var serializer = new XmlSerializer(typeof(MtcYears));

				var data = (MtcYears)serializer.Deserialize(new StringReader(xDoc.ToString()));

				// Years, makes and models are sorted by Name. Engines and vehicles keep document
				// order.
				years = data.Years.OrderBy(x => x.Name).ToList();
			}

			return years;
		}

		/// <summary>
		/// Deserialize a string with MTC xml data
		/// </summary>
		/// <param name="xmlData"></param>
		/// <returns></returns>
		public static List<Make> DeserializeMakes(string xmlData)
		{
			var makes = new List<Make>();

			if (string.IsNullOrEmpty(xmlData) == false)
			{
				var xDoc = XDocument.Parse( FixUnescapedAmpersands(xmlData) );

				var serializer = new XmlSerializer(typeof(MtcMakes));

				var data = (MtcMakes)serializer.Deserialize(new StringReader(xDoc.ToString()));

				makes = data.Makes.OrderBy(x => x.Name).ToList();
			}

			return makes;
		}

		/// <summary>
		/// Deserialize a string with MTC xml data
		/// </summary>
		/// <param name="xmlData"></param>
		/// <returns></returns>
		public static List<Model> DeserializeModels(string xmlData)
		{
			var models = new List<Model>();

			if (string.IsNullOrEmpty(xmlData) == false)
			{
				var xDoc = XDocument.Parse(FixUnescapedAmpersands(xmlData));

				var serializer = new XmlSerializer(typeof (MtcModels));

				var data = (MtcModels) serializer.Deserialize(new StringReader(xDoc.ToString()));

			    models = data.Models.OrderBy(x=>x.Name).ToList();
			}

			return models;
		}

		/// <summary>
		/// Deserialize a string with MTC xml data
		/// </summary>
		/// <param name="xmlData"></param>
		/// <returns></returns>
		public static List<Engine> DeserializeEngines(string xmlData)
		{
			var engines = new List<Engine>();

			if (string.IsNullOrEmpty(xmlData) == false)
			{
				var xDoc = XDocument.Parse(FixUnescapedAmpersands(xmlData));

				var serializer = new XmlSerializer(typeof(MtcEngines));

				var engineData = (MtcEngines)serializer.Deserialize(new StringReader(xDoc.ToString()));

				// Engines stay in document order and are not sorted.
				engines = engineData.Engines.ToList();
			}

			return engines;
		}

		/// <summary>
		/// Deserialize a string with MTC xml data
		/// </summary>
		/// <param name="xmlData"></param>
		/// <returns></returns>
		public static List<Vehicle> DeserializeVehicles(string xmlData)
		{
			var vehicles = new List<Vehicle>();

			if (string.IsNullOrEmpty(xmlData) == false)
			{
				var xDoc = XDocument.Parse(FixUnescapedAmpersands(xmlData));

				var serializer = new XmlSerializer(typeof(MtcVehicles));

				var xmlDeserialized = (MtcVehicles)serializer.Deserialize(new StringReader(xDoc.ToString()));

				vehicles = xmlDeserialized.Vehicles.ToList();
			}

			return vehicles;
		}


		/// <summary>
		/// XML string escape chars trimmed of the leading ampersand that precedes them
		/// </summary>
		private static string[] TrimmedEscapeChars = new string[] { 
			"quot;", 
			"apos;", 
			"lt;", 
			"gt;", 
			"amp;"};

		/// <summary>
		/// The web service may send back XML containing unescaped & values,
		/// so the string received is not valid XML.
		/// This fixes the issue by replacing instances of & with &amp;
		/// </summary>
		/// <param name="xmlData"></param>
		/// <returns></returns>
		private static string FixUnescapedAmpersands(string xmlData)
		{
			// Null, empty or ampersand-free input is returned unchanged, so the split below always
			// yields at least two segments.
			if (string.IsNullOrEmpty(xmlData) || xmlData.Contains('&') == false)
				return xmlData;

			//split on ampersands to inspect whether we have unescaped ampersands buts leaves escaped ones
			var dataSplitOnAmpersands = xmlData.Split('&');

			// The first segment comes before any ampersand, so it is copied as is.
			var returnval = new StringBuilder(dataSplitOnAmpersands[0]);

			// Each later segment lost its leading '&' in the split. It gets "&amp;" back unless it
			// starts a known entity, so "A&B &amp; C" splits into "A", "B ", "amp; C" and becomes
			// "A&amp;B &amp; C".
			for (var i = 1; i < dataSplitOnAmpersands.Length; i++)
			{
				if (CheckUnescapedAmpersand(dataSplitOnAmpersands[i]))
				{
					returnval.Append("&amp;");
				}
				else
				{
					returnval.Append("&");
				}
				returnval.Append(dataSplitOnAmpersands[i]);
			}

			return returnval.ToString();
		}

		/// <summary>
		/// Returns true when the section following an ampersand does not start with a known escape sequence
		/// </summary>
		/// <param name="dataSection"></param>
		/// <returns></returns>
		private static bool CheckUnescapedAmpersand(string dataSection)
		{
			// Only these five named entities count as escaped. Any other text after '&' marks a
			// literal ampersand, including the empty segment left by a trailing '&'.
			foreach (var escapedChar in TrimmedEscapeChars)
			{
				if (dataSection.StartsWith(escapedChar))
					return false;
			}

			return true;
		}
	}
}
