/*
 * Renders an HTML summary of a web service operation: its encoded name and documentation, then its
 * request header, request body and response. Each section shows "(none)" when its element name is
 * empty. Each schema element becomes either a single simple-type line or an indented tree built by
 * the recursive AppendObjectElement. That tree prints objects and choices, lists value children
 * with their XML primitive types, shows XML attributes in italics and cuts off deeper levels with
 * "(more)".
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Files;
using Zenranix.Modeler.GoF;
using Zenranix.Modeler.Hashing;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Integration.WebServices.WebServiceReference;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
    public class OperationHtmlBuilder
    {
        public string GetHtmlDescription(OperationInfo operationInfo)
        {
            var sb = new StringBuilder();
            // The inline stylesheet sets a small font and removes the default body margins.
            sb.Append("<html><head><style type=\"text/css\">html, body { padding: 2px; margin: 0; font-family: tahoma, arial, sans-serif; font-size: 8.25pt; } p { margin: 0 0 1em 0; }</style></head><body>");

            sb.Append("<p>");
            // Name and documentation are HTML-encoded, so they show as text.
            sb.AppendFormat("<div><strong>{0}</strong></div>", System.Web.HttpUtility.HtmlEncode(operationInfo.Name));
            sb.AppendFormat("<div>{0}</div>", System.Web.HttpUtility.HtmlEncode(operationInfo.Documentation));
            sb.Append("</p>");

            sb.Append("<p>");
            sb.Append("<div><strong>Request header</strong></div>");
            // An empty element name means the operation has no request header, so no schema lookup
            // is made.
            if (operationInfo.RequestHeaderElementName == "")
            {
                sb.Append("<div>(none)</div>");
            }
            else
            {
                AppendSchemaElement(sb, operationInfo.GetRequestHeaderElement());
            }
            sb.Append("</p>");

            sb.Append("<p>");
            sb.Append("<div><strong>Request body</strong></div>");
            if (operationInfo.RequestBodyElementName == "")
            {
                sb.Append("<div>(none)</div>");
            }
            else
            {
                AppendSchemaElement(sb, operationInfo.GetRequestBodySchemaElement());
            }
            sb.Append("</p>");

            sb.Append("<p>");
            sb.Append("<div><strong>Response</strong></div>");
            if (operationInfo.ResponseBodyElementName == "")
            {
                sb.Append("<div>(none)</div>");
            }
            else
            {
                AppendSchemaElement(sb, operationInfo.GetResponseBodySchemaElement());
            }
            sb.Append("</p>");

            sb.Append("</body></html>");

            return sb.ToString();
        }

        private void AppendSchemaElement(StringBuilder sb, XmlSchemas.SchemaElement schemaElement)
        {
            if (schemaElement == null)
            {
                // A null element adds nothing, so the section shows only its heading.
                return;
            }

            // Simple content without attributes is printed as its simple type alone, with no tree.
            if (schemaElement.Type.HasSimpleContent && (schemaElement.Type.Attributes.Count == 0))
            {
                sb.AppendFormat("<div>{0}</div>", schemaElement.Type.SimpleType);
                return;
            }

            // The tree starts at depth 1 with no indent.
            AppendObjectElement(sb, new Element(schemaElement, false), 1, string.Empty);
        }

        private void AppendObjectElement(StringBuilder sb, Element element, int depth, string indent)
        {
            switch (element.Type)
            {
                case ElementType.Object:
                    sb.AppendFormat("<div>{0}{1}</div>", indent, element.LocalName);
                    // Four non-breaking spaces are added in front for each level. Because indent
                    // is a parameter, siblings keep the indent of their own level.
                    indent = "&nbsp;&nbsp;&nbsp;&nbsp;" + indent;
                    break;
                case ElementType.Choice:
                    sb.AppendFormat("<div>{0}(Choice)</div>", indent);
                    indent = "&nbsp;&nbsp;&nbsp;&nbsp;" + indent;
                    break;
                case ElementType.Inheritance:
                    depth--;  // ignore level increment for inheritance
                    break;
                default:
                    // Value elements are not handled here because the parent's loop prints them.
                    throw new InvalidOperationException();
            }

            // For example, the root at depth 1 lists its children, and a nested object at depth 2
            // lists its own. An object at depth 3 prints its name, then "(more)" if it has
            // children. Inheritance levels add neither depth nor indent.
            if (depth < 3)
            {
                foreach (Element child in element.Children)
                {
                    switch (child.Type)
                    {
                        case ElementType.Value:
                            if (child.IsXmlAttribute)
                            {
                                // XML attributes are shown in italics to set them apart from
                                // element values.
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
                        default:
                            throw new InvalidOperationException();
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
