/*
 * Generic definition for primitive parameter types, built from a factory that makes each type.
 * Boolean types get a Boolean-specific value view, and all others get the plain primitive one.
 */
using System;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	internal class PrimitiveParameterTypeDefinition<T> : BasicParameterTypeDefinition<T> where T : MxType
	{
		/// <summary>
		/// Called for every type this definition creates.
		/// </summary>
		private readonly Func<T> createType;

		public PrimitiveParameterTypeDefinition([NotNull] Func<T> createType)
		{
			if (createType == null)
			{
				throw new ArgumentNullException("createType");
			}
			this.createType = createType;
		}

		protected override T CreateType()
		{
			return createType();
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			return new PrimitiveParameterTypeView<T>(parameterType);
		}

		protected override IParameterValueView CreateValueViewInternal(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue)
		{
			// Checks the exact type argument, so only a T of BooleanType itself selects the
			// Boolean view.
			if (!(typeof(T) == typeof(BooleanType)))
			{
				return new PrimitiveParameterValueView(parameterType, parameterValue);
			}
			return new BooleanParameterValueView(parameterType, parameterValue);
		}
	}
}
