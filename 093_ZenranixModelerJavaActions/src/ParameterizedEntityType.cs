/*
 * Object type bound to a type parameter instead of a fixed entity. Its data type resolves only
 * through a caller-supplied mapping from type parameter to entity. In Java it is IZenranixObject
 * whatever the proxy setting.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClass("JavaActions", "ParameterizedEntityType")]
	[UIName("Object")]
	public sealed class ParameterizedEntityType : EntityType
	{
		private readonly UndoAware<TypeParameter> _typeParameter;

		[ModelProperty("TypeParameterPointer", RetentionType.OptimizeSize, StorageType = StorageType.ConnectedObject)]
		public TypeParameter TypeParameter
		{
			get
			{
				return _typeParameter.Value;
			}
			set
			{
				// The type parameter may never be null, either at construction or later.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_typeParameter.Value = value;
			}
		}

		public override DataType ToDataType()
		{
			// Without a mapping every lookup is null, so this gives DataType.Unknown.
			return ToDataType((TypeParameter tp) => null);
		}

		public override DataType ToDataType(Func<TypeParameter, EntityIdentifier> getEntityForTypeParameter)
		{
			EntityIdentifier entityIdentifier = getEntityForTypeParameter(TypeParameter);
			// Example: if the mapping returns entity E for this parameter, the result is
			// Object(E); if it returns null, the result is Unknown.
			if (!(entityIdentifier == null))
			{
				return DataType.Object(entityIdentifier);
			}
			return DataType.Unknown;
		}

		public override TypeParameter GetTypeParameter()
		{
			return TypeParameter;
		}

		public override string ToString()
		{
			return Description.TypeAndName(TypeParameter, false, true);
		}

		public override Result CheckType(DataType actualType)
		{
			// Empty and object types pass; anything else, such as an integer expression, fails
			// with its type in the message.
			if (!actualType.IsEmpty && !actualType.IsObject)
			{
				return Result.Failure("The microflow expression is of type {0} but should be an object.", actualType);
			}
			return Result.Success();
		}

		public ParameterizedEntityType(IDocumentObject container, [NotNull] TypeParameter typeParameter)
			: base(container)
		{
			if (typeParameter == null)
			{
				throw new ArgumentNullException("typeParameter");
			}
			_typeParameter = new UndoAware<TypeParameter>(this, typeParameter);
		}

		/// <summary>
		/// Used implicitly; it passes a named TypeParameter because the public constructor refuses
		/// null.
		/// </summary>
		[UsedImplicitly]
		private ParameterizedEntityType(IDocumentObject container)
			: this(container, new TypeParameter(null, "Dummy.Type.Parameter"))
		{
		}

		public override string ToJavaType(bool useProxyType)
		{
			return "IZenranixObject";
		}
	}
}
