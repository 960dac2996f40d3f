/*
 * Models a microflow that is hooked to an entity event, together with the dialog that edits it.
 * EventHandler keeps the moment, the event type, the microflow reference and two flags in
 * undo-aware fields. Its Check method reports a missing microflow and checks the microflow's
 * signature against what the handler will pass and return. It also warns when a commit handler's
 * microflow commits the same entity with events. EventHandlerForm builds the editing controls and
 * owns GetEventHandlerMicroflowArguments, which both the form's microflow selector and the
 * signature check call, so the expected parameter list is worked out in one place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.DomainModels
{
    /// <summary>
    /// Owned by an entity, its Container. Each persisted property is backed by an UndoAware wrapper
    /// bound to this object, so assignments through the properties take part in undo.
    /// </summary>
    [SelectableElement]
    [ModelClass("DomainModels", "EntityEvent", SdkName = "DomainModels$EventHandler")]
    public sealed class EventHandler : DocumentObject<IEntity>, ICheckable, IHasUsages
    {
        /// <summary>
        /// The private constructor uses all four defaults; the public constructor uses only the two
        /// flag defaults, and the form uses DEFAULT_PASS_EVENT_OBJECT as its radio default.
        /// </summary>
        public const ActionMoment DEFAULT_MOMENT = ActionMoment.After;
        public const EventType DEFAULT_EVENT = EventType.Commit;
        public const bool DEFAULT_RAISE_ERROR_ON_FALSE = true;
        public const bool DEFAULT_PASS_EVENT_OBJECT = true;

        private readonly UndoAware<ActionMoment> _moment;
        private readonly UndoAware<EventType> _event;
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAware<bool> _raiseErrorOnFalse;
        private readonly UndoAware<bool> _passEventObject;

        [UIContainer]
        public IEntity UIContainer { get { return Container; } }

        /// <summary>
        /// Resolved from MicroflowId on every read rather than stored in this object.
        /// </summary>
        public IMicroflow Microflow
        {
            get { return IdentifierUtil.Resolve(MicroflowId, this); }
        }

        public void Check(IProblems problems)
        {
            // Without a microflow, neither the signature check nor the loop check can run, so only
            // CE0077 is reported.
            if (MicroflowId == null)
            {
                problems.AddError(ProblemDescriptions.CE0077__NO_MICROFLOW_SPECIFIED).At(this);
                return;
            }

            IMicroflow microflow = IdentifierUtil.Resolve(MicroflowId, this);
            // The expected types come from the same helper the form's selector uses: either an
            // empty list or one object of the container entity.
            var expectedTypes = EventHandlerForm.GetEventHandlerMicroflowArguments(this).Select(nt => nt.Type).ToList();

            CheckMicroflowSignature(problems, microflow, expectedTypes);

            // The loop check runs even when the signature check adds an error, so one handler can
            // get both an error and a loop warning.
            CheckForEndlessCommitLoops(problems, microflow);
        }

        private void CheckMicroflowSignature(IProblems problems, IMicroflow microflow, List<DataType> expectedTypes)
        {
            // Only Before handlers require a Boolean return type here; After handlers pass
            // Unknown.
            DataType expectedReturnType = DataType.Unknown;
            if (Moment == ActionMoment.Before)
            {
                expectedReturnType = DataType.Boolean;
            }

            Result signatureCheckResult = MicroflowUtil.CheckSignature(microflow, expectedTypes, expectedReturnType);
                
            // The error is attached to the Microflow property and to the microflow itself. It
            // offers a quick fix that flips PassEventObject, since that flag decides whether one
            // parameter is expected.
            problems.AddErrorIfFailed(signatureCheckResult)
                .AtProperty(this, "Microflow")
                .At(microflow)
                .AddTasks(registry =>
                {
                    Result<Action> passEventObjectQuickFix = Result.Success(() =>
                    {
                        // The toggle runs inside UndoManager.PropDo, so applying the quick fix is
                        // one undoable step. The action's label is chosen from the flag's value at
                        // the time the problem is built.
                        UndoManager.PropDo(this, "pass event object", () => PassEventObject = !PassEventObject);
                    });
                    registry.RegisterAction(PassEventObject ? "Do not pass event object" : "Pass event object", passEventObjectQuickFix);
                });
        }

        private void CheckForEndlessCommitLoops(IProblems problems, IMicroflow microflow)
        {
            MicroflowBase microflowBase = microflow as MicroflowBase;
            // Loops are looked for only on Commit handlers, and only microflows that are a
            // MicroflowBase can be walked for their activities.
            if (microflowBase == null || Event != EventType.Commit)
            {
                return;
            }

            // Visits every object in the microflow. Each action activity that commits with events
            // and whose entity is a specialization of the handler's entity raises its own CW0207
            // warning.
            microflowBase.ForeachObjectDo(null, obj =>
            {
                ActionActivity activity = obj as ActionActivity;
                if (activity == null || !IsActivityThatCommitsWithEvents(activity))
                {
                    return;
                }

                IEntity entityToCommit = GetEntityToCommit(activity);
                if (entityToCommit == null || !entityToCommit.IsSpecializationOf(Container))
                {
                    return;
                }

                problems.AddWarning(ProblemDescriptions.CW0207__COMMITTING_ENTITY_COULD_RESULT_IN_INFINITE_LOOP(Container.Identifier.ToString()))
                    .At(activity)
                    .At(this);
            });
        }

        /// <summary>
        /// A CommitAction counts only when WithEvents is set; a ChangeAction or CreateChangeAction
        /// counts whenever its Commit is Yes.
        /// </summary>
        private static bool IsActivityThatCommitsWithEvents([NotNull] ActionActivity activity)
        {
            CommitAction commitAction = activity.Action as CommitAction;
            if (commitAction != null && commitAction.WithEvents)
            {
                return true;
            }
            ChangeAction changeAction = activity.Action as ChangeAction;
            if (changeAction != null && changeAction.Commit == CommitEnum.Yes)
            {
                return true;
            }
            CreateChangeAction createAction = activity.Action as CreateChangeAction;
            if (createAction != null && createAction.Commit == CommitEnum.Yes)
            {
                return true;
            }
            return false;
        }

        [CanBeNull]
        private static IEntity GetEntityToCommit([CanBeNull] ActionActivity activity)
        {
            MicroflowAction action = activity == null ? null : activity.Action;
            CommitAction commitAction = action as CommitAction;
            if (commitAction != null)
            {
                return commitAction.Entity;
            }
            ChangeAction changeAction = action as ChangeAction;
            if (changeAction != null)
            {
                return changeAction.Entity;
            }
            CreateChangeAction createAction = action as CreateChangeAction;
            if (createAction != null)
            {
                return createAction.Entity;
            }
            return null;
        }

        /// <summary>
        /// The two flags always start at their defaults; callers change them afterwards through the
        /// properties.
        /// </summary>
        public EventHandler(IEntity container, ActionMoment moment, EventType eventType, MicroflowIdentifier microflowId)
            : base(container)
        {
            _moment = new UndoAware<ActionMoment>(this, moment);
            _event = new UndoAware<EventType>(this, eventType);
            _microflowId = new UndoAware<MicroflowIdentifier>(this, microflowId);
            _raiseErrorOnFalse = new UndoAware<bool>(this, DEFAULT_RAISE_ERROR_ON_FALSE);
            _passEventObject = new UndoAware<bool>(this, DEFAULT_PASS_EVENT_OBJECT);
        }

        /// <summary>
        /// Chains to the defaults: After, Commit and no microflow. Check then reports CE0077 until
        /// a microflow is set.
        /// </summary>
        [UsedImplicitly]
        private EventHandler(IEntity container)
            : this(container, DEFAULT_MOMENT, DEFAULT_EVENT, null)
        {
        }

        [ModelProperty("Moment", RetentionType.Empty, SdkName = "moment")]
        public ActionMoment Moment
        {
            get { return _moment.Value; }
            set { _moment.Value = value; }
        }

        /// <summary>
        /// Stored under the name "Type" but exposed to the SDK as "event".
        /// </summary>
        [ModelProperty("Type", RetentionType.Empty, SdkName = "event")]
        public EventType Event
        {
            get { return _event.Value; }
            set { _event.Value = value; }
        }

        /// <summary>
        /// Marked Optional, so a handler may be kept without a microflow; Check and the form's
        /// validation both flag that state.
        /// </summary>
        [ModelProperty("Microflow", RetentionType.Empty, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        /// <summary>
        /// Shown in the form only for Before handlers; the form forces it to true when an After
        /// handler is committed.
        /// </summary>
        [ModelProperty("RaiseErrorOnFalse", RetentionType.Empty, SdkName = "raiseErrorOnFalse")]
        public bool RaiseErrorOnFalse
        {
            get { return _raiseErrorOnFalse.Value; }
            set { _raiseErrorOnFalse.Value = value; }
        }

        /// <summary>
        /// Stored as "SendInputParameter" and exposed to the SDK as "passEventObject". It decides
        /// whether the microflow takes the entity object as its one parameter.
        /// </summary>
        [ModelProperty("SendInputParameter", RetentionType.Empty, SdkName = "passEventObject")]
        public bool PassEventObject
        {
            get { return _passEventObject.Value; }
            set { _passEventObject.Value = value; }
        }

        /// <summary>
        /// The explicit interface member wraps the callback in UsagesInfo and forwards to the
        /// public overload, which records the microflow reference.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, MicroflowId, "Microflow");
        }

        public override string GetHelpPageName()
        {
            return "event-handlers";
        }
    }

    /// <summary>
    /// Properties dialog for one EventHandler. Every control reads and writes the handler directly
    /// through its properties.
    /// </summary>
    internal class EventHandlerForm : FormObject
    {
        private readonly EventHandler eventHandler;

        public EventHandlerForm(EventHandler eventHandler)
        {
            this.eventHandler = eventHandler;
        }

        /// <summary>
        /// When the entity cannot edit event handlers, the dialog offers only a Close button
        /// instead of the base buttons.
        /// </summary>
        public override IEnumerable<FormButtonSpec> GetButtons(PropertiesFormConfig config)
        {
            if (!eventHandler.Container.Capabilities.CanEditEventHandlers)
                return ObjectUtil.Singleton(new CloseButton());
            return base.GetButtons(config);
        }

        public override void CollectControls(FormSpec form)
        {
            GroupBoxSpec whenGroup = form.AddGroupBox("When");

            whenGroup.AddRadioButtonsEnum<ActionMoment>("Moment")
                .Get(() => eventHandler.Moment)
                .Set(v => { eventHandler.Moment = v; });

            whenGroup.AddRadioButtonsEnum<EventType>("Event")
                .Get(() => eventHandler.Event)
                .Set(v => { eventHandler.Event = v; });

            GroupBoxSpec whatGroup = form.AddGroupBox("What");

            whatGroup.AddRadioButtonsBool("Pass event object", "Yes", "No")
                .Get(() => eventHandler.PassEventObject)
                .Set(v => { eventHandler.PassEventObject = v;})
                .DefaultValue(EventHandler.DEFAULT_PASS_EVENT_OBJECT);

            whatGroup.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(eventHandler, "Microflow", SelectMicroflow)
                .Get(() => eventHandler.MicroflowId)
                .Set(v => { eventHandler.MicroflowId = v; })
                .Validate(ValidateMicroflow);
            
            // The checkbox is added only if the moment is Before at the time the controls are
            // collected.
            if (eventHandler.Moment == ActionMoment.Before)
            {
                whatGroup.AddCheckBox("Raise an error when the microflow returns false.")
                    .Get(() => eventHandler.RaiseErrorOnFalse)
                    .Set(v => { eventHandler.RaiseErrorOnFalse = v; });
            }

            // Editability is applied after all controls exist, so the optional checkbox is covered
            // as well.
            whenGroup.SetChildrenEditable(eventHandler.Container.Capabilities.CanEditEventHandlers);
            whatGroup.SetChildrenEditable(eventHandler.Container.Capabilities.CanEditEventHandlers);
        }

        /// <summary>
        /// Returning null means the selection is valid.
        /// </summary>
        private Validation ValidateMicroflow()
        {
            if (eventHandler.MicroflowId == null)
            {
                return Validation.FromString(ValidationType.Error, "Please select a microflow.");
            }
            return null;
        }

        /// <summary>
        /// Limits the selector to microflows that match the current parameters and return type,
        /// searching system, app store and user modules.
        /// </summary>
        private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow microflow)
        {
            IEnumerable<NameAndType> parameters = GetParameters();
            DataType returnType = GetReturnType();
            
            return CommonSelectors.SelectMicroflow(eventHandler, microflow, parameters, returnType,
                ModuleCategory.SystemAndAppStoreAndUser);
        }

        private DataType GetReturnType()
        {
            // After handlers are offered Void microflows and Before handlers Boolean ones.
            return eventHandler.Moment == ActionMoment.After ? DataType.Void : DataType.Boolean;
        }

        private IEnumerable<NameAndType> GetParameters()
        {
            return GetEventHandlerMicroflowArguments(eventHandler);
        }

        /// <summary>
        /// Example: for entity Order with PassEventObject true, moment After and event Commit, this
        /// yields one parameter named Order of object type Order. With PassEventObject false, or
        /// with Before plus Delete, the list is empty.
        /// </summary>
        public static IEnumerable<NameAndType> GetEventHandlerMicroflowArguments(EventHandler eventHandler)
        {
            IEntity entity = eventHandler.Container;
            if (!eventHandler.PassEventObject || eventHandler.Moment == ActionMoment.Before && eventHandler.Event == EventType.Delete)
            {
                //can't pass objects on delete 'before' (because it's deleted right after) 
                return new List<NameAndType>();
            }

            return ListUtil.New(new NameAndType(entity.Name, DataType.Object(entity)));
        }

        public override bool BeforeCommit()
        {
            if (eventHandler.Moment == ActionMoment.After)
            {
                eventHandler.RaiseErrorOnFalse = true; //force raising an error on any save and then check for the type of return parameter of the Microflow
            }
            return base.BeforeCommit();
        }
    }
}
