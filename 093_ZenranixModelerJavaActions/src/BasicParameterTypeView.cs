/*
 * Is the base for type editors of a basic parameter whose model type is `T`.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal abstract class BasicParameterTypeView<T> : DefaultParameterTypeView<BasicParameterType> where T : MxType
	{
		public override string Caption
		{
			get
			{
				return MxTypeUtil.GetCaption(typeof(T));
			}
		}

		protected T Type
		{
			get
			{
				// This is a hard cast, so it throws `InvalidCastException` if the wrapped type is
				// not a `T`.
				return (T)((object)base.ParameterType.Type);
			}
		}

		protected BasicParameterTypeView(BasicParameterType parameterType) : base(parameterType)
		{
		}
	}
}
