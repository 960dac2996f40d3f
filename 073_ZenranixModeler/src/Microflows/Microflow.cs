/*
 * Models a microflow document in the modeler. It keeps undo-aware state for the allowed module
 * roles, a stable Guid, a URL, exposure as a microflow or workflow action, and the
 * concurrent-execution settings, and exposes them to storage through ModelProperty attributes.
 * Check validates the concurrency settings first and the security settings against the allowed
 * roles after. CollectUsages and CollectTexts report the role, error-microflow and error-text
 * references. Return types, allowed actions and expression contexts specialise the server-side
 * base class, and property editing goes through MicroflowPropertiesForm and MicroflowGridSpec.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Represents a microflow. A microflow is composed of actions and flowing elements.
    /// </summary>
    [DebuggerDisplay("Microflow {Name}")]
    [ModelClass("Microflows", "Microflow", SdkName = "Microflows$Microflow")]
    public sealed class Microflow : ServerSideMicroflow, IMicroflow, ICustomPropertiesProvider, ExposedActions.IExposableAction
    {
        /// <summary>
        /// Eleven return kinds are accepted for a microflow; GetAllowedReturnTypes hands out this
        /// same array instance, so changing its elements would change the list for every microflow.
        /// </summary>
        private static readonly DataTypeKind[] ALLOWED_MICROFLOW_RETURN_TYPES = new[]
                                                                                   {
                                                                                       DataTypeKind.Void,  DataTypeKind.Object,
                                                                                       DataTypeKind.List, DataTypeKind.Binary,
                                                                                       DataTypeKind.Boolean, DataTypeKind.DateTime,
                                                                                       DataTypeKind.Decimal, DataTypeKind.Enumeration,
                                                                                       DataTypeKind.Integer, DataTypeKind.String,
                                                                                       DataTypeKind.Float
                                                                                   };

        /// <summary>
        /// Backs both AllowedRoleIds and the stored AllowedModuleRoles property, so edits through
        /// either one change the same list.
        /// </summary>
        private readonly UndoAwareList<ModuleRoleIdentifier> allowedModuleRoleIds;
        /// <summary>
        /// Set when the microflow is exposed as a microflow action; IsExposedAsMicroflowAction only
        /// tests this for null.
        /// </summary>
        private readonly UndoAware<MicroflowActionInfo> _microflowActionInfo;
        /// <summary>
        /// Has the same type as the microflow action info but is stored separately, under
        /// WorkflowActionInfo.
        /// </summary>
        private readonly UndoAware<MicroflowActionInfo> _workflowActionInfo;
        private readonly UndoAware<Guid> _stableId;
        private readonly UndoAware<string> _url;

        /// <summary>
        /// Initializes a new instance of the <see cref="Microflow"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="name">The name.</param>
        public Microflow(IFolder container, string name, IGlobalVariablesProvider globalVariablesProvider) : base(container, name, globalVariablesProvider)
        {
            // Every backing field is created here before any property can be read, because each
            // property getter dereferences its field; the concurrency flag starts at
            // DEFAULT_ALLOW_CONCURRENT_EXECUTION and the URL at an empty string.
            allowedModuleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
            _allowConcurrentExecution = new UndoAware<bool>(this, DEFAULT_ALLOW_CONCURRENT_EXECUTION);
            concurrencyErrorMessageText = new Text(this);
            _concurrencyErrorMicroflowId = new UndoAware<MicroflowIdentifier>(this);
            _microflowActionInfo = new UndoAware<MicroflowActionInfo>(this);
            _workflowActionInfo = new UndoAware<MicroflowActionInfo>(this);
            _stableId = new UndoAware<Guid>(this, Guid.NewGuid());
            _url = new UndoAware<string>(this, "");
        }

        /// <summary>
        /// Convenience overload that supplies its own new GlobalVariablesProvider.
        /// </summary>
        public Microflow(IFolder container, string name) : this(container, name, new GlobalVariablesProvider())
        {
        }

        public const bool DEFAULT_ALLOW_CONCURRENT_EXECUTION = true;

        public Image CustomIcon { get; set; }

        [CanBeNull]
        public Eto.Drawing.Image CustomEtoIcon { get; set; }

        public IList<ModuleRoleIdentifier> AllowedRoleIds
        {
            get
            {
                return allowedModuleRoleIds;
            }
        }

        /// <summary>
        /// Replaces the whole role list: the list is cleared first and roleIds is enumerated only
        /// afterwards, and any duplicates in roleIds are kept as given.
        /// </summary>
        public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds)
        {
            allowedModuleRoleIds.Clear();
            allowedModuleRoleIds.AddRange(roleIds);
        }

        /// <summary>
        /// Marked UsedImplicitly; it creates the microflow with an empty name and a new
        /// GlobalVariablesProvider.
        /// </summary>
        [UsedImplicitly]
        private Microflow(IFolder container) : this(container, "")
        {
        }

        /// <summary>
        /// Persisted view of the same list that AllowedRoleIds returns; CollectUsages also walks
        /// it.
        /// </summary>
        [ModelProperty("AllowedModuleRoles", RetentionType.Storage, SdkName = "allowedModuleRoles", IsPublic = true)]
        private IList<ModuleRoleIdentifier> AllowedModuleRoleIdsStorage => allowedModuleRoleIds;

        /// <summary>
        /// Stays the same across sessions and renames; each new microflow gets a fresh Guid.
        /// </summary>
        [ModelProperty("StableId", RetentionType.Document, SdkName = "stableId", IsIdentifier = true)]
        public Guid StableId
        {
            get { return _stableId.Value; }
            set { _stableId.Value = value; }
        }

        [ModelProperty("MicroflowActionInfo", RetentionType.Storage, SdkName = "microflowActionInfo", Optional = true, IsPublic = true)]
        public MicroflowActionInfo MicroflowActionInfo
        {
            get { return _microflowActionInfo.Value; }
            // Assigning a non-null info also points its Container back at this microflow;
            // assigning null only clears the value and leaves the previous info's Container as it
            // was.
            set
            {
                _microflowActionInfo.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("WorkflowActionInfo", RetentionType.Storage, SdkName = "workflowActionInfo", Optional = true, IsPublic = true)]
        public MicroflowActionInfo WorkflowActionInfo
        {
            get { return _workflowActionInfo.Value; }
            // Follows the same container rule as MicroflowActionInfo.
            set
            {
                _workflowActionInfo.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        /// <summary>
        /// Computed on every read by SecuredElementUtil from this microflow rather than kept in a
        /// field, so there is no setter.
        /// </summary>
        [ModelProperty("ModelerAllowedUserRoles", RetentionType.FakeStorage, SdkName = "allowedUserRoles")]
        private IList<UserRoleIdentifier> AllowedUserRoleIds
        {
            get
            {
                return GetAllowedUserRoleIds();
            }
        }

        [ModelProperty("AllowConcurrentExecution", RetentionType.DefaultStorage, SdkName = "allowConcurrentExecution")]
        public bool AllowConcurrentExecution
        {
            get { return _allowConcurrentExecution.Value; }
            set { _allowConcurrentExecution.Value = value; }
        }

        private readonly UndoAware<bool> _allowConcurrentExecution;

        /// <summary>
        /// Wrapper around CurrentText of ConcurrencyErrorMessageText; it always goes through the
        /// current Text object, so replacing that object changes what this returns.
        /// </summary>
        public string ConcurrencyErrorMessage { 
            get
            {
                return ConcurrencyErrorMessageText.CurrentText;
            }
            set
            {
                ConcurrencyErrorMessageText.CurrentText = value;
            }
        }
        
        [ModelProperty("ConcurrenyErrorMessage", RetentionType.DefaultStorage, SdkName = "concurrencyErrorMessage")]
        public Text ConcurrencyErrorMessageText
        {
            get
            {
                return concurrencyErrorMessageText;
            }

            // Null is rejected so the getter and Check can use the text without a null test; the
            // new Text gets this microflow as its Container.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                concurrencyErrorMessageText = value;
                value.Container = this;
            }
        }

        private Text concurrencyErrorMessageText;

        [ModelProperty("ConcurrencyErrorMicroflow", RetentionType.DefaultStorage, SdkName = "concurrencyErrorMicroflow", Optional = true)]
        public MicroflowIdentifier ConcurrencyErrorMicroflowId
        {
            get { return _concurrencyErrorMicroflowId.Value; }
            set { _concurrencyErrorMicroflowId.Value = value; }
        }

        private readonly UndoAware<MicroflowIdentifier> _concurrencyErrorMicroflowId;

        public bool IsExposedAsMicroflowAction
        {
            get
            {
                return MicroflowActionInfo != null;
            }
        }

        /// <summary>
        /// Built anew on each read from the module's identifier and the current Name, so it follows
        /// renames and is never cached.
        /// </summary>
        public MicroflowIdentifier Identifier
        {
            get { return new MicroflowIdentifier(GetModule().Identifier, Name); }
        }

        /// <summary>
        /// The URL the microflow is published at; empty when it has none.
        /// </summary>
        [ModelProperty("Url", RetentionType.Storage, SdkName = "url")]
        public string Url
        {
            get { return _url.Value; }
            set { _url.Value = value; }
        }

        /// <summary>
        /// Holds this microflow plus its direct callees only; calls with no resolved target are
        /// skipped.
        /// </summary>
        public IEnumerable<IMicroflow> GetCalledMicroflows()
        {
            // Seeding the set with this microflow puts it in the result even when there are no
            // calls, and the HashSet drops repeated callees, including a call back to itself.
            var calledMicroflows = new HashSet<IMicroflow> { this };
            foreach (var actionActivity in GetAll<ActionActivity>())
            {
                // Only activities whose action is a MicroflowCallAction with a resolved target
                // count; all other actions are ignored.
                if (actionActivity.Action is MicroflowCallAction microflowCallAction && microflowCallAction.MicroflowCall.Microflow != null)
                {
                    calledMicroflows.Add(microflowCallAction.MicroflowCall.Microflow);
                }
            }
            return calledMicroflows;
        }

        protected override DataType GetDefaultReturnType()
        {
            return DataType.Void;
        }

        public override DataTypeKind[] GetAllowedReturnTypes()
        {
            return ALLOWED_MICROFLOW_RETURN_TYPES;
        }

        public override bool ActionIsAllowed(IMicroflowActionType actionType)
        {
            // HasFlag lets an action type allowed in several places, Microflows among them, still
            // pass.
            return actionType.AllowedIn.HasFlag(AllowedIn.Microflows);
        }

        public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, params DataType[] expectedTypes)
        {
            return new MicroflowExpressionContext(this, variables, expectedTypes);
        }

        public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
        {
            return new MicroflowExpressionContext(this, variables, checkTypeFunc);
        }

        /// <summary>
        /// The concurrency rules apply only when concurrent execution is disallowed; the security
        /// check at the end runs in every case.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);

            if (!AllowConcurrentExecution)
            {
                // With no error microflow chosen, the message text is the only fallback, so an
                // empty text is reported as an error.
                if (ConcurrencyErrorMicroflowId == null)
                {
                    ConcurrencyErrorMessageText.ErrorIfEmpty(problems, this, "There is no text", "If concurrent execution is disallowed, either an error message or microflow must be set.");
                }
                else
                {
                    // The chosen microflow is checked against an empty parameter list and
                    // DataType.Unknown as its return type; a failed result becomes an error
                    // attached to the Error microflow property and to that microflow.
                    var microflow = ConcurrencyErrorMicroflowId.Resolve(this);
                    var result = MicroflowUtil.CheckSignature(microflow, new List<DataType>(), DataType.Unknown);
                    problems.AddErrorIfFailed(result).AtProperty(this, "Error microflow").At(microflow);
                }
            }

            CheckSecuritySettings(problems, this, AllowedRoleIds, Identifier);
        }

        protected internal override void EditProperties()
        {
            // Edits made in the properties dialog run inside a transaction labelled for this
            // action.
            new MicroflowPropertiesForm(this).ShowDialogInTransaction(this, "edit microflow properties");
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new MicroflowGridSpec(this), this);
        }

        private IList<UserRoleIdentifier> GetAllowedUserRoleIds()
        {
            return SecuredElementUtil.GetAllowedUserRoleIds(this);
        }

        public override string GetHelpPageName()
        {
            return "microflows";
        }

        /// <summary>
        /// Each allowed module role is reported, then the concurrency error microflow, which is
        /// passed even when it is null.
        /// </summary>
        public void CollectUsages(UsagesInfo usages)
        {
            foreach (var role in AllowedModuleRoleIdsStorage)
            {
                usages.AddUsage(this, role, "Allowed module roles");
            }
            usages.AddUsage(this, ConcurrencyErrorMicroflowId, "Concurrency error microflow");
        }

        public void CollectTexts(TextOccurrences occurrences)
        {
            // Only the concurrency error message is reported as a text occurrence of this
            // microflow.
            if (ConcurrencyErrorMessageText != null)
            {
                occurrences.AddOccurrence(this, ConcurrencyErrorMessageText);
            }
        }
    }
}
