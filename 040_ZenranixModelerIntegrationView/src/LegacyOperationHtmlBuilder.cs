/*
 * Renders an HTML summary of a web service operation: its name and documentation, then request
 * header, request body and response sections. A section shows "(none)" when its element name is
 * empty. It shows a simple type name when the element has simple content and no attributes.
 * Otherwise it shows an indented tree of the element's XML structure built via XmlElementFactory,
 * cut off with a "(more)" marker below three levels.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace Zenranix.Modeler.Integration.View
{
	public class LegacyOperationHtmlBuilder
	{
		public string GetHtmlDescription(IOperationInfo operationInfo)
		{
			var sb = new StringBuilder();
			sb.Append("<html><head><style type=\"text/css\">html, body { padding: 2px; margin: 0; font-family: tahoma, arial, sans-serif; font-size: 8.25pt; } p { margin: 0 0 1em 0; }</style></head><body>");
			sb.Append("<p>");
			sb.AppendFormat("<div><strong>{0}</strong></div>", operationInfo.Name);
			// Decoding before encoding keeps documentation that is already entity-encoded from
			// being escaped twice, while any markup it contains is still escaped. For example,
			// "&lt;b&gt;" decodes to "<b>" and is encoded back only once.
			string documentation = HttpUtility.HtmlDecode(operationInfo.Documentation);
			sb.AppendFormat("<div>{0}</div>", HttpUtility.HtmlEncode(documentation));
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append("<div><strong>Request header</strong></div>");
			if (operationInfo.RequestHeaderElementName == "")
				sb.Append("<div>(none)</div>");
			else
				AppendSchemaElement(sb, operationInfo.RequestHeaderSchemaElement);
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append("<div><strong>Request body</strong></div>");
			if (operationInfo.RequestBodyElementName == "")
				sb.Append("<div>(none)</div>");
			else
				AppendSchemaElement(sb, operationInfo.RequestBodySchemaElement);
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append("<div><strong>Response</strong></div>");
			if (operationInfo.ResponseBodyElementName == "")
				sb.Append("<div>(none)</div>");
			else
				AppendSchemaElement(sb, operationInfo.ResponseBodySchemaElement);
			sb.Append("</p>");

			sb.Append("</body></html>");
			return sb.ToString();
		}

		private void AppendSchemaElement(StringBuilder sb, ISchemaElement schemaElement)
		{
			// A null schema element leaves the section with only its heading.
			if (schemaElement == null)
				return;

			if (schemaElement.SchemaType.HasSimpleContent && schemaElement.SchemaType.Attributes.Count == 0)
			{
				sb.AppendFormat("<div>{0}</div>", schemaElement.SchemaType.SimpleType);
			}
			else
			{
				var xmlElement = XmlElementFactory.Create(schemaElement);
				AppendObjectElement(sb, xmlElement, 1, string.Empty);
			}
		}

		/// <summary>
		/// Writes the element name at the current indent, then its children four non-breaking
		/// spaces deeper. It starts at depth 1, so elements at depths 1 and 2 list their children,
		/// while a depth-3 element writes only its name, plus "(more)" if it has children.
		/// </summary>
		private void AppendObjectElement(StringBuilder sb, IElement element, int depth, string indent)
		{
			sb.AppendFormat("<div>{0}{1}</div>", indent, element.LocalName);

			indent = "&nbsp;&nbsp;&nbsp;&nbsp;" + indent;

			if (depth < 3)
			{
				foreach (var child in element.CachedChildren.OfType<IXmlElement>())
				{
					switch (child.ElementType)
					{
						case ElementType.Object:
						case ElementType.Array:
						case ElementType.Choice:
						case ElementType.Inheritance:
						case ElementType.Sequence:
						case ElementType.All:
						case ElementType.Wrapper:
							AppendObjectElement(sb, child, depth + 1, indent);
							break;
						case ElementType.Value:
							// Attributes are italicised to set them apart from child elements;
							// both show their primitive type in parentheses.
							if (child.IsXmlAttribute)
								sb.AppendFormat("<div>{0}<em>{1} ({2})</em></div>", indent, child.LocalName, child.PrimitiveType);
							else
								sb.AppendFormat("<div>{0}{1} ({2})</div>", indent, child.LocalName, child.PrimitiveType);
							break;
						default:
							// An element kind not listed above aborts the whole rendering with an
							// exception.
							throw new InvalidOperationException();
					}
				}
			}
			else if (element.CachedChildren.Any())
			{
				sb.AppendFormat("<div>{0}(more)</div>", indent);
			}
		}
	}
}
