/*
 * Defines combinable bit flags for node options, such as entity-first versus contract-first and
 * whether attributes, associations or references are visible. Each flag is one bit, so options are
 * tested separately with bitwise operations.
 */
using System;

namespace Zenranix.Modeler.Integration
{
	[Flags]
	public enum NodeSettings : int
	{
		IsEntityFirst = 0x1,
		IsContractFirst = 0x2,
		IsAssociationExpandable = 0x4,
		IsNillable = 0x8,
		IsSystemAttributeVisible = 0x10,
		IsAutonumberVisible = 0x20,
		IsReferenceSetVisible = 0x40,
		IsBothReferenceDirectionVisible = 0x80,
		IsOptionalityVisible = 0x100,
		IsExposedNameVisible = 0x200,
		IsExposedItemNameVisible = 0x400,
		/// <summary>
		/// Values skip 0x800 here and 0x4000 below, so those bits have no named flag.
		/// </summary>
		IsBinaryVisible = 0x1000,
		AssociationsHaveEntityTypes = 0x2000,
		IsSystemIdVisible = 0x8000,
		IncludeInheritedAttributes = 0x10000,
		IncludeInheritedAssociations = 0x20000
	}
}
