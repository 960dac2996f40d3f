/*
 * A log message action usable in microflows, rules and nanoflows, holding a level, a node-name
 * expression, a message template and a stack-trace flag, all undo-aware. Inside a nanoflow, the
 * node and stack-trace flag are cleared on insert, and a missing node is not an error. The node
 * expression is typed as String for postprocessing and editing, and editing runs in a transaction
 * through LogMessageActionForm.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions
{
	[AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
	[UIName("Log message")]
	[ModelClass("Microflows", "LogMessageAction", SdkName = "Microflows$LogMessageAction")]
	public sealed class LogMessageAction : MicroflowAction, IContextMenu, ILegacyEditableMicroflowAction, IUseVariable, IUseVariableBase, ISearchableAction, ITemplateContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IHasUsages
	{
		[ModelProperty("Level", RetentionType.Persistable, SdkName = "level")]
		public LogLevel Level
		{
			get
			{
				return this._level.Value;
			}
			set
			{
				this._level.Value = value;
			}
		}

		[ModelProperty("Node", RetentionType.Persistable, SdkName = "node", Optional = true)]
		public MicroflowExpression Node
		{
			get
			{
				return this._node.Value;
			}
			set
			{
				this._node.Value = value;
			}
		}

		[ModelProperty("NodeModel", RetentionType.StructureOnly, SdkName = "nodeModel")]
		public Expression NodeModel
		{
			get
			{
				return this._nodeModel.Value;
			}
			set
			{
				// Null is rejected and the new expression is re-parented to this action; the
				// constructor seeds a NoExpression.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this._nodeModel.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("MessageTemplate", RetentionType.Persistable, SdkName = "messageTemplate")]
		public StringTemplate MessageTemplate
		{
			get
			{
				return this._messageTemplate.Value;
			}
			set
			{
				// The template can never be null, which lets Check, RenameVariable and Texts use
				// it without a null test.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this._messageTemplate.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("IncludeLatestStackTrace", RetentionType.Persistable, SdkName = "includeLatestStackTrace")]
		public bool IncludeLatestStackTrace
		{
			get
			{
				return this._includeLatestStackTrace.Value;
			}
			set
			{
				this._includeLatestStackTrace.Value = value;
			}
		}

		private bool InsideNanoflow
		{
			get
			{
				// Worked out from the containing document on each read.
				return this.GetDocument() is Nanoflow;
			}
		}

		public void Edit()
		{
			FormSpecUtil.ShowEtoDialogInTransaction(new LogMessageActionForm(this), this, "edit log action");
		}

		protected override bool? HasRuntimeSideEffect
		{
			get
			{
				// Reports no runtime side effect as an explicit false rather than null.
				return new bool?(false);
			}
		}

		public override string GetCaption()
		{
			// For example, LogLevel.Info gives "Log message (info)".
			return "Log message (" + this.Level.ToString().ToLowerInvariant() + ")";
		}

		public override void Postprocess()
		{
			base.Postprocess();
			MicroflowExpression node = this.Node;
			if (node == null)
			{
				return;
			}
			node.PostProcess(this.GetMicroflowExpressionContext());
		}

		public override void OnPostInsert()
		{
			base.OnPostInsert();
			// In a nanoflow, node and stack trace are reset right after insertion, and the form
			// hides both fields there.
			if (this.InsideNanoflow)
			{
				this.Node = null;
				this.IncludeLatestStackTrace = false;
			}
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// A missing node is an error only outside nanoflows; a node that is present is still
			// checked, and the template is always checked.
			if (this.Node == null && !this.InsideNanoflow)
			{
				problems.AddError(ProblemDescriptions.CE0098__LOG_NODE_NAME_PROPERTY_REQUIRED).At(this);
			}
			MicroflowExpression node = this.Node;
			if (node != null)
			{
				node.Check(base.Container, problems, "");
			}
			this.MessageTemplate.Check(problems);
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			return new List<MenuItemModel>();
		}

		public IMicroflowExpressionContext GetMicroflowExpressionContext()
		{
			// The node expression must yield a String.
			return this.CreateExpressionContext(new DataType[]
			{
				DataType.String
			});
		}

		public void RenameVariable(string oldName, string newName)
		{
			MicroflowExpression node = this.Node;
			// The expression returns a renamed copy that is assigned back, while the template
			// renames in place.
			this.Node = ((node != null) ? node.RenameVariable(oldName, newName) : null);
			this.MessageTemplate.RenameVariable(oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			// Node variables come first, then template variables; duplicates are kept.
			List<string> list = new List<string>();
			MicroflowExpression node = this.Node;
			if (node != null)
			{
				list.AddRange(node.GetReferredVariables());
			}
			list.AddRange(this.MessageTemplate.GetUsedVariables());
			return list;
		}

		public IEnumerable<string> Texts
		{
			get
			{
				// Only the template text is searchable; the node expression is not included.
				return ObjectUtil.Singleton<string>(this.MessageTemplate.Text);
			}
		}

		public LogMessageAction(ActionActivity container) : base(container)
		{
			// The initial level and stack-trace flag match DEFAULT_LEVEL and
			// DEFAULT_INCLUDE_LATEST_STACK_TRACE.
			this._level = new UndoAware<LogLevel>(this, LogLevel.Info, false);
			this._node = new UndoAware<MicroflowExpression>(this, null, false);
			this._nodeModel = new UndoAware<Expression>(this, new NoExpression(this), false);
			this._messageTemplate = new UndoAware<StringTemplate>(this, new StringTemplate(this), false);
			this._includeLatestStackTrace = new UndoAware<bool>(this, false, false);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages)
		{
			// Only the node expression reports usages; the message template adds none here.
			MicroflowExpression node = this.Node;
			if (node == null)
			{
				return;
			}
			node.CollectUsages(this, usages, "Node");
		}

		public override string GetHelpPageName()
		{
			return "log-message";
		}

		public const LogLevel DEFAULT_LEVEL = LogLevel.Info;

		public const bool DEFAULT_INCLUDE_LATEST_STACK_TRACE = false;

		private readonly UndoAware<LogLevel> _level;

		private readonly UndoAware<MicroflowExpression> _node;

		private readonly UndoAware<Expression> _nodeModel;

		private readonly UndoAware<StringTemplate> _messageTemplate;

		private readonly UndoAware<bool> _includeLatestStackTrace;
	}
}
