/*
 * Parameter type for a microflow argument: it presents as a string MxType, accepts any expression
 * type, and creates microflow parameter values.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	[UIName("Microflow")]
	[ModelClass("JavaActions", "MicroflowParameterType")]
	public sealed class MicroflowParameterType : ParameterType
	{
		public override MxType GetMxType()
		{
			return new StringType(null);
		}

		public override Result CheckType(DataType actualType)
		{
			// No type check is made, so every data type is accepted here.
			return Result.Success();
		}

		public override JavaActionParameterValue CreateValue()
		{
			return new MicroflowJavaActionParameterValue(null);
		}

		public override string ToString()
		{
			return Description.Type(this, false);
		}

		public MicroflowParameterType(JavaActionParameter container)
			: base(container)
		{
		}
	}
}
