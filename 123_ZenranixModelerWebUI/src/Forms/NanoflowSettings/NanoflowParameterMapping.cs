/*
 * Maps one parameter of a called nanoflow to the value passed for it: an expression, a page
 * variable, or both, each held in an UndoAware wrapper. The container can be any document object.
 * The public constructor casts the identifier and then selects an available default page variable;
 * the private constructor rejects a null identifier. Renames rewrite the expression, and usages
 * report the parameter and the expression's references.
 */
using System;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.NanoflowSettings
{
	[ModelClass("Forms", "NanoflowParameterMapping", SdkName = "Pages$NanoflowParameterMapping")]
	public sealed class NanoflowParameterMapping : DocumentObject<IDocumentObject>, IFlowParameterMapping, IRenameListener, IHasUsages
	{
		private NanoflowParameterIdentifier parameterId;
		private readonly UndoAware<MicroflowExpression> _expression;
		private readonly UndoAware<PageVariable> _variable;

		[ModelProperty("Widget", RetentionType.NeverSaved)]
		public LocalIdentifier<EntityWidget> OldWidgetId { get; set; }

		[ModelProperty("UseAllPages", RetentionType.NeverSaved)]
		public bool OldUseAllPages { get; set; }

		/// <summary>
		/// Any identifier that is not a NanoflowParameterIdentifier makes the cast throw
		/// InvalidCastException; null gets through the cast and is rejected by the private
		/// constructor.
		/// </summary>
		public NanoflowParameterMapping(IDocumentObject container, IIdentifier parameterId) : this(container, (NanoflowParameterIdentifier)parameterId)
		{
			// The first variable marked IsDefault wins; if none exists, Variable stays null.
			var defaultVariable = PageVariable.GetAvailableFor(this).FirstOrDefault(p => p.IsDefault);
			if (defaultVariable != null) {
				UndoManager.JustDo(this, () => Variable = defaultVariable);
			}
		}

		/// <summary>
		/// A NanoflowParameterIdentifier is handed out as Identifier&lt;IMicroflowParameter&gt;, so
		/// the generic page-variable code treats this mapping like a microflow one.
		/// </summary>
		Zenranix.Modeler.Common.Identifier<IMicroflowParameter> IPageVariableMapping<IMicroflowParameter>.ParameterId => ParameterId;

		IIdentifier IPageVariableMapping.ParameterId => ParameterId;

		bool IPageVariableContainer.ContainsPageVariable => true;

		/// <summary>
		/// Variables from a data source are refused; others must match the parameter's type.
		/// </summary>
		bool IPageVariableContainer.CanUseVariable(PageVariable variable) => this.CanUseFlowVariable(variable);

		/// <summary>
		/// Null expressions are left alone; otherwise RenameVariable's result is stored through the
		/// undo-aware setter.
		/// </summary>
		public void OnRename(string oldName, string newName) => Expression = Expression?.RenameVariable(oldName, newName);

		private NanoflowParameterMapping(IDocumentObject container, [NotNull] NanoflowParameterIdentifier parameterId) : base(container)
		{
			if (parameterId == null)
				throw new ArgumentNullException(nameof(parameterId));

			this.parameterId = parameterId;
			_expression = new UndoAware<MicroflowExpression>(this, null);
			_variable = new UndoAware<PageVariable>(this, null);
		}

		[UsedImplicitly]
		private NanoflowParameterMapping(IDocumentObject container) : this(container, NanoflowParameterIdentifier.FromString("i.am.fake"))
		{
		}

		[ModelProperty("Parameter", RetentionType.Always, SdkName = "parameter")]
		public NanoflowParameterIdentifier ParameterId {
			get => parameterId;
			// Null is rejected here as in the constructor.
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
				// Setting a variable points its Container at this mapping; setting null does not
				// clear the old variable's Container.
				_variable.Value = value;
				if (value != null) {
					value.Container = this;
				}
			}
		}

		/// <summary>
		/// Reports the parameter every time; the expression's usages only if it is not null.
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
