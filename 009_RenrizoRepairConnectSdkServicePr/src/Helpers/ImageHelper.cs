using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Helpers
{
    /// <summary>
    /// Reads graphic references out of wiring/connector XML and article HTML, and decodes the
    /// graphic data the image service returns: a Graphic element whose text is the base64 image.
    /// </summary>
    public class ImageHelper
    {
        public const string DefaultImageType = "JPG";

        /// <summary>
        /// One item per Graphic element that has an ID, in document order.
        /// </summary>
        public static List<ImageItem> GetImageItems(string xmlData)
        {
            return XDocument.Parse(xmlData).Descendants()
                .Where(e => e.Name.LocalName == "Graphic" && e.Attribute("ID") != null)
                .Select(e => new ImageItem
                {
                    Id = (string)e.Attribute("ID"),
                    Type = (string)e.Attribute("Type") ?? DefaultImageType,
                    Caption = (string)e.Attribute("Caption") ?? string.Empty
                })
                .ToList();
        }

        /// <summary>
        /// One item per img tag; the graphic id is the last segment of its src (after '/' or '='),
        /// the caption its alt text.
        /// </summary>
        public static List<ImageItem> GetImageItemsFromHtml(string html)
        {
            var items = new List<ImageItem>();
            foreach (Match tag in Regex.Matches(html, "<img\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                var src = Regex.Match(tag.Value, "src\\s*=\\s*[\"']?([^'\" >]+)", RegexOptions.IgnoreCase);
                if (!src.Success)
                {
                    continue;
                }
                var id = src.Groups[1].Value;
                id = id.Substring(Math.Max(id.LastIndexOf('/'), id.LastIndexOf('=')) + 1);
                var alt = Regex.Match(tag.Value, "alt\\s*=\\s*[\"']([^'\"]*)", RegexOptions.IgnoreCase);
                items.Add(new ImageItem { Id = id, Caption = alt.Success ? alt.Groups[1].Value : string.Empty });
            }
            return items;
        }

        public static Bitmap DecodeImageFromXml(string xmlData)
        {
            return new Bitmap(new MemoryStream(DecodeSvgImageDataFromXml(xmlData)));
        }

        public static byte[] DecodeSvgImageDataFromXml(string xmlData)
        {
            return Convert.FromBase64String(XElement.Parse(xmlData).Value.Trim());
        }
    }
}
