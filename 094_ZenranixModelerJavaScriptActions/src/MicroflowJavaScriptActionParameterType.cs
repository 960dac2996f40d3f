/*
 * Parameter type for passing a microflow to a JavaScript action. Its model type is a string, any
 * actual data type is accepted without a problem, and new values start as a microflow parameter
 * value built from null.
 */
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[ModelClass("JavaScriptActions", "MicroflowJavaScriptActionParameterType", SdkName = "JavaScriptActions$MicroflowJavaScriptActionParameterType")]
	[UIName("Microflow")]
	public sealed class MicroflowJavaScriptActionParameterType : ParameterType
	{
		public MicroflowJavaScriptActionParameterType(ICodeActionParameter container) : base(container)
		{
		}

		public override MxType GetMxType()
		{
			return new StringType();
		}

		public override Option<ProblemDescription> CheckType(DataType actualType)
		{
			// No type problem is ever reported, whatever data type is supplied.
			return Option.None;
		}

		public override ICodeActionParameterValue CreateValue()
		{
			// Each new value is constructed with null.
			return new MicroflowParameterValue(null);
		}

		public override string ToString()
		{
			return Description.Type( this );
		}
	}
}
