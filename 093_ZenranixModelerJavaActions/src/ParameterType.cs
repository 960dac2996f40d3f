/*
 * Abstract model of a Java action parameter's type: subclasses give its MxType, check an
 * expression's data type against it and create a matching value; only some expose a type
 * parameter.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClass("JavaActions", "ParameterType")]
	public abstract class ParameterType : DocumentObject<JavaActionParameter>
	{
		[NotNull]
		public abstract MxType GetMxType();

		public abstract Result CheckType(DataType actualType);

		[NotNull]
		public abstract JavaActionParameterValue CreateValue();

		[CanBeNull]
		public virtual TypeParameter GetTypeParameter()
		{
			return null;
		}

		protected ParameterType(JavaActionParameter container)
			: base(container)
		{
		}
	}
}
