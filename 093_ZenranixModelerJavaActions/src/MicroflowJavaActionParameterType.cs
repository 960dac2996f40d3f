using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// <see cref="ParameterType"/> that indicates that a Java action parameter is intended to be filled in
	/// with the URI of a microflow in the <see cref="JavaActionCallAction"/>.
	/// </summary>
	[UINameAttribute("Microflow")]
	[ModelClass("JavaActions", "MicroflowJavaActionParameterType",
		SdkName = "JavaActions$MicroflowJavaActionParameterType",
		OldQualifiedNames = new string[] {"JavaActions$MicroflowParameterType"})]
	public sealed class MicroflowJavaActionParameterType : ParameterType
	{
		// Microflow-typed parameter: the value is a microflow reference passed on as a string.
		public MicroflowJavaActionParameterType(ICodeActionParameter container)
			: base(container)
		{
		}

		/// <inheritdoc />
		public override MxType GetMxType()
		{
			return new StringType();
		}

		/// <inheritdoc />
		public override Option<ProblemDescription> CheckType(DataType actualType)
		{
			// Any argument type is accepted, so a call never reports a type problem for this
			// parameter.
			return Option.None;
		}

		/// <inheritdoc />
		public override ICodeActionParameterValue CreateValue()
		{
			// Starts with no microflow selected.
			return new MicroflowParameterValue(null);
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return Description.Type(this);
		}

		// A microflow parameter can never be left optional.
		public override bool CanBeOptionalJavaActionParameter()
		{
			return false;
		}
	}
}
