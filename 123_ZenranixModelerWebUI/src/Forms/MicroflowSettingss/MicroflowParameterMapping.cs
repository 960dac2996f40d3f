/*
 * Maps one parameter of the microflow that a MicroflowSettings calls to the value passed for it:
 * an expression, a page variable, or both. Each is held in an UndoAware wrapper. The public
 * constructor casts the identifier, then picks a default page variable if one is available. The
 * private constructor rejects a null identifier. Renames are written into the expression, and
 * usages report the parameter and what the expression refers to.
 */
using System;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
	[ModelClass("Forms", "MicroflowParameterMapping", SdkName = "Pages$MicroflowParameterMapping")]
	public sealed class MicroflowParameterMapping : DocumentObject<MicroflowSettings>, IFlowParameterMapping, IRenameListener, IHasUsages
	{
		private MicroflowParameterIdentifier parameterId;
		private readonly UndoAware<MicroflowExpression> _expression;
		private readonly UndoAware<PageVariable> _variable;

		[ModelProperty("Widget", RetentionType.NeverSaved)]
		public LocalIdentifier<EntityWidget> OldWidgetId { get; set; }

		[ModelProperty("UseAllPages", RetentionType.NeverSaved)]
		public bool OldUseAllPages { get; set; }

		/// <summary>
		/// The cast throws InvalidCastException for any other identifier type; a null passes the
		/// cast and is rejected by the private constructor this call chains to.
		/// </summary>
		public MicroflowParameterMapping(MicroflowSettings container, IIdentifier parameterId) : this(container, (MicroflowParameterIdentifier)parameterId)
		{
			// Only the first variable flagged IsDefault is taken; with none, Variable stays null.
			var defaultVariable = PageVariable.GetAvailableFor(this).FirstOrDefault(p => p.IsDefault);
			if (defaultVariable != null) {
				UndoManager.JustDo(this, () => Variable = defaultVariable);
			}
		}

		Zenranix.Modeler.Common.Identifier<IMicroflowParameter> IPageVariableMapping<IMicroflowParameter>.ParameterId => ParameterId;

		IIdentifier IPageVariableMapping.ParameterId => ParameterId;

		bool IPageVariableContainer.ContainsPageVariable => true;

		/// <summary>
		/// Data-source variables are refused; any other variable must match the parameter's type.
		/// </summary>
		bool IPageVariableContainer.CanUseVariable(PageVariable variable) => this.CanUseFlowVariable(variable);

		/// <summary>
		/// A null expression stays null; otherwise the result of RenameVariable replaces it through
		/// the undo-aware property.
		/// </summary>
		public void OnRename(string oldName, string newName) => Expression = Expression?.RenameVariable(oldName, newName);

		private MicroflowParameterMapping(MicroflowSettings container, [NotNull] MicroflowParameterIdentifier parameterId) : base(container)
		{
			if (parameterId == null)
				throw new ArgumentNullException(nameof(parameterId));

			this.parameterId = parameterId;
			_expression = new UndoAware<MicroflowExpression>(this, null);
			_variable = new UndoAware<PageVariable>(this, null);
		}

		[UsedImplicitly]
		private MicroflowParameterMapping(MicroflowSettings container) : this(container, MicroflowParameterIdentifier.FromString("i.am.fake"))
		{
		}

		[ModelProperty("Parameter", RetentionType.Always, SdkName = "parameter")]
		public MicroflowParameterIdentifier ParameterId {
			get => parameterId;
			// Rejects null, keeping the rule the constructor enforces.
			private set {
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				this.parameterId = value;
			}
		}

		[ModelProperty("Expression", RetentionType.Always, SdkName = "expression", Optional = true)]
		public MicroflowExpression Expression {
			get => _expression.Value;
			set => _expression.Value = value;
		}

		[ModelProperty("Variable", RetentionType.Always, SdkName = "variable", Optional = true)]
		public PageVariable Variable {
			get => _variable.Value;
			set {
				// The variable's Container is pointed back at this mapping; assigning null leaves
				// the previous variable's Container unchanged.
				_variable.Value = value;
				if (value != null) {
					value.Container = this;
				}
			}
		}

		/// <summary>
		/// The parameter is always reported; expression usages only when an expression is set.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ParameterId, "Parameter");
			if (Expression != null) {
				Expression.CollectUsages(addUsage, this, "Expression");
			}
		}
	}
}
