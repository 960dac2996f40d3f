/*
 * Models a create-object action: EntityId picks the entity to instantiate, VariableName names the
 * output variable, and the inherited item list sets members on the new object. The output data
 * type, caption and checks all derive from resolving EntityId on each access. An entity dropped on
 * the activity becomes its EntityId, recorded as an undoable change. The edit form adds an entity
 * selector limited to creatable entities and an output section whose BeforeCommit runs before the
 * base OK handling.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClassAttribute("Microflows", "CreateChangeAction")]
	[UIName("Create object")]
	[AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
	public class CreateChangeAction :
		ChangeItemsAction,
		ILegacyEditableMicroflowAction,
		IVariableSource,
		IHasUsages
	{
		private readonly UndoAware<string> _variableName;

		private readonly UndoAware<EntityIdentifier> _entityId;


		public CreateChangeAction(ActionActivity container) : base(container)
		{
			_variableName = new UndoAware<string>(this, "", false);
			_entityId = new UndoAware<EntityIdentifier>(this, null, false);
		}

		[ModelPropertyAttribute("Entity")]
		public EntityIdentifier EntityId
		{
			get { return _entityId.Value; }
			set { _entityId.Value = value; }
		}

		public void Edit()
		{
			new CreateChangeActionForm(this).ShowEtoDialogInTransaction(this, "edit create-object action");
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			var usages = new UsagesInfo(addUsage);
			usages.AddUsage(this, EntityId, "");
		}

		public override IEntity Entity
		{
			get { return EntityId.Resolve<IEntity>(this); }
		}

		/// <summary>
		/// All three checks run independently, so several errors can be reported together before
		/// the base checks.
		/// </summary>
		public override void Check(IProblems problems)
		{
			if (VariableName == "")
				problems.AddError(ProblemDescriptions.CE6005__NO_OBJECT_NAME_SPECIFIED__CREATE_CHANGE_ACTION)
					.At(this);

			if (VariableDataType.IsUnknown)
				problems.AddError(ProblemDescriptions.CE0050__CREATE_OBJECT_ACTION_MUST_DEFINE_DATA_TYPE).At(this);

			// A missing entity counts as success here; that case is reported only through the
			// unknown data type error above.
			Result entityCanBeCreated = Entity?.Capabilities.CanCreate ?? Result.Success();
			if (entityCanBeCreated.Failed)
				problems.AddError(ProblemDescriptions.CE6509__ENTITY_CANT_BE_CREATED(EntityId.ToString(),
					entityCanBeCreated.ErrorMessage)).At(this);

			base.Check(problems);
		}

		[ModelPropertyAttribute("VariableName")]
		public string VariableName
		{
			get { return _variableName.Value; }
			// The change is recorded through UndoManager.PropDo under the label "object name".
			set { UndoManager.PropDo(this, "object name", () => _variableName.Value = value); }
		}

		public DataType VariableDataType
		{
			get
			{
				if (Entity != null)
					return DataType.Object(Entity);
				return DataType.Unknown;
			}
		}

		/// <summary>
		/// For an entity Customer with items Name and Email, the caption is "Create Customer(Name,
		/// Email)"; without an entity it is just "Create".
		/// </summary>
		public override string GetCaption()
		{
			string result = "Create";
			if (Entity != null)
			{
				result += string.Format(" {0}", Entity.Name);
				if (Items.Any())
					result += string.Format("({0})", string.Join(", ", Items.Select(GetMemberName)));
			}
			return result;
		}

		public override string GetHelpPageName()
		{
			return "create-object";
		}

		/// <summary>
		/// Only entities are accepted as drop targets, so the cast in Drop holds for accepted
		/// objects.
		/// </summary>
		public override Result Accepts(object obj)
		{
			return obj is IEntity ? Result.Success() : Result.Failure("Only entities can be dropped on a create object activity");
		}

		public override void Drop(object obj, Point location)
		{
			UndoManager.PropDo(this, "entity", () => EntityId = ((IEntity)obj).Identifier);
		}

		public override List<Zenranix.Modeler.Controls.Tree.Node> GetConnectorNodes()
		{
			return Trees.Entities(this, true, false);
		}

		/// <summary>
		/// An item names its attribute when it has one, otherwise its association.
		/// </summary>
		private static string GetMemberName(ChangeActionItem item)
		{
			return item.AttributeId != null ? item.AttributeId.Name : item.AssociationId.Name;
		}

		/// <summary>
		/// Adds the Create event to the inherited event types so create handlers of the entity
		/// apply.
		/// </summary>
		protected override IEnumerable<EventType> GetEventTypes()
		{
			return base.GetEventTypes().Append(EventType.Create);
		}
	}

	class CreateChangeActionForm : ChangeItemsActionForm<CreateChangeAction>
	{
		private readonly VariableSourceFormPart variableSourceFormPart;

		public CreateChangeActionForm(CreateChangeAction action) : base(action)
		{
			// The third delegate supplies "ObjectName" while the data type is unknown and "New"
			// once an entity is chosen.
			this.variableSourceFormPart = VariableSourceFormPart.New(action,
				() => true,
				() => action.VariableDataType,
				() => action.VariableDataType.IsUnknown ? "ObjectName" : "New",
				false);
		}

		protected override void CollectActionContentControls(IGroup actionGroup)
		{
			actionGroup.AddIdentifierSelector<EntityIdentifier, IEntity>(Element, "Entity", this.SelectEntity)
				.Get(() => Element.EntityId)
				.Set(v => Element.EntityId = v);

			base.CollectActionContentControls(actionGroup);
		}

		private SelectorResult<IEntity> SelectEntity(IEntity current)
		{
			// Only entities whose CanCreate capability succeeds are offered.
			return CommonSelectors.SelectEntity(Element, current, false, e => e.Capabilities.CanCreate.Successful);
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			variableSourceFormPart.CollectControls(outputGroup);

			base.CollectOutputControls(outputGroup);
		}

		public override bool OnOKPressed()
		{
			// The output part commits its state before the base OK handling runs.
			variableSourceFormPart.BeforeCommit();
			return base.OnOKPressed();
		}
	}
}
