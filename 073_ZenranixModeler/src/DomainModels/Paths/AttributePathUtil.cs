/*
 * Helpers for attribute paths: formatting one together with its start entity, resolving it,
 * registering a menu action that opens the attribute in its document, and checking whether it can
 * be filtered or sorted. The capability checks first reject paths whose steps cross between remote
 * and non-remote entities, then defer to the resolved attribute's own capabilities.
 */
using System;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths;

public static class AttributePathUtil
{
	public static string ToStringWithStartpoint(Identifier<IEntity> entityId, AttributePath attributePath)
	{
		// Produces "entityId/attributePath" from the ToString forms of both parts.
		return $"{entityId}/{attributePath}";
	}

	public static string ToStringWithStartpoint(EntityPath entityPath, AttributePath attributePath)
	{
		return ToStringWithStartpoint(entityPath.EndPointId, attributePath);
	}

	public static IAttr ResolveNullable(this AttributePath attributePath, IHasContext context)
	{
		return ObjectUtil.Apply(attributePath, (AttributePath p) => p.Resolve(context), null);
	}

	public static void RegisterGotoAttributeMenuItem(IHasContext context, LocalizableString caption, string category, AttributePath attributePath, TaskRegistry registry)
	{
		IAttr attribute = ObjectUtil.Apply(attributePath, (AttributePath p) => p.AttributeId.Resolve<IAttr>(context), null);
		// The failure text separates a missing path from a path whose attribute did not resolve;
		// the action is registered either way, carrying the failure.
		Result<Action> result = ((attribute == null) ? Result.Failure<Action>((LocalizableString)((attributePath == null) ? "No attribute selected" : "No valid attribute selected")) : Result.Success<Action>(delegate
		{
			EditAttribute(attribute);
		}));
		registry.RegisterAction(caption, result, category, EtoIcons.Attribute);
	}

	private static void EditAttribute(IAttr attribute)
	{
		IDocument document = attribute.GetDocument();
		if (document != null)
		{
			document.Edit(new FocusInfo(attribute, true, false));
		}
	}

	private static Result HasCapability(AttributePath attributePath, IHasContext context, Func<IAttributeCapabilities, Result> capability)
	{
		if (attributePath.EntityPath?.Steps.Any((EntityPathStep s) => ChangesSources(s.AssociationId, context)) == true)
		{
			return Result.Failure((LocalizableString)", because it comes from a different source.");
		}
		IAttr obj = attributePath.AttributeId.Resolve<IAttr>(context);
		// An attribute that does not resolve is not an error here, so the check succeeds.
		if (obj != null)
		{
			return capability(obj.Capabilities);
		}
		return Result.Success();
	}

	public static bool ChangesSources(AssociationIdentifier associationId, IHasContext context)
	{
		// A null identifier or a system association never counts as changing sources.
		if (associationId?.IsSystemAssociationIdentifier() ?? true)
		{
			return false;
		}
		IAssociation association = associationId.Resolve<IAssociation>(context);
		bool? isRemote = association?.Parent.IsRemote;
		bool? isRemote2 = association?.ChildEntity?.IsRemote;
		// Compares the IsRemote flags of the association's parent and child entity: a remote
		// parent with a non-remote child gives true. If the association does not resolve, both
		// flags are null and the result is false.
		return !(isRemote == isRemote2 && isRemote.HasValue == isRemote2.HasValue);
	}

	public static Result AttributeFilterable(this AttributePath attributePath, IHasContext context)
	{
		return HasCapability(attributePath, context, (IAttributeCapabilities c) => c.IsFilterable);
	}

	public static Result AttributeSortable(this AttributePath attributePath, IHasContext context)
	{
		return HasCapability(attributePath, context, (IAttributeCapabilities c) => c.IsSortable);
	}
}
