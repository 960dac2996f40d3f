/*
 * Binds one microflow parameter, held by its identifier, to the expression that supplies its
 * value. Both values are undo-aware and start as null. The parameter setter refuses null, while
 * the expression may stay unset. CollectUsages always reports the parameter reference and reports
 * usages inside the expression only when one is set.
 */
using System;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
	[ModelClass("Workflows", "MicroflowCallParameterMapping", SdkName = "Workflows$MicroflowCallParameterMapping")]
	public sealed class MicroflowCallParameterMapping : DocumentObject<IDocumentObject>, IHasUsages
	{
		private readonly UndoAware<MicroflowParameterIdentifier> _parameterId;

		private readonly UndoAware<MicroflowExpression> _expression;

		[ModelProperty("Parameter", RetentionType.Reference, SdkName = "parameter")]
		public MicroflowParameterIdentifier ParameterId
		{
			get
			{
				return _parameterId.Value;
			}
			set
			{
				// Clearing the parameter is not allowed; a null assignment throws before the
				// stored value changes.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_parameterId.Value = value;
			}
		}

		[ModelProperty("Expression", RetentionType.Reference, Optional = true, SdkName = "expression")]
		public MicroflowExpression Expression
		{
			get
			{
				return _expression.Value;
			}
			set
			{
				_expression.Value = value;
			}
		}

		/// <summary>
		/// Resolves the identifier against this mapping on every read and wraps the result in an
		/// Option.
		/// </summary>
		public Option<IMicroflowParameter> Parameter => Option.From(ParameterId.Resolve<IMicroflowParameter>(this));

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ParameterId, "Parameter");
			// An unset expression adds no usages; the parameter reference above is reported either
			// way.
			if (Expression != null)
			{
				Expression.CollectUsages(this, new UsagesInfo(addUsage), "Expression");
			}
		}

		public MicroflowCallParameterMapping(IDocumentObject container) : base(container)
		{
			_parameterId = new UndoAware<MicroflowParameterIdentifier>(this, null, false);
			_expression = new UndoAware<MicroflowExpression>(this, null, false);
		}
	}
}
