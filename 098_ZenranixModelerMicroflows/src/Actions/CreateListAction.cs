/*
 * Models a flow action that declares a new list variable of a chosen entity. The entity is stored
 * by identifier in an undo-aware field and resolved on demand. Through IVariableSource the action
 * offers OutputVariableName with a list data type derived from that entity. Check reports a
 * missing name and a missing entity separately, and usage collection reports the entity reference.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "CreateListAction", SdkName = "Microflows$CreateListAction")]
    [UIName("Create list")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    public sealed class CreateListAction : MicroflowAction, IVariableSource, IHasUsages
    {
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        private readonly UndoAware<EntityIdentifier> _entityId;
        private readonly UndoAware<string> _outputVariableName;

        /// <summary>
        /// The entity is resolved from EntityId on every read rather than cached; setting it stores
        /// the identifier of the given entity.
        /// </summary>
        private IEntity Entity
        {
            get { return IdentifierUtil.Resolve(EntityId, this); }
            set { EntityId = value.Apply(v => v.Identifier); }
        }

        protected override bool? HasRuntimeSideEffect
        {
            get { return false; }
        }

        public override LocalizableString GetCaption()
        {
            if (EntityId != null)
            {
                // With an entity chosen the caption names it; otherwise the base caption is used.
                return Localizations.I18nWithContext("Create list of {0}", LocalizationContext, EntityId.Name);
            }

            return base.GetCaption();
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            // Callers that go through IHasUsages reach this explicit implementation, which labels
            // the usage "entity".
            addUsage(this, EntityId, "entity");
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Both errors are reported separately, so an action with neither a name nor an entity
            // gets two.
            if (string.IsNullOrEmpty(OutputVariableName))
            {
                problems.AddError(ProblemDescriptions.CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION).At(this);
            }

            if (VariableDataType.IsUnknown)
            {
                problems.AddError(ProblemDescriptions.CE0051__ENTITY_PROPERTY_REQUIRED__CREATELISTACTION).At(this);
            }
        }

        #region IVariableSource Members

        string IVariableSource.VariableName
        {
            get { return OutputVariableName; }
            set { OutputVariableName = value; }
        }

        public DataType VariableDataType
        {
            // This gives a list type of the resolved entity; Check treats an Unknown result as a
            // missing entity and reports CE0051.
            get { return Entity.Apply(DataType.List, DataType.Unknown); }
        }

        #endregion

        public CreateListAction(ActionActivity container) : base(container)
        {
            // A new action has no entity and an empty output name, so it fails both checks until
            // it is configured.
            _entityId = new UndoAware<EntityIdentifier>(this, null);
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
        }

        [ModelProperty("Entity", RetentionType.Relational, Optional = true, SdkName = "entity")]
        public EntityIdentifier EntityId
        {
            get { return _entityId.Value; }
            set { _entityId.Value = value; }
        }

        [ModelProperty("VariableName", RetentionType.Relational, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get { return _outputVariableName.Value; }
            set { _outputVariableName.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EntityId, "Entity");
        }

        public override string GetHelpPageName() => "create-list";
    }
}
