/*
 * Maps an OData v4 primitive type to a factory for the modeler's matching attribute type. It
 * follows the same table as the v3 class, except that v4 uses Date and TimeOfDay instead of
 * DateTime and Time. An unmapped kind returns null.
 */
using System;
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("PrimitiveTypeV4({" + nameof(primitiveType) + ".Namespace}.{" + nameof(primitiveType) + ".Name})")]
	public class EdmxPrimitiveTypeV4 : EdmxTypeV4, IEdmxPrimitiveType
	{
		[NotNull]
		private readonly IEdmPrimitiveType primitiveType;

		public EdmxPrimitiveTypeV4([NotNull] IEdmPrimitiveType primitiveType)
			: base(primitiveType)
		{
			this.primitiveType = primitiveType;
		}

		public Func<IDocumentObject, IAttributeType> ToAttributeType()
		{
			switch (primitiveType.PrimitiveKind)
			{
				case EdmPrimitiveTypeKind.Binary:
					return c => new BinaryAttributeType(c);
				case EdmPrimitiveTypeKind.Boolean:
					return c => new BooleanAttributeType(c);
				// Byte, Int16, Int32 and SByte share the integer attribute type; Int64 is mapped
				// to the long type below.
				case EdmPrimitiveTypeKind.Byte:
				case EdmPrimitiveTypeKind.Int16:
				case EdmPrimitiveTypeKind.Int32:
				case EdmPrimitiveTypeKind.SByte:
					return c => new IntegerAttributeType(c);
				// Date, DateTimeOffset and TimeOfDay all become date-time attributes.
				case EdmPrimitiveTypeKind.Date:
				case EdmPrimitiveTypeKind.DateTimeOffset:
				case EdmPrimitiveTypeKind.TimeOfDay:
					return c => new DateTimeAttributeType(c);
				case EdmPrimitiveTypeKind.Decimal:
				// Double and Single become decimal attributes, the same as Decimal.
				case EdmPrimitiveTypeKind.Double:
				case EdmPrimitiveTypeKind.Single:
					return c => new DecimalAttributeType(c);
				case EdmPrimitiveTypeKind.Int64:
					return c => new LongAttributeType(c);
				case EdmPrimitiveTypeKind.Guid:
					// The fixed length 36 fits a Guid's hyphenated text: 32 hex digits plus 4
					// hyphens.
					return c => new StringAttributeType(c) { Length = 36 };
				case EdmPrimitiveTypeKind.String:
					return c => new StringAttributeType(c);
				// Other kinds give null, so the caller has to handle a missing mapping.
				default:
					return null;
			}
		}
	}
}
