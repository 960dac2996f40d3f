/*
 * Binds one operation parameter, referenced by identifier, to an optional microflow expression
 * inside a REST operation call action. The parameter is resolved from its identifier on every read
 * of Parameter, so ParameterType, ExpressionContext and IsOutdated always reflect the current
 * model. When the identifier no longer resolves, the type falls back to DataType.Unknown and
 * IsOutdated turns true. Check, Postprocess, CollectVariableUsages and CollectUsages each handle
 * the case where no expression is set.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Microflows", "RestOperationParameterMapping", SdkName = "Microflows$RestOperationParameterMapping", IndependentProperties = true)]
	public sealed class RestOperationParameterMapping : DocumentObject<RestOperationCallAction>, IRestParameterMapping
	{
		readonly UndoAware<OperationParameterIdentifier> _parameterId;
		readonly UndoAware<MicroflowExpression> _value;
		Identifier IRestParameterMapping.ParameterId => ParameterId;

		Option<OperationParameter> Parameter
		{
			get
			{
				var i = ParameterId;
				return i == null ? null : IdentifierUtil.Resolve(i, this);
			}
		}

		/// <summary>
		/// An unresolved parameter gives DataType.Unknown instead of throwing, so callers can still
		/// build a context for an outdated mapping.
		/// </summary>
		public DataType ParameterType => Parameter.Select(p => p.DataType.ToDataType()).ValueOrElse(() => DataType.Unknown);
		public string ParameterName => ParameterId.Name;

		/// <summary>
		/// A missing expression yields an empty string; otherwise the expression text is trimmed,
		/// so "  $x  " becomes "$x".
		/// </summary>
		public string ParameterValue => Value?.ToString().Trim() ?? string.Empty;

		/// <summary>
		/// The context is typed with ParameterType, so an outdated mapping gets a context for
		/// DataType.Unknown.
		/// </summary>
		public IMicroflowExpressionContext ExpressionContext => base.Container.CreateExpressionContext(ParameterType);
		public bool IsOutdated => !Parameter.HasValue;
		/// <summary>
		/// A set expression is checked under a label naming the parameter; a missing one adds error
		/// CE7055 at this mapping instead.
		/// </summary>
		public void Check(IProblems problems)
		{
			if (Value != null)
			{
				Value.Check(this, problems, "Value of Parameter '" + ParameterName + "'");
				return;
			}
			problems.AddError(ProblemDescriptions.CE7055__PARAMETER_VALUE_REQUIRED(ParameterName)).At(this);
		}

		public void Postprocess()
		{
			Value?.PostProcess(ExpressionContext);
		}

		public void CollectVariableUsages(List<Pointer<string>> result)
		{
			if (Value != null)
			{
				// Passes the UndoAware field and this owner, not the expression object itself.
				result.AddRange(MicroflowExpression.GetVariables(this, _value));
			}
		}

		/// <summary>
		/// value may be null, which leaves the mapping without an expression until one is assigned;
		/// only parameterId is required.
		/// </summary>
		public RestOperationParameterMapping(RestOperationCallAction container, [NotNull] OperationParameterIdentifier parameterId, MicroflowExpression value) : base(container)
		{
			if (parameterId == null)
				throw new ArgumentNullException("parameterId");
			_parameterId = new UndoAware<OperationParameterIdentifier>(this, parameterId);
			_value = new UndoAware<MicroflowExpression>(this, value);
		}

		/// <summary>
		/// Supplies a fixed placeholder identifier and no value, so the non-null rule of the main
		/// constructor still holds.
		/// </summary>
		[UsedImplicitly]
		private RestOperationParameterMapping(RestOperationCallAction container) : this(container, OperationParameterIdentifier.FromString("Dummy.Service.Operation.Parameter"), null)
		{
		}

		[ModelProperty("Parameter", RetentionType.Internal, SdkName = "parameter")]
		public OperationParameterIdentifier ParameterId
		{
			get
			{
				return _parameterId.Value;
			}
			set
			{
				// Same non-null rule as the constructor.
				if (value == null)
					throw new ArgumentNullException("value");
				_parameterId.Value = (value);
			}
		}

		[ModelProperty("Value", RetentionType.Internal, SdkName = "value", Optional = true)]
		public MicroflowExpression Value
		{
			get
			{
				return _value.Value;
			}
			set
			{
				_value.Value = (value);
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// The parameter reference is always reported; the expression's usages are reported
			// only when an expression is set.
			addUsage(this, ParameterId, "Parameter");
			Value?.CollectUsages(addUsage, this, "Value");
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service/#add-entity-to-microflow";
		}
	}
}
