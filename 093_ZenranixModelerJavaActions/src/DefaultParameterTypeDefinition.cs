/*
 * Is the generic base that ties one parameter type class to its value class and to the views that
 * edit them.
 */
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
	public abstract class DefaultParameterTypeDefinition<TParameterType, TParameterValue> : IParameterTypeDefinition where TParameterType : ParameterType where TParameterValue : JavaActionParameterValue
	{
		/// <summary>
		/// The `as` cast makes this return false for other parameter type classes, so
		/// `IsForInternal` runs only on a matching type.
		/// </summary>
		public bool IsFor(ParameterType parameterType)
		{
			TParameterType tParameterType = parameterType as TParameterType;
			return tParameterType != null && this.IsForInternal(tParameterType);
		}

		protected virtual bool IsForInternal(TParameterType parameterType)
		{
			return true;
		}

		public ParameterType CreateParameterType(JavaActionParameter container)
		{
			return this.CreateParameterTypeInternal(container);
		}

		protected abstract TParameterType CreateParameterTypeInternal(JavaActionParameter container);

		public IParameterTypeView CreateTypeView(ParameterType parameterType)
		{
			// This is a hard cast. Callers must pass a type for which `IsFor` returned true, or an
			// `InvalidCastException` is thrown.
			return this.CreateTypeViewInternal((TParameterType)((object)parameterType));
		}

		protected abstract IParameterTypeView CreateTypeViewInternal(TParameterType parameterType);

		public IParameterValueView CreateValueView(ParameterType parameterType, JavaActionParameterValue parameterValue)
		{
			// Both arguments are hard-cast, so they must be of this definition's type and value
			// classes.
			return this.CreateValueViewInternal((TParameterType)((object)parameterType), (TParameterValue)((object)parameterValue));
		}

		protected abstract IParameterValueView CreateValueViewInternal(TParameterType parameterType, TParameterValue parameterValue);
	}
}
