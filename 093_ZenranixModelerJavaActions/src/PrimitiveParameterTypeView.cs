/*
 * Type view for primitive parameter types; it adds nothing to BasicParameterTypeView.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.JavaActions
{
	internal class PrimitiveParameterTypeView<T> : BasicParameterTypeView<T> where T : MxType
	{
		public PrimitiveParameterTypeView(BasicParameterType parameterType)
			: base(parameterType)
		{
		}
	}
}
