/*
 * Builds a tree of element objects from an HtmlAgilityPack node and resolves each element's style.
 * The constructor parses child nodes at once, and each child's constructor parses its own
 * children, so the whole subtree exists before any derived constructor body runs. Tags map to
 * element classes, non-blank text becomes HtmlText, and an unknown tag throws, aborting the build.
 * Style is computed on first read by cloning the parent's style, or DefaultStyle at the root, and
 * merging an inline style attribute whose font sizes are resolved against the parent's size and
 * the document Scale.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using HtmlAgilityPack;
using Dorvodor.IQ.SimpleHtml;

#endregion

namespace Dorvodor.IQ.SimpleHtml
{
	public class HtmlElement
	{
		#region Private Fields

		/// <summary>
		/// Cached result of GetStyle; null until Style is first read or set.
		/// </summary>
		private HtmlStyle style;

		#endregion

		#region Internal Constructors

		internal HtmlElement(HtmlDocument document, HtmlElement parent, HtmlNode node)
		{
			this.Document = document;
			this.Node = node;
			this.Parent = parent;
			this.Elements = new List<HtmlElement>();

			// Runs inside the base constructor, so while children are being created the derived
			// class's own constructor body has not run yet.
			this.ParseChildElements(node);
		}

		#endregion

		#region Properties

		public HtmlDocument Document { get; private set; }

		public IList<HtmlElement> Elements { get; private set; }

		public HtmlNode Node { get; private set; }

		public HtmlElement Parent { get; private set; }

		/// <summary>
		/// Builds a new instance on every read; the root clones it in GetStyle and reads its font
		/// size in GetFontSize.
		/// </summary>
		public virtual HtmlStyle DefaultStyle
		{
			get
			{
				HtmlStyle defaultStyle = new HtmlStyle(this.Document);

				defaultStyle.BackColor = Color.White;
				defaultStyle.FontFamily = "Arial";
				defaultStyle.FontSize = 10.0F;
				defaultStyle.FontStyle = FontStyle.Regular;
				defaultStyle.ForeColor = Color.Black;
				defaultStyle.ListStyle = HtmlUnorderedListType.Round;

				return defaultStyle;
			}
		}

		/// <summary>
		/// Finds this element's index in the parent's Elements and returns the entry after it, or
		/// null when this is last or not in the list.
		/// </summary>
		public HtmlElement NextElement
		{
			get
			{
				int index = this.Parent.Elements.IndexOf(this);

				if (index != -1)
				{
					int nextIndex = index + 1;

					if (nextIndex <= this.Parent.Elements.Count - 1)
					{
						return this.Parent.Elements[nextIndex];
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Mirror of NextElement: null when this is the first entry or is not found.
		/// </summary>
		public HtmlElement PreviousElement
		{
			get
			{
				int index = this.Parent.Elements.IndexOf(this);

				if (index != -1)
				{
					int previousIndex = index - 1;

					if (previousIndex >= 0)
					{
						return this.Parent.Elements[previousIndex];
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Computed once and cached; setting a value replaces the cache but does not recompute
		/// styles that children have already cached.
		/// </summary>
		public virtual HtmlStyle Style
		{
			get
			{
				if (this.style == null)
				{
					this.style = this.GetStyle();
				}
				return this.style;
			}
			set { this.style = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads the parent's virtual Style, so overrides such as a heading's font settings flow
		/// down to descendants. If several attributes are named style (any case), the last one
		/// wins; Merge receives the element's own style first and the inherited one second.
		/// </summary>
		protected virtual HtmlStyle GetStyle()
		{
			HtmlStyle style = null;

			// If there is no parent, fall back to the default style, and clone it.
			if (this.Parent == null)
			{
				style = (HtmlStyle)this.DefaultStyle.Clone();
			}
			// If there is a parent, clone that element's style
			else
			{
				style = (HtmlStyle)this.Parent.Style.Clone();
			}

			// Parse any style attributes
			HtmlStyle elementStyle = null;

			if (this.Node != null)
			{
				foreach (HtmlAttribute attribute in this.Node.Attributes)
				{
					switch (attribute.Name.ToLower())
					{
						case "style":
							elementStyle = this.ParseStyleAttribute(attribute);
							break;
					}
				}
			}

			// Merge the element's style with the inherited style
			if (elementStyle != null)
			{
				style = HtmlStyle.Merge(elementStyle, style);
			}

			return style;
		}

		/// <summary>
		/// Checks direct children only; deeper descendants are not searched.
		/// </summary>
		public bool ContainsElement<T>() where T : HtmlElement
		{
			foreach (HtmlElement element in this.Elements)
			{
				if (element is T)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Walks up past non-element nodes, such as the document node, returning the nearest
		/// element ancestor or null.
		/// </summary>
		protected HtmlNode GetParentNode(HtmlNode node)
		{
			HtmlNode parentNode = null;

			if (node != null)
			{
				parentNode = node.ParentNode;

				while (parentNode != null)
				{
					if (parentNode.NodeType == HtmlNodeType.Element)
					{
						break;
					}

					parentNode = parentNode.ParentNode;
				}
			}

			return parentNode;
		}

		/// <summary>
		/// Starts at the element's parent, not the element itself, and returns the nearest ancestor
		/// of type T, or null.
		/// </summary>
		protected static T GetParentElement<T>(HtmlElement element) where T : HtmlElement
		{
			HtmlElement parentElement = null;

			if (element != null)
			{
				parentElement = element.Parent;

				while (parentElement != null)
				{
					if (parentElement is T)
					{
						break;
					}

					parentElement = parentElement.Parent;
				}
			}

			return parentElement as T;
		}

		/// <summary>
		/// Returns the nearest earlier sibling of the given node type, skipping other types; null
		/// if none. GetNextSibling does the same forwards.
		/// </summary>
		protected HtmlNode GetPreviousSibling(HtmlNode node, HtmlNodeType nodeType)
		{
			HtmlNode sibling = null;

			if (node != null)
			{
				sibling = node.PreviousSibling;

				while (sibling != null)
				{
					if (sibling.NodeType == nodeType)
					{
						break;
					}

					sibling = sibling.PreviousSibling;
				}
			}

			return sibling;
		}

		protected HtmlNode GetNextSibling(HtmlNode node, HtmlNodeType nodeType)
		{
			HtmlNode sibling = null;

			if (node != null)
			{
				sibling = node.NextSibling;

				while (sibling != null)
				{
					if (sibling.NodeType == nodeType)
					{
						break;
					}

					sibling = sibling.NextSibling;
				}
			}

			return sibling;
		}

		/// <summary>
		/// Looks at direct children only; false for a null node or a node with no children.
		/// </summary>
		protected bool HasChildNodes(HtmlNode node, HtmlNodeType nodeType)
		{
			if (node != null)
			{
				if (node.HasChildNodes)
				{
					foreach (HtmlNode childNode in node.ChildNodes)
					{
						if (childNode.NodeType == nodeType)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Tag names match case-insensitively, and each recognised tag adds one child built with
		/// this element as its parent.
		/// </summary>
		private void ParseElement(HtmlNode node)
		{
			if (node.NodeType == HtmlNodeType.Element)
			{
				switch (node.Name.ToLower())
				{
					#region [ a ]

					case "a":
						HtmlHyperlink hyperlink = new HtmlHyperlink(this.Document, this, node);
						// The click goes through this parent first, so only links with a non-empty
						// Href reach the document.
						hyperlink.Clicked += this.Hyperlink_Clicked;

						this.Elements.Add(hyperlink);
						break;

					#endregion

					#region [ b ]

					case "b":
						this.Elements.Add(new HtmlBold(this.Document, this, node));
						break;

					#endregion

					#region [ br ]

					case "br":
						this.Elements.Add(new HtmlBr(this.Document, this, node));
						break;
					#endregion

					#region [ div ]

					case "div":
						this.Elements.Add(new HtmlDiv(this.Document, this, node));
						break;

					#endregion

					#region [ font ]
					case "font":
						this.Elements.Add(new HtmlFont(this.Document, this, node));
						break;
					#endregion

					#region [ h1, h2, h3, h4, h5, h6 ]

					case "h1":
						this.Elements.Add(new HtmlHeading1(this.Document, this, node));
						break;

					case "h2":
						this.Elements.Add(new HtmlHeading2(this.Document, this, node));
						break;

					case "h3":
						this.Elements.Add(new HtmlHeading3(this.Document, this, node));
						break;

					case "h4":
						this.Elements.Add(new HtmlHeading4(this.Document, this, node));
						break;

					case "h5":
						this.Elements.Add(new HtmlHeading5(this.Document, this, node));
						break;

					case "h6":
						this.Elements.Add(new HtmlHeading6(this.Document, this, node));
						break;

					#endregion

					#region [ i ]

					case "i":
						this.Elements.Add(new HtmlItalic(this.Document, this, node));
						break;
						#endregion

					#region [ img ]
					case "img":
						this.Elements.Add(new HtmlImage(this.Document, this, node));
						break;
					#endregion

					#region [ li ]

					case "li":
						this.Elements.Add(new HtmlListItem(this.Document, this, node));
						break;

					#endregion

					#region [ ol ]

					case "ol":
						this.Elements.Add(new HtmlOrderedList(this.Document, this, node));
						break;

					#endregion

					#region [ p ]

					case "p":
						this.Elements.Add(new HtmlParagraph(this.Document, this, node));
						break;

					#endregion

					#region [ strong ]

					case "strong":
						this.Elements.Add(new HtmlStrong(this.Document, this, node));
						break;

					#endregion

					#region [ style ]

					// No element is created, so nothing inside a style tag enters the tree.
					case "style":
						// Ignored
						break;

					#endregion

					#region [ table, td, tr ]

					case "table":
						this.Elements.Add(new HtmlTable(this.Document, this, node));
						break;

					case "td":
						this.Elements.Add(new HtmlTableCell(this.Document, this, node));
						break;

					case "tr":
						this.Elements.Add(new HtmlTableRow(this.Document, this, node));
						break;

					#endregion

					#region [ u ]

					case "u":
						this.Elements.Add(new HtmlUnderline(this.Document, this, node));
						break;

					#endregion

					#region [ ul ]

					case "ul":
						this.Elements.Add(new HtmlUnorderedList(this.Document, this, node));
						break;

					#endregion

					#region [ span ]

					// A span and all of its content likewise add nothing to the tree.
					case "span":
						// Ignored
						break;

					#endregion

					#region [ Unrecognized Element ]

					default:
						// One unsupported tag anywhere aborts building the whole tree.
						throw new ArgumentException(string.Format("Unrecognized element name: {0}", node.Name));

					#endregion
				}
			}
		}

		private void Hyperlink_Clicked(object sender, EventArgs e)
		{
			HtmlHyperlink hyperlink = (HtmlHyperlink)sender;

			if (string.IsNullOrEmpty(hyperlink.Href) == false)
			{
				this.Document.OnHyperlinkClicked(hyperlink);
			}
		}

		/// <summary>
		/// Only element and text nodes are used; comments and other node types are dropped.
		/// </summary>
		private void ParseChildElements(HtmlNode node)
		{
			foreach (HtmlNode childNode in node.ChildNodes)
			{
				switch (childNode.NodeType)
				{
					case HtmlNodeType.Element:
						this.ParseElement(childNode);
						break;

					case HtmlNodeType.Text:
						// Text that is empty or only whitespace adds no element; HtmlText still
						// gets the untrimmed node.
						string text = (childNode.InnerText != null) ? childNode.InnerText.Trim() : null;

						if (string.IsNullOrEmpty(text) == false)
						{
							this.Elements.Add(new HtmlText(this.Document, this, childNode));
						}

						break;
				}
			}
		}

		/// <summary>
		/// Splits declarations on ';' and each one into name and value on ':', so a declaration
		/// with a second colon is dropped. Property names match case-sensitively, and only those
		/// below are applied to the new style.
		/// </summary>
		private HtmlStyle ParseStyleAttribute(HtmlAttribute styleAttribute)
		{
			HtmlStyle style = new HtmlStyle(this.Document);
			Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();

			string value = styleAttribute.Value.Trim();
			string[] keyValuesArray = value.Split(';');

			foreach (string keyValueString in keyValuesArray)
			{
				if (string.IsNullOrEmpty(keyValueString) == false)
				{
					keyValueString.Trim();

					string[] keyValues = keyValueString.Split(':');

					if (keyValues.Length == 2)
					{
						// A property given twice in one style attribute keeps its last value.
						keyValuePairs[keyValues[0].Trim()] = keyValues[1].Trim();
					}
				}
			}

			if (keyValuePairs.ContainsKey("background-color"))
			{
				style.BackColor = HtmlColor.GetColorByValue(keyValuePairs["background-color"]);
			}

			if (keyValuePairs.ContainsKey("color"))
			{
				style.ForeColor = HtmlColor.GetColorByValue(keyValuePairs["color"]);
			}

			if (keyValuePairs.ContainsKey("font-family"))
			{
				style.FontFamily = keyValuePairs["font-family"];
			}

			if (keyValuePairs.ContainsKey("font-size"))
			{
				style.FontSize = this.GetFontSize(keyValuePairs["font-size"]);
			}

			if (keyValuePairs.ContainsKey("font-weight"))
			{
				string fontWeight = keyValuePairs["font-weight"];

				// Only the exact value bold sets a font style; other weights change nothing.
				switch (fontWeight)
				{
					case "bold":
						style.FontStyle = FontStyle.Bold;
						break;
				}
			}

			if (keyValuePairs.ContainsKey("list-style-type"))
			{
				string listStyle = keyValuePairs["list-style-type"];

				switch (listStyle)
				{
					case "round":
						style.ListStyle = HtmlUnorderedListType.Round;
						break;

					case "square":
						style.ListStyle = HtmlUnorderedListType.Square;
						break;
				}
			}

			if (keyValuePairs.ContainsKey("padding"))
			{
				string padding = keyValuePairs["padding"];
				// Only a px suffix is removed, so int.Parse throws on anything else that remains,
				// such as several values or another unit; margin is parsed the same way.
				padding = padding.Replace("px", null);

				style.Padding = int.Parse(padding);
			}

			if (keyValuePairs.ContainsKey("margin"))
			{
				string margin = keyValuePairs["margin"];
				margin = margin.Replace("px", null);

				style.Margin = int.Parse(margin);
			}

			return style;
		}

		/// <summary>
		/// Returns null for an empty value. Relative units scale the parent's font size (the
		/// default at the root, 10 if unset): with a base of 10, 1.5em gives 15 and 120% gives 12.
		/// Absolute sizes become points, 16px giving 12 at 0.75 per pixel and 12pt or a bare 12
		/// giving 12. Numbers are parsed with the current culture.
		/// </summary>
		private float? GetFontSize(string fontSize)
		{
			if (string.IsNullOrEmpty(fontSize))
			{
				return null;
			}

			var parentFontSize = this.Parent != null ? this.Parent.Style.FontSize : this.DefaultStyle.FontSize;
			float size = parentFontSize ?? 10.0f;

			// px is tested before em, and a value matching no unit is read as points.
			if (fontSize.Contains("px"))
			{
				fontSize = fontSize.Replace("px", null);
				size = float.Parse(fontSize) * 0.75f;
			}
			else if (fontSize.Contains("em"))
			{
				fontSize = fontSize.Replace("em", null);
				return float.Parse(fontSize) * size;
			}
			else if (fontSize.Contains("%"))
			{
				fontSize = fontSize.Replace("%", null);
				return (float.Parse(fontSize) / 100.0f) * size;
			}
			else
			{
				fontSize = fontSize.Replace("pt", null);
				size = float.Parse(fontSize);
			}

			// Absolute sizes are multiplied by the document scale; the em and % cases return
			// earlier, since their base was already scaled.
			return size * this.Document.Scale;
		}

		#endregion
	}
}
