/*
 * Models the step that sets, adds to, removes from or clears a list variable, holding the list
 * name, a value expression, an expression model and the operation in undo-aware holders. The
 * expression context offered to the value includes the list entity's id and id-list types plus any
 * caller-supplied types. RenameVariable and GetUsedVariables cover both the list name and the
 * value expression, and CollectUsages reports usages found in the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
	[ModelClass("Microflows", "ChangeListAction", SdkName = "Microflows$ChangeListAction")]
	public sealed class ChangeListAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IUseVariable, IUseVariableBase, IHasUsages
	{
		public const string DEFAULT_CHANGE_VARIABLE_NAME = "";

		public const ChangeListActionOperation DEFAULT_TYPE = ChangeListActionOperation.Add;

		private readonly UndoAware<string> _changeVariableName;

		private readonly UndoAware<MicroflowExpression> _value;

		private readonly UndoAware<Expression> _valueModel;

		private readonly UndoAware<ChangeListActionOperation> _type;

		/// <summary>
		/// After base postprocessing, the value expression is reprocessed with a context built from
		/// the current scope; nothing happens when there is no value.
		/// </summary>
		public override void Postprocess()
		{
			base.Postprocess();
			Value?.PostProcess(CreateExpressionContext());
		}

		/// <summary>
		/// Adds the given entity's id and id-list types as expected types on top of those derived
		/// from the list itself; a null entity adds nothing.
		/// </summary>
		public IMicroflowExpressionContext CreateExpressionContextForEntity(IEntity entity)
		{
			List<DataType> list = new List<DataType>();
			if (entity != null)
			{
				list.Add(DataType.Id(entity));
				list.Add(DataType.IdList(entity));
			}
			return CreateExpressionContext(list.ToArray());
		}

		/// <summary>
		/// Example: for list Orders of entity Order the expected types are Order id and Order id
		/// list, then the caller's types; Distinct drops repeats. If the list is not in scope or
		/// has no entity id only the caller's types remain, and a missing microflow yields null.
		/// </summary>
		public override IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
		{
			List<DataType> list = new List<DataType>();
			if (ChangeVariableName != "")
			{
				EntityIdentifier entityId = ScopeVariables.FirstOrDefault((Variable v) => v.Name == ChangeVariableName)?.DataType.EntityId;
				if (entityId != null)
				{
					list.Add(DataType.Id(entityId));
					list.Add(DataType.IdList(entityId));
				}
			}
			list.AddRange(expectedTypes);
			return GetMicroflow()?.CreateExpressionContext(ScopeVariables, list.Distinct().ToArray());
		}

		public void Edit()
		{
			// The form is disposed once its modal dialog closes.
			using (ChangeListActionForm changeListActionForm = new ChangeListActionForm(this))
			{
				changeListActionForm.ShowDialog();
			}
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			List<MenuItemModel> list = new List<MenuItemModel>();
			Variable variable = GetMicroflow().FindVariable(ChangeVariableName);
			IEntity entity = ((variable == null) ? null : (variable.DataType.IsObjectOrList ? variable.DataType.EntityId.Resolve<IEntity>(this) : null));
			list.Add(GetGoToEntityItem(entity));
			return list;
		}

		protected override bool? HasRuntimeSideEffect
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Example: Add with list Orders gives "Add to list Orders"; with no list only the
		/// operation label is shown.
		/// </summary>
		public override string GetCaption()
		{
			string text = "";
			switch (Type)
			{
			case ChangeListActionOperation.Set:
				text = "Set list";
				break;
			case ChangeListActionOperation.Add:
				text = "Add to list";
				break;
			case ChangeListActionOperation.Remove:
				text = "Remove from list";
				break;
			case ChangeListActionOperation.Clear:
				text = "Clear list";
				break;
			}
			if (ChangeVariableName != "")
			{
				text = text + " " + ChangeVariableName;
			}
			return text;
		}

		/// <summary>
		/// A missing list name stops further checks; otherwise a present value is checked as an
		/// expression within the container, and a missing value is an error for every operation
		/// except Clear.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (ChangeVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION).At(this);
			}
			else if (Value != null)
			{
				Value.Check(Container, problems);
			}
			else if (Type != Zenranix.Modeler.Microflows.Actions.ChangeListActionOperation.Clear)
			{
				problems.AddError(ProblemDescriptions.CE0036__VALUE_PROPERTY_REQUIRED__CHANGELISTACTION).At(this);
			}
		}

		public void RenameVariable(string oldName, string newName)
		{
			if (ChangeVariableName == oldName)
			{
				ChangeVariableName = newName;
			}
			// The rewritten expression is stored back through the undo-aware setter; a null value
			// stays null.
			Value = Value?.RenameVariable(oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			List<string> list = new List<string>();
			if (Value != null)
			{
				// The list name is appended to the list returned by the expression.
				list = Value.GetReferredVariables();
			}
			if (ChangeVariableName != "")
			{
				list.Add(ChangeVariableName);
			}
			return list;
		}

		/// <summary>
		/// Defaults match the constants above: empty list name, no value, a NoExpression model and
		/// Add as the operation.
		/// </summary>
		public ChangeListAction(ActionActivity container) : base(container)
		{
			_changeVariableName = new UndoAware<string>(this, "");
			_value = new UndoAware<MicroflowExpression>(this);
			_valueModel = new UndoAware<Expression>(this, new NoExpression(this));
			_type = new UndoAware<ChangeListActionOperation>(this, Zenranix.Modeler.Microflows.Actions.ChangeListActionOperation.Add);
		}

		[ModelProperty("ChangeVariableName", RetentionType.FormattedString, SdkName = "changeVariableName")]
		public string ChangeVariableName
		{
			get
			{
				return _changeVariableName.Value;
			}
			set
			{
				_changeVariableName.Value = value;
			}
		}

		[ModelProperty("Value", RetentionType.FormattedString, SdkName = "value", Optional = true)]
		public MicroflowExpression Value
		{
			get
			{
				return _value.Value;
			}
			set
			{
				_value.Value = value;
			}
		}

		[ModelProperty("ValueModel", RetentionType.Recursive, SdkName = "valueModel")]
		public Expression ValueModel
		{
			get
			{
				return _valueModel.Value;
			}
			set
			{
				// Null is rejected, and after storing, the expression's Container is set to this
				// action so it is owned by it.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_valueModel.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Type", RetentionType.FormattedString, SdkName = "type")]
		public ChangeListActionOperation Type
		{
			get
			{
				return _type.Value;
			}
			set
			{
				_type.Value = value;
			}
		}

		/// <summary>
		/// The interface member wraps the callback and delegates to the public overload; only the
		/// value expression contributes usages, the list name does not.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages)
		{
			if (Value != null)
			{
				Value.CollectUsages(this, usages, "Value");
			}
		}

		public override string GetHelpPageName()
		{
			return "change-list";
		}
    }
}
