/*
 * Extension helpers that recognise placeholder entity and enumeration identifiers, build UI
 * captions for type classes, and flag types whose data kind counts as legacy.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Common.DataTypes.Utils;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.CodeActions
{
	public static class MxTypeUtil
	{
		public static bool IsDefault(this EnumerationType enumType)
		{
			// A null enumeration type returns false rather than throwing.
			return enumType != null && enumType.EnumerationId.IsDefault();
		}

		public static bool IsDefault(this EnumerationIdentifier enumerationId)
		{
			return enumerationId == DefaultEnumerationId;
		}

		public static bool IsDefault(this ConcreteEntityType entityType)
		{
			return entityType != null && entityType.EntityId == DefaultEntityId;
		}

		public static string GetCaption(Type type)
		{
			// Only FloatType gets the deprecated suffix; every other class shows its plain
			// description.
			return Description.Type(type) + (type == typeof(FloatType) ? " (deprecated)" : "");
		}

		public static bool IsLegacy(this MxType mxType)
		{
			// Calls ToDataType directly, so mxType must not be null.
			return DataTypeUtils.IsLegacy(mxType.ToDataType().Kind);
		}

		public static EntityIdentifier DefaultEntityId { get; } = EntityIdentifier.FromString("default.entity");
		public static EnumerationIdentifier DefaultEnumerationId { get; } = EnumerationIdentifier.FromString("default.enumeration");
	}
}
