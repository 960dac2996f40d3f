/*
 * Binds one rule parameter to an optional argument expression inside a RuleCall. The parameter
 * identifier may never be null: both the constructor and the setter throw ArgumentNullException.
 * Postprocessing passes the mapping, together with the scope variables of the object that contains
 * the rule split condition, to a shared parameter-mapping utility.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "RuleCallParameterMapping", SdkName = "Microflows$RuleCallParameterMapping")]
	public sealed class RuleCallParameterMapping : DocumentObject <RuleCall>, IParameterMapping, IPostprocess, IHasUsages
	{

		private readonly UndoAware <RuleParameterIdentifier> _parameterId;
		private readonly UndoAware <MicroflowExpression> _argument;

		[ModelProperty("Parameter", RetentionType.Storage, SdkName = "parameter")]
		public RuleParameterIdentifier ParameterId {

			get { return _parameterId.Value; }

			set
			{

				if (value == null)
					throw new ArgumentNullException(nameof(value));

				_parameterId.Value = value;
			}

		}

		IIdentifier <ICallableDocumentParameter> IParameterMapping.ParameterId { get { return ParameterId; } }

		[ModelProperty("Argument", RetentionType.Storage, SdkName = "argument", Optional = true)]
		public MicroflowExpression Argument { get { return _argument.Value; } set { _argument.Value = value; } }

		public void Postprocess()
		{
			// Container is the RuleCall, its Container is the RuleSplitCondition, and one more
			// step up reaches the object whose ScopeVariables are used.
			ParameterMappingUtil.PostprocessParameterMapping(this, Container.Container.Container.ScopeVariables);
		}

		public RuleCallParameterMapping(RuleCall container, [NotNull] RuleParameterIdentifier parameterId, MicroflowExpression argument)
			: base (container)
		{

			if (parameterId == null)
				throw new ArgumentNullException(nameof(parameterId));

			_parameterId = new UndoAware<RuleParameterIdentifier>(this, parameterId, false);
			_argument = new UndoAware<MicroflowExpression>(this, argument, false);
		}

		/// <summary>
		/// Passes a fixed parameter identifier so the non-null rule of the main constructor holds;
		/// the argument starts as null.
		/// </summary>
		[UsedImplicitly]
		private RuleCallParameterMapping(RuleCall container)
			: this(container, RuleParameterIdentifier.FromString("Dummy.Rule.Parameter"), null)
		{
		}

		/// <summary>
		/// The parameter is always reported, while argument usages are collected only when an
		/// argument is present.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage.Invoke(this, ParameterId, "Parameter", null, null, true);
			Argument?.CollectUsages(addUsage, this, "Argument");
		}

	}
}
