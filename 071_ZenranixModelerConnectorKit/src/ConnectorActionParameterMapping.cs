/*
 * Binds one Java action parameter to an optional microflow expression inside a connector action
 * call. The parameter reference may not be set to null, but the expression may be absent. Both
 * feed the usage callback, so the parameter and whatever the expression refers to count as used.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
// ReSharper disable UnusedMember.Local, UnusedParameter.Local

namespace Zenranix.Modeler.ConnectorKit
{
	[ModelClass("ConnectorKit", "ConnectorActionParameterMapping", SdkName = "ConnectorKit$ConnectorActionParameterMapping")]
	public sealed class ConnectorActionParameterMapping : DocumentObject<ConnectorActionCallAction>, IHasUsages
	{
		private readonly UndoAware<JavaActionParameterIdentifier>_javaActionParameterId;

		private readonly UndoAware<MicroflowExpression>_parameterValueExpression;

		public ConnectorActionParameterMapping(ConnectorActionCallAction container) : base(container)
		{
			// Both start null. The parameter setter refuses null, but nothing forces a value to be
			// assigned, so the getter returns null until the first set.
			_javaActionParameterId = new UndoAware<JavaActionParameterIdentifier>(this, null);
			_parameterValueExpression = new UndoAware<MicroflowExpression>(this, null);
		}

		[ModelProperty("JavaActionParameter", RetentionType.Containment, SdkName = "javaActionParameter")]
		public JavaActionParameterIdentifier JavaActionParameterId
		{
			get => _javaActionParameterId.Value;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}

				_javaActionParameterId.Value = value;
			}
		}

		[ModelProperty("ParameterValueExpression", RetentionType.Containment, SdkName = "parameterValueExpression", Optional = true)]
		public MicroflowExpression ParameterValueExpression
		{
			get => _parameterValueExpression.Value;
			set => _parameterValueExpression.Value = value;
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, JavaActionParameterId, "Java action parameter", null, null);
			// Only a present expression is asked for its own usages, with this mapping as the
			// owner.
			if (ParameterValueExpression != null)
			{
				ParameterValueExpression.CollectUsages(addUsage, this, "Parameter value expression", null);
			}
		}
	}
}
