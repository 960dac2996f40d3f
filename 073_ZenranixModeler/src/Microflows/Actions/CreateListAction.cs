/*
 * Model action that declares a list variable of one entity. The entity identifier and the variable
 * name are stored as undo-aware values, and each write goes through UndoManager. The entity is
 * resolved from its identifier on each access and drives the caption, the context menu item, the
 * variable type and the usage record. Dropping an entity on the action sets it, and Check reports
 * a missing name or an unresolved entity.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Undo;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Controls.Tree;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "CreateListAction")]
	[UINameAttribute("Create list")]
	[AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
	public class CreateListAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IVariableSource, IHasUsages
	{
		/// <summary>
		/// UndoAware holders let undo and redo restore these values.
		/// </summary>
		private readonly UndoAware<string> _variableName;

		private readonly UndoAware<EntityIdentifier> _entityId;

		public CreateListAction(ActionActivity container)
			: base(container)
		{
			_variableName = new UndoAware<string>(this, "", false);
			_entityId = new UndoAware<EntityIdentifier>(this, null, false);
		}

		/// <summary>
		/// Resolved from EntityId on every read. The setter stores the identifier through Apply,
		/// with null as the fallback.
		/// </summary>
		private IEntity Entity
		{
			get
			{
				return IdentifierUtil.Resolve<IEntity>(EntityId, this);
			}
			set
			{
				EntityId = value.Apply((IEntity v) => v.Identifier, null);
			}
		}

		[ModelProperty("Entity", RetentionType.Normal)]
		public EntityIdentifier EntityId
		{
			get
			{
				return _entityId.Value;
			}
			set
			{
				UndoManager.PropDo(this, "entity", delegate
				{
					_entityId.Value = value;
				});
			}
		}

		public void Edit()
		{
			// The dialog's edits run inside a transaction named "edit create list action".
			FormSpecUtil.ShowEtoDialogInTransaction(new CreateListActionForm(this), this, "edit create list action");
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			return new List<MenuItemModel>
			{
				GetGoToEntityItem(Entity)
			};
		}

		/// <summary>
		/// Declares that creating a list has no runtime side effect.
		/// </summary>
		protected override bool? HasRuntimeSideEffect { get { return false; }}

		public override string GetCaption()
		{
			string text = "Create list";
			// The caption uses the identifier's Name even when the entity no longer resolves. For
			// example: "Create list of Order".
			if (EntityId != null)
			{
				text = text + " of " + EntityId.Name;
			}
			return text;
		}

		public override string GetHelpPageName()
		{
			return "create-list";
		}

		/// <summary>
		/// Only entities are accepted, which Drop relies on when it casts.
		/// </summary>
		public override Result Accepts(object obj)
		{
			if (!(obj is IEntity))
			{
				return Result.Failure("Only entities can be dropped on a create list activity");
			}
			return Result.Success();
		}

		public override void Drop(object obj, Point location)
		{
			Entity = ((IEntity)obj);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			var usages = new UsagesInfo(addUsage);
			usages.AddUsage(this, EntityId, "entity");
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (VariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION).At(this);
			}
			// Unknown whenever the entity is unset or does not resolve, so deleted entities are
			// reported too.
			if (VariableDataType.IsUnknown)
			{
				problems.AddError(ProblemDescriptions.CE0051__ENTITY_PROPERTY_REQUIRED__CREATELISTACTION).At(this);
			}
		}

		[ModelProperty("VariableName", RetentionType.Normal)]
		public string VariableName
		{
			get
			{
				return _variableName.Value;
			}
			set
			{
				UndoManager.PropDo(this, "variable name", delegate
				{
					_variableName.Value = value;
				});
			}
		}

		public DataType VariableDataType
		{
			get
			{
				// Example: a resolvable Order entity gives a list of Order; otherwise the type is
				// Unknown.
				return Entity.Apply(DataType.List, DataType.Unknown);
			}
		}

		public override List<Node> GetConnectorNodes()
		{
			return Trees.Entities(this, true, false);
		}
	}
}
