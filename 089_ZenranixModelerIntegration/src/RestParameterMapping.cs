/*
 * Binds a consumed REST service parameter, referenced by identifier, to an optional microflow
 * expression inside a REST operation call action. Parameter is resolved from the identifier on
 * each read, so a renamed or deleted service parameter makes IsOutdated true and ParameterType
 * DataType.Unknown. Check, Postprocess, CollectVariableUsages and CollectUsages each skip or
 * report the case where no expression is set.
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
	[ModelClass("Microflows", "RestParameterMapping", SdkName = "Microflows$RestParameterMapping", IndependentProperties = true)]
	public sealed class RestParameterMapping : DocumentObject<RestOperationCallAction>, IRestParameterMapping
	{
		readonly UndoAware<RestParameterIdentifier> _parameterId;
		readonly UndoAware<MicroflowExpression> _value;
		Identifier IRestParameterMapping.ParameterId => ParameterId;

		Option<RestParameter> Parameter
		{
			get
			{
				RestParameterIdentifier i = ParameterId;
				return i == null ? null : IdentifierUtil.Resolve(i, this);
			}
		}

		public string ParameterName => ParameterId.Name;
		/// <summary>
		/// Falls back to DataType.Unknown when the identifier does not resolve.
		/// </summary>
		public DataType ParameterType => Parameter.Select(p => p.DataType.ToDataType()).ValueOrElse(() => DataType.Unknown);
		/// <summary>
		/// Yields "" when no expression is set; otherwise the trimmed expression text.
		/// </summary>
		public string ParameterValue => Value?.ToString().Trim() ?? "";

		/// <summary>
		/// The context's expected type comes from ParameterType, so an outdated mapping gets a
		/// context for DataType.Unknown.
		/// </summary>
		public IMicroflowExpressionContext ExpressionContext => base.Container.CreateExpressionContext(ParameterType);
		public bool IsOutdated => !Parameter.HasValue;
		/// <summary>
		/// With an expression, that expression is checked under a label naming the parameter;
		/// without one, error CE7055 is added at this mapping.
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
				// Passes the UndoAware field and this owner rather than the expression object.
				result.AddRange(MicroflowExpression.GetVariables(this, _value));
			}
		}

		/// <summary>
		/// parameterId is required, but value may be null and left unset.
		/// </summary>
		public RestParameterMapping(RestOperationCallAction container, [NotNull] RestParameterIdentifier parameterId, MicroflowExpression value) : base(container)
		{
			if (parameterId == null)
				throw new ArgumentNullException("parameterId");
			_parameterId = new UndoAware<RestParameterIdentifier>(this, parameterId);
			_value = new UndoAware<MicroflowExpression>(this, value);
		}

		/// <summary>
		/// Uses a fixed placeholder identifier and no value, keeping the non-null identifier rule.
		/// </summary>
		[UsedImplicitly]
		private RestParameterMapping(RestOperationCallAction container) : this(container, RestParameterIdentifier.FromString("Dummy.Service.Parameter"), null)
		{
		}

		[ModelProperty("Parameter", RetentionType.Internal, SdkName = "parameter")]
		public RestParameterIdentifier ParameterId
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
			// The parameter reference is always reported; the expression only when present.
			addUsage(this, ParameterId, "Parameter");
            Value?.CollectUsages(addUsage, this, "Value");
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service/#add-entity-to-microflow";
		}
	}
}
