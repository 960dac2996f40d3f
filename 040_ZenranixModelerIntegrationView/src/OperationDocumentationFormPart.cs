/*
 * Builds a label-only summary of a service operation inside a UI group. It shows the operation
 * name and its HTML-decoded documentation, then one section each for the request header, request
 * body and response. A section shows "(none)" when its element name is empty. Otherwise it shows
 * either one type label or an indented tree of element names built through XmlElementFactory and
 * walked recursively to three levels below the root.
 */
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Zenranix.Modeler.Integration.View
{
  public static class OperationDocumentationFormPart
  {
    public static void CollectControls(IGroup grp, IOperationInfo operationInfo)
    {
      grp.AddLabel(operationInfo.Name).BoldFontStyle(true);
      // HTML entities are decoded first so that encoded whitespace is collapsed too; any run of
      // two or more whitespace characters becomes a single space.
      string documentation = RemoveMultipleWhitespace(HttpUtility.HtmlDecode(operationInfo.Documentation));
      if (!string.IsNullOrEmpty(documentation))
      {
        grp.AddLabel(documentation, 0, true);
      }
      grp.AddNewline();

      grp.AddLabel("Request header").BoldFontStyle(true);
      if (operationInfo.RequestHeaderElementName == "")
      {
        grp.AddLabel("(none)");
      }
      else
        grp.CollectSchemaControls(operationInfo.RequestHeaderSchemaElement);
      grp.AddNewline();

      grp.AddLabel("Request body").BoldFontStyle(true);
      if (operationInfo.RequestBodyElementName == "")
        grp.AddLabel("(none)");
      else
        grp.CollectSchemaControls(operationInfo.RequestBodySchemaElement);
      grp.AddNewline();

      grp.AddLabel("Response").BoldFontStyle(true);
      if (operationInfo.ResponseBodyElementName == "")
        grp.AddLabel("(none)");
      else
        grp.CollectSchemaControls(operationInfo.ResponseBodySchemaElement);
    }

    private static void CollectSchemaControls(this IGroup grp, ISchemaElement schemaElement)
    {
      if (schemaElement == null)
        return;
      // An element with simple content and no attributes has nothing to nest, so only its simple
      // type is shown instead of a tree.
      if (schemaElement.SchemaType.HasSimpleContent && schemaElement.SchemaType.Attributes.Count == 0)
      {
        grp.AddLabel(schemaElement.SchemaType.SimpleType.ToString());
        return;
      }
      //creating a IElement based on the SchemaElement tree
      grp.CollectObjectControls(XmlElementFactory.Create(schemaElement), 0);
    }

    private static void CollectObjectControls(this IGroup grp, IElement element, int depth)
    {
      grp.AddLabel(element.LocalName).IndentDepth(depth);

      // Children are expanded only while depth is 0, 1 or 2; an element at depth 3 shows just
      // "(more)", indented 80, and only if it has any children.
      if (depth < 3)
      {
        foreach (IXmlElement xmlElement in element.CachedChildren.OfType<IXmlElement>())
        {
          switch (xmlElement.ElementType)
          {
            case ElementType.Inheritance:
            case ElementType.Choice:
            case ElementType.Object:
              grp.CollectObjectControls(xmlElement, depth + 1);
              break;
            case ElementType.Value:
              // Value children are leaves, shown as "name (type)" one level deeper and in the
              // secondary text color when they are XML attributes.
              grp.AddLabel($"{xmlElement.LocalName} ({xmlElement.PrimitiveType})").IndentDepth(depth + 1).ItalicFontStyle(xmlElement.IsXmlAttribute);
              break;
            default:
              // Any element kind other than inheritances, choices, objects and values is
              // not expected here.
              throw new System.InvalidOperationException();
          }
        }
      }
      else
      {
        if (element.CachedChildren.Any())
        {
          grp.AddLabel("(more)").IndentDepth(depth + 1);
        }
      }
    }

    private static void AddNewline(this IGroup group)
    {
      group.AddLabel(" ");
    }

    private static LabelSpec IndentDepth(this LabelSpec label, int depth)
    {
      // Each level indents by 20, so depth 2 gives an indent of 40.
      return label.Indent(depth * 20);
    }

    private static LabelSpec ItalicFontStyle(this LabelSpec label, bool italic)
    {
      if (!italic)
        return label;
      // Marks the label with the secondary text color; when italic is false the label is returned
      // unchanged.
      return label.TextColor(ColorScheme.Text.Secondary);
    }

    /// <summary>
    /// Compiled once and shared by all calls; a single whitespace character, such as a lone
    /// newline, is not matched and stays as it is.
    /// </summary>
    private static readonly Regex multipleWhitespaces = new Regex(@"\s\s+", RegexOptions.Compiled);
    private static string RemoveMultipleWhitespace(string s)
    {
      return multipleWhitespaces.Replace(s, " ");
    }
  }
}
