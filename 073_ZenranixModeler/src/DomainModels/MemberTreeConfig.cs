/*
 * Settings for a member tree: whether entities can be dragged, an expected entity, which
 * attributes and associations to offer, and a nested config for associated members.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DomainModels;

public class MemberTreeConfig
{
	public bool AllowDraggingEntities { get; set; }
	public IEntity? ExpectedEntity { get; set; }
	public bool IncludeAttributes { get; set; }
	public IEnumerable<Type>? AllowedAttributeTypes { get; set; }
	public AllowedAssociationType AllowedAssociationTypes { get; set; }
	public bool AllowArbitraryAssociations { get; set; }
	public bool RequireReversedAssociations { get; set; }
	public MemberTreeConfig? AssociatedConfig { get; set; }
}
