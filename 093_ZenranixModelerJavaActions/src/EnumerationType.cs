/*
 * Models a Java action type that points at an enumeration by its identifier, in the same way as
 * the entity type. The identifier is held in a non-null undo-aware field, converted into a model
 * data type and a Java type name, and reported as a usage under the "Enumeration" label.
 */
using System;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[UINameAttribute("Enumeration")]
	[ModelClassAttribute("JavaActions", "EnumerationType")]
	public sealed class EnumerationType: MxType, IHasUsages
	{
		public override DataType ToDataType()
		{
			return DataType.FromEnumerationId(EnumerationId);
		}

		public override string ToString()
		{
			return string.Format("Enumeration {0}", EnumerationId);
		}

		/// <summary>
		/// Without proxies the Java type is the fully qualified String type. With proxies the
		/// enumeration is resolved against this object and its qualified name is used.
		/// </summary>
		public override string ToJavaType(bool useProxyType)
		{
			if (!useProxyType)
				return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String);
			return CodeGenerationUtil.JavaQualifiedName(EnumerationId.Resolve(this));
		}

		public override TypeParameter GetTypeParameter()
		{
			return null;
		}

		public EnumerationType(IDocumentObject container, [NotNull] EnumerationIdentifier enumerationId): base(container)
		{
			if (enumerationId == null)
				throw new ArgumentNullException("enumerationId");
			_enumerationId = new UndoAware<EnumerationIdentifier>(this, enumerationId);
		}
		
		[UsedImplicitlyAttribute]
		private EnumerationType(IDocumentObject container): this(container, NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>.FromString("Dummy.Enumeration"))
		{
		}

		private readonly UndoAware<EnumerationIdentifier> _enumerationId;

		[ModelProperty("Enumeration", RetentionType.Display)]
		public EnumerationIdentifier EnumerationId
		{
			get 
			{
				return _enumerationId.Value;
			}
			// Rejecting null keeps the rule that ToDataType, ToJavaType and CollectUsages always
			// have an identifier to work with.
			set 
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_enumerationId.Value = value;
			}
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, EnumerationId, "Enumeration");
		}
	}
}
