/*
 * Is the base editor for one argument of a Java action call. It holds the non-null parameter type
 * and the value being edited, and derives a label from the parameter's name.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	public abstract class DefaultParameterValueView<TParameterType, TParameterValue> : IParameterValueView where TParameterType : ParameterType where TParameterValue : JavaActionParameterValue
	{
		[NotNull]
		protected TParameterType ParameterType
		{
			get;
		}

		protected string DefaultParameterName
		{
			get
			{
				// The label is the containing parameter's name passed through `DeCamelCase` and
				// then `UpperCaseFirst`.
				return StringUtil.UpperCaseFirst(StringUtil.DeCamelCase(((DocumentObject<JavaActionParameter>)this.ParameterType).Container.Name, false));
			}
		}

		[NotNull]
		protected TParameterValue ParameterValue
		{
			get;
		}

		protected DefaultParameterValueView([NotNull] TParameterType parameterType, [NotNull] TParameterValue parameterValue)
		{
			// Both arguments are checked before any assignment, so a half-initialised view cannot
			// exist.
			bool flag = parameterType == null;
			if (flag)
			{
				throw new ArgumentNullException("parameterType");
			}
			bool flag2 = parameterValue == null;
			if (flag2)
			{
				throw new ArgumentNullException("parameterValue");
			}
			this.ParameterType = parameterType;
			this.ParameterValue = parameterValue;
		}

		public abstract void CollectControls(IGroup grp, JavaActionCallAction javaActionCallAction);
	}
}
