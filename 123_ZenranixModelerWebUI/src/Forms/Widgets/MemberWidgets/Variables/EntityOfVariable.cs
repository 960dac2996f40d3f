/*
 * Pairs an optional page variable with an entity path, as the entity counterpart of the
 * attribute-targeting variable. Create returns null unless the path is an EntityPath, so Path is
 * set on every instance. The target is named after the entity the path ends at and compares by
 * source variable and path. It has no value data type, and its attribute type is the base class's
 * null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using System;
using Zenranix.Modeler.WebUI.Pages;
using PageVariable = Zenranix.Modeler.WebUI.Pages.PageVariable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;

public class EntityOfVariable : TargetOfVariable, IPathOfVariable<EntityPath>
{
    public EntityPath Path { get; }

    private EntityOfVariable([CanBeNull] PageVariable source, [NotNull] EntityPath path) :
        base(source)
    {
        Path = path;
    }

    [CanBeNull]
    public static EntityOfVariable Create([CanBeNull] PageVariable source, [CanBeNull] IPath path)
    {
        if (path is not EntityPath entityPath)
            return null;

        return new EntityOfVariable(source, entityPath);
    }

    public override string ToString()
        => $"{Path.GetDescription()}{PageVariable.GetDescription(Source)}";

    public override bool Equals(object obj)
    {
        return obj is EntityOfVariable other
               && PageVariable.IsEqualNullSafe(Source, other.Source)
               && other.Path.Equals(Path);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            return ((Source != null ? Source.GetHashCode() : 0) * 397) ^ (Path != null ? Path.GetHashCode() : 0);
        }
    }

    /// <summary>
    /// Returns null for a null context or an end point that resolves to nothing; otherwise it
    /// returns the resolved entity's name.
    /// </summary>
    public override string GetName(IHasContext context)
            => context == null
                ? null
                : Path?.EndPointId.Resolve(context)
                    ?.Name;

    public override DataType GetValueDataType(IHasContext context)
    {
        // A variable targeting Entity should have no value DataType associated
        throw new NotSupportedException("Variable targets of Entity should not return a Value DataType.");
    }
}
