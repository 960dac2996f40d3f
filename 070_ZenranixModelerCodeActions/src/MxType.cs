/*
 * Abstract model type for code action parameters, where each subclass maps itself to a DataType
 * through ToDataType. Type checking, type-parameter resolution and display text are all built on
 * that mapping. Subclasses may override the virtual members to change these defaults.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.DataTypes.Utils;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.CodeActions
{
	[ModelClass("CodeActions", "Type", SdkName = "CodeActions$Type", OldQualifiedNames = new[] { "JavaActions$Type" })]
	public abstract class MxType : DocumentObject<IDocumentObject>
	{
		public abstract DataType ToDataType();

		[CanBeNull]
		public abstract TypeParameter GetTypeParameter();

		// The default ignores the lookup function and returns the fixed mapping. Only types that
		// depend on a type parameter need to override this.
		public virtual DataType ResolveDataTypeBasedOnTypeParameters(Func<TypeParameter, EntityIdentifier> getEntityForTypeParameter)
		{
			return ToDataType();
		}

		public override string ToString()
		{
			return Description.Type(this);
		}

		public virtual Option<ProblemDescription> CheckType(DataType actualType)
		{
			var expectedType = ToDataType();
			// This type is passed to CanBeUsedAs along with the expected type, so the result
			// depends on that method rather than on an exact match of types.
			if (!actualType.CanBeUsedAs(this, expectedType))
			{
				return Option.Some(ProblemDescriptions.CE0837__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_EXPECTEDTYPE(actualType.ToString(), expectedType.ToString()));
			}
			return Option.None;
		}

		public virtual bool CanBeOptionalJavaActionParameter()
		{
			return true;
		}

		protected MxType(IDocumentObject container) : base(container) {}
	}
}
