/*
 * Parameter type for passing a nanoflow to a JavaScript action. Its model type is a string, any
 * actual data type is accepted without a problem, and new values start as a nanoflow parameter
 * value built from null.
 */
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[ModelClass("JavaScriptActions", "NanoflowJavaScriptActionParameterType", SdkName = "JavaScriptActions$NanoflowJavaScriptActionParameterType")]
	[UIName("Nanoflow")]
	public sealed class NanoflowJavaScriptActionParameterType : ParameterType
	{
		public NanoflowJavaScriptActionParameterType(ICodeActionParameter container) : base(container)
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
			return new NanoflowParameterValue(null);
		}

		public override string ToString()
		{
			return Description.Type( this );
		}
	}
}
