/*
 * Type view for primitive parameters; it declares nothing itself, so controls and OK handling come
 * from BasicParameterTypeView.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.CodeActions
{
	internal class PrimitiveParameterTypeView<T> : BasicParameterTypeView<T> where T : MxType
	{
		public PrimitiveParameterTypeView(BasicParameterType parameterType)
			: base(parameterType)
		{
		}
	}
}
