/*
 * Maps one parameter of a called nanoflow to an argument inside a NanoflowCall. The parameter
 * identifier is required and guarded against null in both the constructor and the setter. The
 * argument expression is optional, and a separate contained argument model starts as a
 * NoExpression owned by this mapping. Postprocess passes the mapping and the enclosing action's
 * scope variables to a shared helper. CollectUsages reports the parameter reference and any
 * references inside the argument.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "NanoflowCallParameterMapping", SdkName = "Microflows$NanoflowCallParameterMapping")]
	public sealed class NanoflowCallParameterMapping : DocumentObject<NanoflowCall>, IParameterMapping
	{
		private readonly UndoAware<NanoflowParameterIdentifier> _parameterId;
		private readonly UndoAware<MicroflowExpression> _argument;
		private readonly UndoAware<Expression> _argumentModel;

		IIdentifier<CallableDocument.ICallableDocumentParameter> IParameterMapping.ParameterId => ParameterId;
		
		public void Postprocess()
		{
			// Container is the NanoflowCall and its Container the NanoflowCallAction, so the scope
			// variables are those of the action holding this call.
			ParameterMappingUtil.PostprocessParameterMapping(this, Container.Container.ScopeVariables);
		}

		public NanoflowCallParameterMapping(NanoflowCall container, [NotNull] NanoflowParameterIdentifier parameterId, MicroflowExpression argument) : base(container)
		{
			if (parameterId == null)
				throw new ArgumentNullException("parameterId");

			_parameterId = new UndoAware<NanoflowParameterIdentifier>(this, parameterId, false);
			_argument = new UndoAware<MicroflowExpression>(this, argument);
			_argumentModel = new UndoAware<Expression>(this, new NoExpression(this), false);
		}

		/// <summary>
		/// Constructor reached implicitly; it parses a fixed identifier text and passes a null
		/// argument so the main constructor's non-null rule on parameterId is met.
		/// </summary>
		[UsedImplicitly]
		private NanoflowCallParameterMapping(NanoflowCall container) : this(container, NanoflowParameterIdentifier.FromString("Dummy.Nanoflow.Parameter"), null)
		{
		}
		
		[ModelProperty("Parameter", SdkName = "parameter")]
		public NanoflowParameterIdentifier ParameterId
		{
			get => _parameterId.Value;
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				_parameterId.Value = value;
			}
		}

		[ModelProperty("Argument", RetentionType.Reference, SdkName = "argument", Optional = true)]
		public MicroflowExpression Argument
		{
			get => _argument.Value;
			set => _argument.Value = value;
		}

		[ModelProperty("ArgumentModel", RetentionType.Containment, SdkName = "argumentModel")]
		public Expression ArgumentModel
		{
			get => _argumentModel.Value;
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_argumentModel.Value = value;
				// The new model is re-parented to this mapping, matching its containment
				// retention.
				value.Container = this;
			}
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, ParameterId, "Parameter");
			// Argument is optional, so a null argument adds no usages.
			Argument?.CollectUsages(this, usages, "Argument");
		}
	}
}
