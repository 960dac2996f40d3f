using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer.Util;

/// <summary>
/// What the analysis of an XPath comparison such as [Module.Assoc/Module.Entity = $var] needs to know of the path
/// on the left: whether it ends in an object (an entity step or "id") and whether the variable's entity fits it.
/// </summary>
internal static class LocationPathExtensions
{
	public static XPathStep GetFinalStep(this LocationPath locationPath)
	{
		var step = locationPath.Path;
		while (step?.NextStep != null)
		{
			step = step.NextStep;
		}
		return step;
	}

	/// <summary>
	/// The path ends in an entity step or in the attribute "id", so it stands for an object.
	/// </summary>
	public static bool EndsWithIdOrEntity(this LocationPath locationPath)
	{
		var finalStep = locationPath.GetFinalStep();
		return finalStep is EntityStep || (finalStep is AttributeStep attributeStep && attributeStep.Attribute == "id");
	}

	/// <summary>
	/// An object of the given entity can stand where the path ends: the entity is the final entity of the path or a
	/// specialization of it. False when either entity can't be found.
	/// </summary>
	public static bool IsAssignableToFinalEntity(this LocationPath locationPath, EntityIdentifier entityId, IDocumentObject context)
	{
		var finalEntity = locationPath.GetFinalStep()?.Type.EntityId?.Resolve(context);
		var entity = entityId?.Resolve(context);
		return finalEntity != null && entity != null && entity.IsSpecializationOf(finalEntity);
	}
}
