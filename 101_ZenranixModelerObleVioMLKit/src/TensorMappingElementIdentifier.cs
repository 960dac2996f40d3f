/*
 * Identifies a tensor mapping by its parent entity-mapping identifier plus a name, and looks names
 * up among the sibling tensors of that parent.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit;

[UIName("Tensor")]
public class TensorMappingElementIdentifier : IdentifierWithParent<TensorMappingElementIdentifier, ITensorMappingElement, IMLModelEntityMappings>
{
	/// <summary>
	/// TensorMappingElement passes its TensorName as the second argument, so this value is the
	/// tensor name.
	/// </summary>
	public TensorMappingElementIdentifier(MLModelEntityMappingsIdentifier entityId, string attributeName) : base(entityId, attributeName)
	{
	}

	/// <summary>
	/// The tensor elements of the same entity mapping.
	/// </summary>
	protected override IEnumerable<ITensorMappingElement> GetObjectsInSameScope(IMLModelEntityMappings parent) =>
		((MLModelEntityMappings)parent).Mappings;
}
