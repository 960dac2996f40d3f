using System;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A generic <see cref="IParameterTypeDefinition"/> for primitive types like boolean, string etc.
	/// </summary>
	public class PrimitiveParameterTypeDefinition<T> : BasicParameterTypeDefinition<T> where T : MxType
	{
		private readonly Func<T> createType;

		/// <summary>
		/// Creates a new instance of the <see cref="PrimitiveParameterTypeDefinition{T}"/> class
		/// with the given creator function.
		/// </summary>
		/// <param name="createType">The creator function.</param>
		public PrimitiveParameterTypeDefinition([NotNull] Func<T> createType)
		{
			// Checked here so a missing factory fails at construction, not later in CreateType.
			if (createType == null)
			{
				throw new ArgumentNullException(nameof(createType));
			}

			this.createType = createType;
		}

		/// <summary>
		/// Creats a new instance of <code>T</code> using the <code>createType</code> method defined in the constructor.
		/// </summary>
		/// <returns>The <code>T</code> instance.</returns>
		protected override T CreateType()
		{
			// Called every time, so each parameter gets its own type instance provided the factory
			// returns new ones.
			return this.createType();
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			return new PrimitiveParameterTypeView<T>(parameterType);
		}

		protected override IParameterValueView CreateValueViewInternal(BasicParameterType parameterType, BasicCodeActionParameterValue parameterValue)
		{
			// Compared by exact type; a subclass of BooleanType would get the plain primitive
			// view.
			if (typeof(T) == typeof(BooleanType))
			{
				return new BooleanParameterValueView(parameterType, parameterValue);
			}

			return new PrimitiveParameterValueView(parameterType, parameterValue);
		}
	}
}
