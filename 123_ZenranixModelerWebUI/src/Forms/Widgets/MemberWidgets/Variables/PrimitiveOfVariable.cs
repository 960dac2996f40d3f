/*
 * Represents a page variable used directly as a value, with no entity or attribute path behind it.
 * Create ignores the path and returns null unless the variable exists and its type is primitive.
 * The public constructor accepts any variable, including null. Name and data type come straight
 * from the variable, and equality depends only on it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Pages;
using PageVariable = Zenranix.Modeler.WebUI.Pages.PageVariable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;

public class PrimitiveOfVariable : TargetOfVariable
{
    public PrimitiveOfVariable(PageVariable source)
        : base(source)
    {
    }

    public static PrimitiveOfVariable Create(PageVariable variable, IPath path)
    {
        if (variable == null || !variable.Type.IsPrimitive)
            return null;

        return new PrimitiveOfVariable(variable);
    }

    public override string ToString() => Source?.ToString() ?? "";

    public override bool Equals(object obj)
    {
        return obj is PrimitiveOfVariable other
               && PageVariable.IsEqualNullSafe(Source, other.Source);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            return (Source != null ? Source.GetHashCode() : 0) * 397;
        }
    }

    public override string GetName(IHasContext context)
        => Source?.Name;

    public override DataType GetValueDataType(IHasContext context)
        => Source?.Type ?? DataType.Unknown;

    public override IAttributeType GetAttributeType(IHasContext context)
    {
        // Maps the variable's primitive type to the matching attribute-type kind and builds the
        // attribute type from it, passing along the type's enumeration id.
        if (Source == null || !Source.Type.IsPrimitive)
            return null;
        return Source.Type
            .GetMatchingAttributeTypeKind()
            .ToAttributeType(Source.Type.EnumerationId);
    }
}
