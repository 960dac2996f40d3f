/*
 * Generic base for parameter value views. It holds the typed parameter type and value, rejects a
 * null for either, and derives a display label from the parameter's name. Subclasses supply their
 * controls in CollectControls.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.CodeActions
{
	public abstract class DefaultParameterValueView<TParameterType, TParameterValue>
		: IParameterValueView
		where TParameterType : ParameterType
		where TParameterValue : CodeActionParameterValue
	{
		[NotNull]
		protected TParameterType ParameterType { get; }

		[NotNull]
		protected TParameterValue ParameterValue { get; }

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="DefaultParameterValueView{TParameterType,TParameterValue}"/> class.
		/// </summary>
		protected DefaultParameterValueView(
			[NotNull] TParameterType parameterType,
			[NotNull] TParameterValue parameterValue)
		{
			// Both checks run before any assignment, so an instance never holds a null type or
			// value.
			if (parameterType == null)
			{
				throw new System.ArgumentNullException(nameof(parameterType));
			}
			if (parameterValue == null)
			{
				throw new System.ArgumentNullException(nameof(parameterValue));
			}
			ParameterType = parameterType;
			this.ParameterValue = parameterValue;
		}

		public abstract void CollectControls(UIFramework.IGroup grp, IMicroflowAction action);

		/// <summary>
		/// The container's name is run through StringUtil.DeCamelCase, then given an upper-case
		/// first letter, for use as a control label.
		/// </summary>
		protected string DefaultParameterName => StringUtil.UpperCaseFirst(StringUtil.DeCamelCase(this.ParameterType.Container.Name, false));
	}
}
