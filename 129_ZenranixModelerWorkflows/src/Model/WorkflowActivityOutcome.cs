/*
 * Named outcome that belongs to a workflow activity, with an undo-aware name stored as a public
 * model property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "WorkflowActivityOutcome", SdkName = "Workflows$WorkflowActivityOutcome")]
    public sealed class WorkflowActivityOutcome : DocumentObject<WorkflowActivity>, INamedDocumentObject, IIdentifiable
    {
        #region Defaults
        public const string DEFAULT_NAME = "";
        #endregion

        private readonly UndoAware<string> _name;

        /// <summary>
        /// Built anew on each read from the container's activity identifier and the current Name,
        /// so renaming the outcome changes the identifier it yields.
        /// </summary>
        public Identifier Identifier => new WorkflowActivityOutcomeIdentifier(Container.WorkflowActivityIdentifier, Name);

        public WorkflowActivityOutcome(WorkflowActivity container, string name) : base(container)
        {
            _name = new UndoAware<string>(this, name);
        }

        /// <summary>
        /// Lets the object be created without a name, in which case it starts with the empty
        /// default name.
        /// </summary>
        [UsedImplicitly]
        private WorkflowActivityOutcome(WorkflowActivity container) : this(container, DEFAULT_NAME)
        {
        }

        [ModelProperty("Name", RetentionType.Storage, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }
    }
}
