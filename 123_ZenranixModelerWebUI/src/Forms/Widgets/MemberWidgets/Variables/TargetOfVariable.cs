/*
 * Base class for what a page variable can point a widget at: an entity, an attribute or the
 * variable's own primitive value. From picks the subclass by the runtime kind of path, and that
 * subclass's Create may still return null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Pages;
using PageVariable = Zenranix.Modeler.WebUI.Pages.PageVariable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;

public abstract class TargetOfVariable
{
    [CanBeNull]
    public PageVariable Source { get; }

    [CanBeNull]
    public abstract string GetName([CanBeNull] IHasContext context);

    public abstract DataType GetValueDataType([CanBeNull] IHasContext context);

    protected TargetOfVariable(PageVariable source)
    {
        Source = source;
    }

    [CanBeNull]
    public static TargetOfVariable From([CanBeNull] PageVariable variable, [CanBeNull] IPath path)
    {
        // A null path, or any other path kind, falls to the primitive case, which succeeds only
        // for a primitive-typed variable.
        return path switch
        {
            EntityPath _ => EntityOfVariable.Create(variable, path),
            AttributePath _ => AttributeOfVariable.Create(variable, path),
            _ => PrimitiveOfVariable.Create(variable, path)
        };
    }

    public virtual IAttributeType GetAttributeType(IHasContext context)
    {
        return null;
    }
}
