/*
 * Abstract base for the types a Java action uses for its parameters and return value. Each
 * subclass supplies its model data type, its Java type name and the type parameter it depends on,
 * if any.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClassAttribute("JavaActions", "Type")]
	public abstract class MxType: DocumentObject<IDocumentObject>
	{
		public abstract DataType ToDataType();

		public virtual DataType ToDataType(Func<TypeParameter, EntityIdentifier> getEntityForTypeParameter)
		{
			return ToDataType();
		}

		public abstract string ToJavaType(bool useProxyType);
		public override string ToString()
		{
			return Description.Type(this, includeAttributes: false);
		}
		
		[CanBeNull]
		public abstract TypeParameter GetTypeParameter();

		/// <summary>
		/// The default check derives the expected data type and asks whether the actual type can be
		/// used as it. ListType overrides this for generic lists.
		/// </summary>
		public virtual Result CheckType(DataType actualType)
		{
			var expectedType = ToDataType();
			if (!actualType.CanBeUsedAs(this, expectedType))
				return Result.Failure(string.Format("The microflow expression is of type {0} but should be of type {1}.", actualType, expectedType));
			return Result.Success();
		}

		protected MxType(IDocumentObject container): base(container)
		{
		}
	}
}
