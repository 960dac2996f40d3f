/*
 * Models the create-object step, extending the change-items action with an entity to instantiate
 * and the name of the variable that receives the new object. The entity resolved from EntityId
 * feeds the variable's data type, the capability check and the caption. Check reports its own
 * errors before running the base class checks. GetEventTypes adds create events to those of the
 * base class.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// Corresponds to the create (object) action in microflows (Action activity).
    /// </summary>
    [ModelClass("Microflows", "CreateChangeAction", SdkName = "Microflows$CreateObjectAction")]
    [UINameAttribute("Create object")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
    public sealed class CreateChangeAction : ChangeItemsAction, IVariableSource, IHasUsages
    {
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        public CreateChangeAction(ActionActivity container) : base(container)
        {
            _entityId = new UndoAware<EntityIdentifier>(this, null, false);
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME, false);
        }

        #region Properties

        private readonly UndoAware<EntityIdentifier> _entityId;
        [ModelProperty("Entity", RetentionType.Saved, Optional = true, SdkName = "entity")]
        public EntityIdentifier EntityId
        {
            get => _entityId.Value;
            set => _entityId.Value = value;
        }

        private readonly UndoAware<string> _outputVariableName;
        [ModelProperty("VariableName", RetentionType.Saved, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get => _outputVariableName.Value;
            set => _outputVariableName.Value = value;
        }
        #endregion

        #region IDocumentObject members

        /// <summary>
        /// Resolved on every read, so a deleted or renamed entity shows up at once as null.
        /// </summary>
        public override IEntity Entity => IdentifierUtil.Resolve(EntityId, this);

        public override void Check(IProblems problems)
        {
            if (string.IsNullOrEmpty(OutputVariableName))
            {
                problems.AddError(ProblemDescriptions.CE6005__NO_OBJECT_NAME_SPECIFIED__CREATE_CHANGE_ACTION).At(this);
            }

            // The data type is unknown whenever the entity doesn't resolve, so this reports CE0050
            // in that case.
            if (VariableDataType.IsUnknown)
            {
                problems.AddError(ProblemDescriptions.CE0050__CREATE_OBJECT_ACTION_MUST_DEFINE_DATA_TYPE).At(this);
            }

            // An unresolved entity skips the capability check, having already produced CE0050
            // above.
            var result = Entity?.Capabilities.CanCreate ?? Result.Success();
            if (result.Failed)
            {
                problems.AddError(ProblemDescriptions.CE6509__ENTITY_CANT_BE_CREATED(EntityId.ToString(), result.ErrorMessage)).At(this);
            }

            // The base class checks run last, so their problems are added after this action's own.
            base.Check(problems);
        }

        public DataType VariableDataType => Entity != null ? DataType.Object(Entity) : DataType.Unknown;

        /// <summary>
        /// Exposes OutputVariableName under the variable-source interface; reads and writes go to
        /// the same undo-aware field.
        /// </summary>
        string IVariableSource.VariableName
        {
            get => OutputVariableName;
            set => OutputVariableName = value;
        }
        #endregion

        public override LocalizableString GetCaption()
        {
            if (Entity == null)
            {
                return Localizations.I18nWithContext("Create", LocalizationContext);
            }

            // For example, entity Customer with items for Name and Email gives "Create Customer
            // (Name, Email)"; with no items it gives "Create Customer".
            return Items.Any()
                ? Localizations.I18nWithContext("Create {0} ({1})", LocalizationContext, Entity.Name, string.Join(", ", Items.Select(GetMemberName)))
                : Localizations.I18nWithContext("Create {0}", LocalizationContext, Entity.Name);
        }

        private static string GetMemberName(ChangeActionItem item)
        {
            // Falls back to the association name whenever no attribute is set.
            return item.AttributeId != null ? item.AttributeId.Name : item.AssociationId.Name;
        }

        protected override IEnumerable<EventType> GetEventTypes()
        {
            // Keeps the base class event types and adds Create at the end.
            return base.GetEventTypes().Append(EventType.Create);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EntityId, "Entity", null, null, true, false);
        }

        public override string GetHelpPageName() => "create-object";
    }
}
