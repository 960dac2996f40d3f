/*
 * Is the base for definitions whose parameter is a `BasicParameterType` wrapping one concrete
 * model type `T`, where subclasses supply only a fresh `T` and their views.
 */
using System;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
	internal abstract class BasicParameterTypeDefinition<T> : DefaultParameterTypeDefinition<BasicParameterType, BasicJavaActionParameterValue> where T : MxType
	{
		protected abstract T CreateType();

		protected sealed override bool IsForInternal(BasicParameterType parameterType)
		{
			return this.IsForInternal(parameterType.Type);
		}

		/// <summary>
		/// Matching needs exact runtime type equality, so a subclass of `T` does not match. This
		/// can be overridden.
		/// </summary>
		protected virtual bool IsForInternal(MxType otherType)
		{
			return typeof(T) == otherType.GetType();
		}

		protected sealed override BasicParameterType CreateParameterTypeInternal(JavaActionParameter container)
		{
			return new BasicParameterType(container, this.CreateType());
		}
	}
}
