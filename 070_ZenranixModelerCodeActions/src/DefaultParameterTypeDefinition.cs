using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Microflows.Actions;
using ICodeAction = Zenranix.Modeler.CodeActions.ICodeAction;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A convenience base class for parameter types that provides the correct casting of all members,
	/// so that deriving classes don't have to do that.
	/// </summary>
	/// <typeparam name="TParameterType">
	/// The type of parameter type that the deriving <see cref="IParameterTypeDefinition"/> handles.
	/// </typeparam>
	/// <typeparam name="TParameterValue">
	/// The type of parameter value that the deriving <see cref="IParameterTypeDefinition"/> handles.
	/// </typeparam>
	public abstract class DefaultParameterTypeDefinition<TParameterType, TParameterValue> : IParameterTypeDefinition
		where TParameterType : ParameterType where TParameterValue : CodeActionParameterValue
	{
		/// <inheritdoc />
		public virtual bool IsPublic => true;

		/// <inheritdoc />
		public bool IsFor(ParameterType parameterType)
		{
			// A parameter type of another class is not supported and never reaches IsForInternal,
			// so overrides can rely on the typed argument.
			return parameterType is TParameterType ptyped && this.IsForInternal(ptyped);
		}

		/// <summary>
		/// Returns true if this parameter type definition supports the given parameter type.
		/// </summary>
		/// <param name="parameterType">The type of parameter type to check against.</param>
		/// <returns>true if <code>parameterType</code> is supported. false otherwise.</returns>
		protected virtual bool IsForInternal([NotNull] TParameterType parameterType)
		{
			return true;
		}

		/// <inheritdoc />
		public ParameterType CreateParameterType(ICodeActionParameter container)
		{
			return this.CreateParameterTypeInternal(container);
		}

		/// <inheritdoc />
		public IParameterTypeView CreateTypeView(ParameterType parameterType)
		{
			// Direct cast; callers must first check IsFor, or a wrong type throws
			// InvalidCastException.
			return this.CreateTypeViewInternal((TParameterType) parameterType);
		}

		/// <inheritdoc />
		public IParameterValueView CreateValueView(ParameterType parameterType, ICodeActionParameterValue parameterValue)
		{
			// Both casts throw InvalidCastException if the value does not match this definition's
			// value type.
			return this.CreateValueViewInternal((TParameterType) parameterType, (TParameterValue) parameterValue);
		}


		/// <summary>
		/// Creates a new instance of the <code>TParameterType</code>.
		/// </summary>
		protected abstract TParameterType CreateParameterTypeInternal(ICodeActionParameter container);

		/// <summary>
		/// Creates a new instance of <see cref="IParameterTypeView{TParameterType}"/> for <code>TParameterType</code>.
		/// </summary>
		/// <param name="parameterType">The <code>TParameterType</code> instance.</param>
		/// <returns>The <see cref="IParameterTypeView{TParameterType}"/>.</returns>
		protected abstract IParameterTypeView CreateTypeViewInternal(TParameterType parameterType);

		/// <summary>
		/// Creates a new instance of <see cref="IParameterValueView{TParameterType}"/> for <code>TParameterType</code>.
		/// </summary>
		/// <param name="parameterType">The <code>TParameterType</code> instance.</param>
		/// <param name="parameterValue">The <code>TParameterValue</code> instance.</param>
		/// <returns>The <see cref="IParameterValueView{TParameterType}"/>.</returns>
		protected abstract IParameterValueView CreateValueViewInternal(TParameterType parameterType,
		                                                               TParameterValue parameterValue);
	}
}
