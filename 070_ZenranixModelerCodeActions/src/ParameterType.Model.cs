using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// The type of a code action parameter. Subclasses must never return null from GetMxType or
	/// CreateValue.
	/// </summary>
	[ModelClass("CodeActions", "ParameterType", SdkName = "CodeActions$ParameterType", OldQualifiedNames = new[] { "JavaActions$ParameterType" })]
	public abstract class ParameterType : DocumentObject<ICodeActionParameter>
	{
		protected ParameterType(ICodeActionParameter container) : base(container)
		{
		}

		[NotNull]
		public abstract MxType GetMxType();

		/// <summary>
		/// A fresh value for a call of the action, not yet in a mapping.
		/// </summary>
		[NotNull]
		public abstract ICodeActionParameterValue CreateValue();

		public virtual Option<ProblemDescription> CheckType(DataType actualType)
		{
			return GetMxType().CheckType(actualType);
		}

		public virtual bool CanBeOptionalJavaActionParameter()
		{
			return GetMxType().CanBeOptionalJavaActionParameter();
		}

		/// <summary>
		/// Null unless the type is tied to a type parameter.
		/// </summary>
		[CanBeNull]
		public virtual TypeParameter GetTypeParameter()
		{
			return null;
		}
	}
}
