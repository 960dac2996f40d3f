/*
 * Renders an HTML summary of a web service operation: its name and documentation, then one section
 * each for the request header, request body and response. Each section shows "(none)" when its
 * element name is empty. Otherwise a simple-content element without attributes is shown as its
 * simple type, and any other element as a nested tree of object, choice and value entries.
 */
using System;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.Integration.WebServices
{
	public class OperationHtmlBuilder
	{
		public string GetHtmlDescription(OperationInfo operationInfo)
		{
			var sb = new StringBuilder();

			sb.Append("<html>");
			sb.Append("<head><style type=\"text/css\">html, body { padding: 2px; margin: 0; font-family: tahoma, arial, sans-serif; font-size: 8.25pt; } p { margin: 0 0 1em 0; }</style></head>");
			sb.Append("<body>");

			sb.Append("<p>");

			// Name and documentation are HTML-encoded before insertion.
			sb.AppendFormat("<div><strong>{0}</strong></div>", System.Net.WebUtility.HtmlEncode(operationInfo.Name));
			sb.AppendFormat("<div>{0}</div>", System.Net.WebUtility.HtmlEncode(operationInfo.Documentation));

			sb.Append("</p>");

			sb.Append("<p>");

			sb.Append("<div><strong>Request header</strong></div>");
			if (operationInfo.RequestHeaderElementName == "")
				sb.Append("<div>(none)</div>");
			else
				AppendSchemaElement(sb, operationInfo.GetRequestHeaderElement());

			sb.Append("</p>");

			sb.Append("<p>");

			sb.Append("<div><strong>Request body</strong></div>");
			if (operationInfo.RequestBodyElementName == "")
				sb.Append("<div>(none)</div>");
			else
				AppendSchemaElement(sb, operationInfo.GetRequestBodySchemaElement());

			sb.Append("</p>");

			sb.Append("<p>");

			sb.Append("<div><strong>Response</strong></div>");
			if (operationInfo.ResponseBodyElementName == "")
				sb.Append("<div>(none)</div>");
			else
				AppendSchemaElement(sb, operationInfo.GetResponseBodySchemaElement());

			sb.Append("</p>");

			sb.Append("</body>");
			sb.Append("</html>");

			return sb.ToString();
		}

		private void AppendSchemaElement(StringBuilder sb, XmlSchemas.SchemaElement schemaElement)
		{
			if (schemaElement == null) return;
			if (schemaElement.Type.HasSimpleContent && schemaElement.Type.Attributes.Count == 0)
			{
				// An element with only simple content and no attributes is shown as its type
				// alone, with no tree.
				sb.AppendFormat("<div>{0}</div>", schemaElement.Type.SimpleType);
			}
			else
			{
				// The tree starts at depth 1 with no indent.
				AppendObjectElement(sb, new Element(schemaElement, false), 1, string.Empty);
			}
		}

		private void AppendObjectElement(StringBuilder sb, Element element, int depth, string indent)
		{
			// Object and choice nodes print a line and add four non-breaking spaces of indent for
			// their children. Inheritance prints nothing and keeps the indent, and any other node
			// type at this level throws.
			switch(element.Type)
			{
				case ElementType.Object:
					sb.AppendFormat("<div>{0}{1}</div>", indent, element.LocalName);
					indent = "&nbsp;&nbsp;&nbsp;&nbsp;" + indent;
					break;
				case ElementType.Choice:
					sb.AppendFormat("<div>{0}(Choice)</div>", indent);
					indent = "&nbsp;&nbsp;&nbsp;&nbsp;" + indent;
					break;
				case ElementType.Inheritance:
					// respect depth
					depth--;
					break;
				default: throw new InvalidOperationException();
			}

			// Children are listed only at depths 1 and 2. For example a root object (1) with an
			// object child (2) and a grandchild object (3) prints the grandchild's name, then
			// "(more)" if it has children.
			if (depth < 3)
			{
				foreach (var child in element.Children)
				{
					switch(child.Type)
					{
						case ElementType.Value:
							if (child.IsXmlAttribute)
							{
								// Values that are XML attributes are shown in italics.
								sb.AppendFormat("<div>{0}<em>{1} ({2})</em></div>", indent, child.LocalName, child.XmlPrimitiveType);
							}
							else
							{
								sb.AppendFormat("<div>{0}{1} ({2})</div>", indent, child.LocalName, child.XmlPrimitiveType);
							}
							break;
						case ElementType.Inheritance:
						case ElementType.Choice:
						case ElementType.Object:
							AppendObjectElement(sb, child, depth + 1, indent);
							break;
						default: throw new InvalidOperationException();
					}
				}
			}
			else if (element.Children.Any())
			{
				sb.AppendFormat("<div>{0}(more)</div>", indent);
			}
		}
	}
}
