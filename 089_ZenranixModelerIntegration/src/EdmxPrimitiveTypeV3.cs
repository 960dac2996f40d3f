/*
 * Maps an OData v3 primitive type to a factory for the modeler's matching attribute type.
 * ToAttributeType returns a delegate, so the caller supplies the owning document object later.
 * Kinds with no mapping give null, and callers must check for it.
 */
using System;
using System.Diagnostics;
using Microsoft.Data.Edm;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("PrimitiveTypeV3({" + nameof(primitiveType) + ".Namespace}.{" + nameof(primitiveType) + ".Name})")]
	public class EdmxPrimitiveTypeV3 : EdmxTypeV3, IEdmxPrimitiveType
	{
		[NotNull]
		private readonly IEdmPrimitiveType primitiveType;

		public EdmxPrimitiveTypeV3([NotNull] IEdmPrimitiveType primitiveType)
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
				// All four small integer kinds share the integer attribute type; Int64 is mapped
				// separately to the long type below.
				case EdmPrimitiveTypeKind.SByte:
				case EdmPrimitiveTypeKind.Int16:
				case EdmPrimitiveTypeKind.Int32:
				case EdmPrimitiveTypeKind.Byte:
					return c => new IntegerAttributeType(c);
				// The v3 date and time kinds DateTime, DateTimeOffset and Time all become
				// date-time attributes.
				case EdmPrimitiveTypeKind.DateTime:
				case EdmPrimitiveTypeKind.DateTimeOffset:
				case EdmPrimitiveTypeKind.Time:
					return c => new DateTimeAttributeType(c);
				case EdmPrimitiveTypeKind.Decimal:
				// Binary floating-point kinds go to the decimal attribute type as well.
				case EdmPrimitiveTypeKind.Double:
				case EdmPrimitiveTypeKind.Single:
					return c => new DecimalAttributeType(c);
				case EdmPrimitiveTypeKind.Int64:
					return c => new LongAttributeType(c);
				// A Guid is kept as a string of length 36, the size of its hyphenated text: 32 hex
				// digits plus 4 hyphens.
				case EdmPrimitiveTypeKind.Guid:
					return c => new StringAttributeType(c) { Length = 36 };
				case EdmPrimitiveTypeKind.String:
					return c => new StringAttributeType(c);
				// Any other primitive kind yields null rather than a factory.
				default:
					return null;
			}
		}
	}
}
