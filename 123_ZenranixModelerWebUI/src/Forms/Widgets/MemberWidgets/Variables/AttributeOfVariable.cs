/*
 * Pairs an optional page variable with an attribute path, so a widget can treat an attribute
 * reached through that variable as one value with a name, a data type and an attribute type.
 * Instances come only from Create, which returns null unless the path is an AttributePath, so Path
 * is set on every instance. Equality and hashing combine the source variable and the path.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Pages;
using PageVariable = Zenranix.Modeler.WebUI.Pages.PageVariable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;

public class AttributeOfVariable : TargetOfVariable, IPathOfVariable<AttributePath>
{
    public AttributePath Path { get; }

    private AttributeOfVariable([CanBeNull] PageVariable source, [NotNull] AttributePath path) :
        base(source)
    {
        Path = path;
    }

    [CanBeNull]
    public static AttributeOfVariable Create([CanBeNull] PageVariable source, [CanBeNull] IPath path)
    {
        if (path is not AttributePath attributePath)
            return null;

        return new AttributeOfVariable(source, attributePath);
    }

    public override string ToString()
        => $"{Path.GetDescription()}{PageVariable.GetDescription(Source)}";

    public override bool Equals(object obj)
    {
        return obj is AttributeOfVariable other
               && PageVariable.IsEqualNullSafe(Source, other.Source)
               && other.Path.Equals(Path);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // A null source contributes 0, and unchecked lets the multiply by 397 wrap instead of
            // throwing on overflow.
            return ((Source != null ? Source.GetHashCode() : 0) * 397) ^ (Path != null ? Path.GetHashCode() : 0);
        }
    }

    /// <summary>
    /// Inside a reference selector, the name shown is the entity the path ends at, not the
    /// attribute. Any other non-null context gets the attribute's own name. A null context gives
    /// null.
    /// </summary>
    public override string GetName(IHasContext context)
        => context switch
        {
            SelectorBase _ => Path?.EntityPath
                ?.EndPointId
                .Resolve(context)
                ?.Name,
            _ => context == null
                ? null
                : Path?.AttributeId.Resolve(context)
                    ?.Name
        };

    public override DataType GetValueDataType(IHasContext context)
        => context == null ? DataType.Unknown : DataType.FromAttribute(Path.ResolveNullable(context));

    public override IAttributeType GetAttributeType(IHasContext context)
        => Path.Resolve(context)?.Type;
}
