/*
 * Ties an entity event, given as a moment and an event type, to a microflow, and checks that
 * pairing. Each setting is held in an UndoAware wrapper, so changes take part in undo. Check
 * reports a missing microflow, a signature mismatch with a quick action that toggles
 * PassEventObject, and microflows whose commits could retrigger the handler. EventHandlerUtil
 * works out which parameters the microflow is expected to take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.DomainModels
{
    [SelectableElement]
    [ModelClass("DomainModels", "EntityEvent", SdkName = "DomainModels$EventHandler")]
    public sealed class EventHandler : DocumentObject<IEntity>, ICheckable
    {
        public const ActionMoment DEFAULT_MOMENT = ActionMoment.After;
        public const EventType DEFAULT_EVENT = EventType.Commit;
        public const bool DEFAULT_RAISE_ERROR_ON_FALSE = true;
        public const bool DEFAULT_PASS_EVENT_OBJECT = true;

        private readonly UndoAware<ActionMoment> _moment;
        private readonly UndoAware<EventType> _event;
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAware<bool> _raiseErrorOnFalse;
        private readonly UndoAware<bool> _passEventObject;

        public EventHandler(IEntity container, ActionMoment moment, EventType eventType, MicroflowIdentifier microflowId)
            : base(container)
        {
            _moment = new UndoAware<ActionMoment>(this, moment);
            _event = new UndoAware<EventType>(this, eventType);
            _microflowId = new UndoAware<MicroflowIdentifier>(this, microflowId);
            // Both flags start as true, matching DEFAULT_RAISE_ERROR_ON_FALSE and
            // DEFAULT_PASS_EVENT_OBJECT.
            _raiseErrorOnFalse = new UndoAware<bool>(this, true);
            _passEventObject = new UndoAware<bool>(this, true);
        }

        [UsedImplicitly]
        private EventHandler(IEntity container) : this(container, DEFAULT_MOMENT, DEFAULT_EVENT, null)
        {
        }

        [UIContainer]
        public IEntity UIContainer => Container;

        [ModelProperty("Moment", RetentionType.NotEmpty, SdkName = "moment")]
        public ActionMoment Moment
        {
            get { return _moment.Value; }
            set { _moment.Value = value; }
        }

        [ModelProperty("Type", RetentionType.NotEmpty, SdkName = "event")]
        public EventType Event
        {
            get { return _event.Value; }
            set { _event.Value = value; }
        }

        [ModelProperty("Microflow", RetentionType.NotEmpty, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        [ModelProperty("RaiseErrorOnFalse", RetentionType.NotEmpty, SdkName = "raiseErrorOnFalse")]
        public bool RaiseErrorOnFalse
        {
            get { return _raiseErrorOnFalse.Value; }
            set { _raiseErrorOnFalse.Value = value; }
        }

        [ModelProperty("SendInputParameter", RetentionType.NotEmpty, SdkName = "passEventObject")]
        public bool PassEventObject
        {
            get { return _passEventObject.Value; }
            set { _passEventObject.Value = value; }
        }

        public IMicroflow Microflow
        {
            get { return IdentifierUtil.Resolve(MicroflowId, this); }
        }

        public void Check(IProblems problems)
        {

            // Without a microflow there is nothing to resolve, so a single error is reported and
            // the other checks are skipped.
            if (((Identifier)MicroflowId) == null)
            {
                problems
                    .AddError(ProblemDescriptions.CE0077__NO_MICROFLOW_SPECIFIED)
                    .At(this);
                return;
            }
            // The null-forgiving operator assumes the identifier resolves whenever it is set.
            IMicroflow microflow = IdentifierUtil.Resolve(MicroflowId, this)!;
            List<DataType> expectedTypes = EventHandlerUtil.GetMicroflowArguments(this).Select(nt => nt.Type).ToList();
            CheckMicroflowSignature(problems, microflow, expectedTypes);

            CheckForEndlessCommitLoops(problems, microflow);

        }

        /// <summary>
        /// A Before handler must return Boolean; for other moments Unknown is passed as the return
        /// type. The attached task flips PassEventObject inside UndoManager.PropDo, and its label
        /// reflects the current value.
        /// </summary>
        private void CheckMicroflowSignature(IProblems problems, IMicroflow microflow, List<DataType> expectedTypes)
        {
            DataType returnType = DataType.Unknown;
            if (Moment == ActionMoment.Before)
            {
                returnType = DataType.Boolean;
            }
            Result checkResult = microflow.CheckSignature(expectedTypes, returnType);
            problems.AddErrorIfFailed(checkResult).AtProperty(this, "Microflow").At(microflow).AddTasks((registry, _) =>
            {
                Result<Action> input = Result.Success(() =>
                {
                    UndoManager.PropDo(this, "pass event object", () => { PassEventObject = !PassEventObject; });
                });
                registry.RegisterAction(PassEventObject ? "Do not pass event object" : "Pass event object", input);
            });
        }

        /// <summary>
        /// Only commit handlers are checked. A warning is raised for each commit in the microflow
        /// whose entity is a specialization of the handler's entity, and it is placed at both the
        /// commit and the handler.
        /// </summary>
        private void CheckForEndlessCommitLoops(IProblems problems, IMicroflow microflow)
        {
            if (Event != EventType.Commit)
            {
                return;
            }

            foreach ((IEntity committedEntity, IDocumentObject documentObject) in microflow.GetCommits())
            {
                if (committedEntity.IsSpecializationOf(Container))
                {
                    problems
                        .AddWarning(ProblemDescriptions.CW0207__COMMITTING_ENTITY_COULD_RESULT_IN_INFINITE_LOOP(
                            Container.Identifier.ToString())).At(documentObject).At(this);
                }
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, MicroflowId, "Microflow", null, null, true, false);
        }

        public override string GetHelpPageName()
        {
            return "event-handlers";
        }
    }

    public static class EventHandlerUtil
    {
        /// <summary>
        /// Yields one parameter, named after the entity and typed as its object, when
        /// PassEventObject is set, unless the handler is Before Create. For example, After Commit
        /// gives one parameter, while Before Create gives an empty list even when PassEventObject
        /// is true.
        /// </summary>
        public static IEnumerable<NameAndType> GetMicroflowArguments(this EventHandler eventHandler)
        {
            if (eventHandler.PassEventObject)
            {
                if (eventHandler.Moment != ActionMoment.Before || eventHandler.Event != EventType.Create)
                {
                    return
                        ListUtil
                            .New(new NameAndType(eventHandler.Container.Name, DataType.Object(eventHandler.Container)));
                }
            }

            return new List<NameAndType>();
        }
    }
}
