/*
 * Abstract base for the activities stored inside a workflow Flow. Name, caption and annotation are
 * kept in undo-aware storage, while the persistent id is a plain field that Workflow.Rescue may
 * overwrite. The activity's identifier joins the owning workflow's identifier with its Name, and
 * Check validates that name. The caption is the display text shown for the activity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Workflows.Model
{
    [SelectableElement]
    [ModelClass("Workflows", "WorkflowActivity", SdkName = "Workflows$WorkflowActivity")]
    public abstract class WorkflowActivity : DocumentObject<Flow>, IAnnotatableWorkflowElement, IHasPersistentId, INamedDocumentObject, IIdentifiable
    {
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_CAPTION = "";

        #region Storage properties

        /// <summary>
        /// Each new activity gets a fresh Guid. It is overwritten only when Workflow.Rescue finds a
        /// same-named activity in an old module.
        /// </summary>
        private Guid persistentId = Guid.NewGuid();

        private readonly UndoAware<string> _name;

        private readonly UndoAware<string> _caption;

        private readonly UndoAware<Annotation> _annotation;

        #endregion

        #region Methods

        public abstract string GetNamePrefix();

        #endregion

        #region Constructors

        protected WorkflowActivity(Flow container) : base(container)
        {
            this._name = new UndoAware<string>(this, "");
            this._caption = new UndoAware<string>(this, "");
            this._annotation = new UndoAware<Annotation>(this);
        }

        #endregion

        public Workflow GetWorkflow()
        {
            // Returns null when the activity has no container yet.
            return Container?.GetWorkflow();
        }

        /// <summary>
        /// The activity's name within its workflow; outcomes and tasks are identified under it.
        /// </summary>
        public WorkflowActivityIdentifier WorkflowActivityIdentifier => new WorkflowActivityIdentifier(GetWorkflow().Identifier, Name);

        /// <summary>
        /// Needs a containing workflow, because it reads the workflow's identifier through
        /// GetWorkflow.
        /// </summary>
        Identifier IIdentifiable.Identifier => WorkflowActivityIdentifier;

        /// <summary>
        /// Virtual so that subclasses can add their own checks. The base checks only the name,
        /// using the shared NameConfig.
        /// </summary>
        internal virtual void Check(IProblems problems)
        {
            problems.CheckName(NameConfig, this, Name);
        }

        /// <summary>
        /// The shared rule set used for activity names; it allows reserved words.
        /// </summary>
        public static readonly NameConfig NameConfig = NameConfig.AllowReservedWordsConfig;

        #region Storage property accessors

        [ModelProperty("Name", RetentionType.Internal, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get
            {
                return _name.Value;
            }
            set
            {
                _name.Value = value;
            }
        }

        [ModelProperty("PersistentId", RetentionType.Internal, SdkName = "persistentId", IsIdentifier = true)]
        public Guid PersistentId
        {
            get
            {
                return persistentId;
            }
            set
            {
                persistentId = value;
            }
        }

        [ModelProperty("Caption", RetentionType.Internal, SdkName = "caption", IsPublic = true)]
        public string Caption
        {
            get
            {
                return _caption.Value;
            }
            set
            {
                _caption.Value = value;
            }
        }

        [ModelProperty("Annotation", RetentionType.Public, SdkName = "annotation", Optional = true)]
        public Annotation Annotation
        {
            get
            {
                return _annotation.Value;
            }
            set
            {
                _annotation.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        #endregion

        #region IHelpPageNameProvider Members

        public override string GetHelpPageName()
        {
            return "workflows";
        }

        #endregion

        /// <summary>
        /// The display name is the caption, not Name, so two activities with the same caption look
        /// alike even though their names differ.
        /// </summary>
        [UINameProperty]
        public virtual string UIName { get { return Caption; } }

        /// <summary>
        /// Returns UIName, so an activity with an empty caption prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return UIName;
        }
    }
}
