/*
 * Represents a microflow activity that holds one MicroflowAction, keeping the action, disabled
 * flag, caption, auto-caption flag, colour and documentation in undo-aware fields. Most behaviour
 * is passed on to the contained action. Caption, error handling, help page, variables and
 * description all read from Action when it is set and fall back to defaults when it is null. The
 * flow rules allow one incoming sequence flow. They allow one outgoing normal flow, or two when
 * the action throws a custom error. Breakpoint postprocessing, usages, checks and variables go
 * through a breakpoint manager that is resolved lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Microflows.Profiling;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "ActionActivity", SdkName = "Microflows$ActionActivity")]
	public sealed class ActionActivity : Activity, ICopyable, IDeletable, ICanThrowError, IUseVariables, IMaybeVariableSource, IDocumentedObject, IHasMultilineCaption, IPostprocess, IHasUsages, IDescribable
	{
		public const bool DEFAULT_DISABLED = false;
		public const string DEFAULT_CAPTION = "Activity";
		public const bool DEFAULT_AUTO_GENERATE_CAPTION = true;
		public const ActionActivityColor DEFAULT_BACKGROUND_COLOR = default;
		public const string DEFAULT_DOCUMENTATION = "";
		/// <summary>
		/// Resolved on first use and shared by every ActionActivity, so the service locator is not
		/// consulted during construction.
		/// </summary>
		private static readonly Lazy<IBreakpointManager> breakpointManager = new Lazy<IBreakpointManager>(ServiceLocator.ObsoleteResolve<IBreakpointManager>);
		/// <summary>
		/// Each backing field is an UndoAware wrapper, so property writes go through the undo
		/// system rather than plain assignment.
		/// </summary>
		private readonly UndoAware<MicroflowAction> _action;
		private readonly UndoAware<bool> _disabled;
		private readonly UndoAware<string> _caption;
		private readonly UndoAware<bool> _autoGenerateCaption;
		private readonly UndoAware<ActionActivityColor> _backgroundColor;
		private readonly UndoAware<string> _documentation;

		/// <summary>
		/// Only the stored caption is set here. AutoGenerateCaption keeps its default of true, so
		/// the Caption getter returns generated text until the Caption setter is used.
		/// </summary>
		public ActionActivity(IMicroflowObjectCollection container, Location middlePoint, string caption):
			this(container, middlePoint) {
			UndoManager.JustDo(this, () =>
			{
				return CaptionStorage = caption;
			});
		}

		public event EventHandler<InsertActionActivityEventArgs> Inserting;

		public void OnInserting(InsertActionActivityEventArgs e)
		{
			Inserting?.Invoke(this, e);
		}

		/// <summary>
		/// A nanoflow is detected by the type of the owning document; Check uses this to skip the
		/// looped-activity error-handling rule.
		/// </summary>
		public bool IsInsideNanoflow { get { return GetDocument() is Nanoflow; } }

		public string Caption
		{
			get
			{

				// With auto-generation on, the caption follows the action's ToString(). With no
				// action, it is the localized "Activity".
				if (AutoGenerateCaption)
					return Action?.ToString() ?? Localizations.I18n(DEFAULT_CAPTION).ToString();

				return CaptionStorage;
			}
			set
			{
				// Assigning a caption switches auto-generation off first, so the getter returns
				// the assigned text from then on.
				AutoGenerateCaption = false;
				CaptionStorage = value;
			}
		}

		[CanBeNull]
		public MicroflowAction Action
		{
			get { return ActionStorage; }
			set
			{
				// Going through ActionStorage sets the action's Container to this activity, and
				// that happens before PostInsert runs.
				ActionStorage = value;
				if (value!= null)
				{
					value.PostInsert();
				}
			}
		}

		/// <summary>
		/// Null when Action is null or is neither a variable source nor a maybe-variable source.
		/// </summary>
		public VariableDefinition Variable { get { return VariableSourceUtil.GetVariableDefinition(Action); } }

		/// <summary>
		/// Persisted property. Its setter is the single place that reparents an assigned action to
		/// this activity.
		/// </summary>
		[ModelProperty("Action", RetentionType.Storage, SdkName = "action", Optional = true)]
		private MicroflowAction ActionStorage {
			get { return _action.Value; }

		set
		{
			_action.Value = value;
			if (value!= null) {
				value.Container = this;
			}
		}
		}

		/// <summary>
		/// Runtime-only property that exposes the computed Caption, whether generated or stored,
		/// under the captionRuntime name.
		/// </summary>
		[ModelProperty("Caption", RetentionType.RuntimeOnly, SdkName = "captionRuntime")]
		private string CaptionRuntime { get { return GetCaptionRuntime(); } }

		[ModelProperty("Disabled", RetentionType.Storage, SdkName = "disabled")]
		public bool Disabled { get { return _disabled.Value; } set { _disabled.Value = value; } }

		[ModelProperty("Caption", RetentionType.StorageWithDefaultValue, SdkName = "caption")]
		private string CaptionStorage { get { return _caption.Value; } set { _caption.Value = value; } }

		[ModelProperty("AutoGenerateCaption", RetentionType.StorageWithDefaultValue, SdkName = "autoGenerateCaption")]
		public bool AutoGenerateCaption { get { return _autoGenerateCaption.Value; } set { _autoGenerateCaption.Value = value; } }

		[ModelProperty("BackgroundColor", RetentionType.StorageWithDefaultValue, SdkName = "backgroundColor")]
		public ActionActivityColor BackgroundColor { get { return _backgroundColor.Value; } set { _backgroundColor.Value = value; } }

		[ModelProperty("Documentation", RetentionType.StorageWithDefaultValue, SdkName = "documentation")]
		public string Documentation { get { return _documentation.Value; } set { _documentation.Value = value; } }

		private string GetCaptionRuntime()
		{
			return Caption;
		}

		/// <summary>
		/// Rejects flows starting at this activity. For a sequence flow with an origin, it accepts
		/// only when there is no incoming flow yet or the flow is the existing first one, the
		/// origin shares this activity's container, and no other incoming flow comes from the same
		/// origin. Flows that are not sequence flows, or that have no origin, are otherwise
		/// accepted.
		/// </summary>
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			if (flow.Origin == this)
				return false;

			SequenceFlow sequenceFlow = flow as SequenceFlow;
			List <SequenceFlow> incomingFlows = GetIncomingSequenceFlows();
			if (sequenceFlow?.Origin != null) {
				if (incomingFlows.Count > 0 && incomingFlows[0] != sequenceFlow)
					return false;

				if (sequenceFlow.Origin.Container != Container)
					return false;

				foreach (SequenceFlow flowInspect in incomingFlows) {
					if (flowInspect != flow && flowInspect.Origin == flow.Origin)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Outgoing flows must be sequence flows that do not end at this activity; annotation flows
		/// are always rejected.
		/// </summary>
		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			if (flow is AnnotationFlow)
				return false;

			if (flow.Destination == this)
				return false;

			SequenceFlow sequenceFlow = flow as SequenceFlow;
			List <SequenceFlow> outgoingFlows = GetOutgoingSequenceFlows();
			if (sequenceFlow == null) {
				return false;
			}

			// One normal flow, plus one error-handler flow when the action throws a custom error.
			// For example, ThrowsCustomError true gives maxFlows 2.
			int maxFlows = ThrowsCustomError ? 2 : 1;

			// A flow with no destination yet is refused once the activity already has the maximum
			// number of outgoing flows.
			if (sequenceFlow.Destination == null) {

				if (outgoingFlows.Count == maxFlows)
					return false;

			} else {
				if (sequenceFlow.Destination.Container != Container)
					return false;

				// With maxFlows 1 and one existing flow, a new flow fails (1 >= 1), while editing
				// that same flow passes (1 > 1 is false).
				if (!outgoingFlows.Contains (sequenceFlow)) {
					//trying to add another flow
					if (outgoingFlows.Count >= maxFlows)
						return false;
				} else {
					//editing the flow
					if (outgoingFlows.Count > maxFlows)
						return false;
				}
			}

			return true;
		}

		public void Postprocess()
		{
			breakpointManager.Value.Postprocess(this);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			breakpointManager.Value.CollectUsages(addUsage, this);
		}

		/// <summary>
		/// The breakpoint check runs even for disabled activities. After that, a missing or
		/// disallowed action stops further checks. The looped-activity error-handling error is
		/// reported, but checking continues.
		/// </summary>
		public override void Check(IProblems problems)
		{
			breakpointManager.Value.Check(this, problems);

			if (Disabled)
				return;

			if (Action == null) {
				problems.AddError(ProblemDescriptions.CE0008__NO_ACTION_DEFINED).At(this);
				return;
			}

			if (!AllowedFlowsAttribute.IsActionAllowed(Action)) {
				problems.AddError(ProblemDescriptions.CE0009__THIS_ACTION_NOT_SUPPORTED_IN(Description.Type(GetMicroflow(), true))).At(this);
				return;
			}

			// Outside nanoflows, an action directly inside a looped activity must keep the default
			// error handling type.
			if (!IsInsideNanoflow && ErrorHandlingType != DefaultErrorHandlingType && Container.Container is LoopedActivity) {
				problems.AddError(ProblemDescriptions.CE0644__WRONG_ERROR_HANDLING_TYPE_INSIDE_LOOPED_ACTIVITY(DefaultErrorHandlingType.GetCaption())).At(this);
			}

			Action.Check(problems);

			// A custom error needs at least one outgoing flow marked as error handler.
			// includeErrorFlow makes error flows part of the list being searched.
			if (Action.ThrowsCustomError) {
				bool hasErrorOutgoingFlow = false;
				foreach (SequenceFlow flow in GetOutgoingSequenceFlows (includeErrorFlow: true)) {
					if (flow.IsErrorHandler())
						hasErrorOutgoingFlow = true;
				}

				if (!hasErrorOutgoingFlow) {
					problems.AddError(ProblemDescriptions.CE0011__IF_CUSTOM_ERROR_HANDLING_ENABLED_THERE_MUST_BE_OUTGOING_SEQUENCE_FLOW_SET_AS_ERROR_HANDLER)
						.At(this);
				}
			}
		}

		public bool ThrowsCustomError { get { return Action?.ThrowsCustomError ?? false; } }
		public ErrorHandlingType DefaultErrorHandlingType { get { return this.GetDefaultErrorHandlingType(); } }
		/// <summary>
		/// With no action, reads return the default type and writes are ignored.
		/// </summary>
		public ErrorHandlingType ErrorHandlingType
		{
			get
			{
				if (Action == null) {
					return DefaultErrorHandlingType;
				}
				return Action.ErrorHandlingType;
			}
			set
			{
				if (Action != null)
					Action.ErrorHandlingType = value;
			}
		}

		/// <summary>
		/// Without an action, the only allowed choice is the default error handling type.
		/// </summary>
		public IReadOnlyList <ErrorHandlingType> GetAllowedErrorHandlingTypes()
		{
			if (Action != null) {
				return Action.GetAllowedErrorHandlingTypes();
			} else {
				return new List <ErrorHandlingType> {
					DefaultErrorHandlingType
				};
			}
		}

		/// <summary>
		/// The action's variables are included only when it implements IUseVariableBase.
		/// Breakpoint-related variables are then appended.
		/// </summary>
		public IEnumerable <Pointer <string>> Variables
		{
			get
			{
				return EnumerableUtil.MaybeEnumerable(Action as IUseVariableBase, useVariable => useVariable.GetVariables())
					.Concat(breakpointManager.Value.GetVariables(this));
			}
		}

		public bool CanBeCopied()
		{
			return true;
		}

		/// <summary>
		/// Copies through Replicator with the current container, using MicroflowObjectCollection as
		/// the container type.
		/// </summary>
		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
		}

		public override string GetHelpPageName()
		{
			if (Action != null) {
				return Action.GetHelpPageName();
			}
			return "activities";
		}

		public override void Delete()
		{
			using (MicroflowPerformanceLogger.Measure(MicroflowEditorPerformanceLogDefinitions.MicroflowActionActivityDeleter_DeleteMicroflowActionActivity)) {
				base.Delete();
			}
		}

		/// <summary>
		/// If there is no normal outgoing flow, one untyped missing flow is returned immediately.
		/// Otherwise, a custom-error action with one normal flow and no error handler reports one
		/// missing flow typed with its error handling type.
		/// </summary>
		public override IReadOnlyList <MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			List <MissingMicroflowObjectFlow> missingFlows = new List<MissingMicroflowObjectFlow>();
			List <SequenceFlow> outgoingFlows = GetOutgoingSequenceFlows();

			List <SequenceFlow> errorHandlerFlows = outgoingFlows.Where(seqFlow => seqFlow.IsErrorHandler()).ToList();
			List <SequenceFlow> flowsWithoutErrorHandler = outgoingFlows.Except(errorHandlerFlows).ToList();
			if (flowsWithoutErrorHandler.Count == 0) {
				missingFlows.Add(new MissingMicroflowObjectFlow());
				return missingFlows;
			}

			if (ThrowsCustomError && Action != null && flowsWithoutErrorHandler.Count == 1 && errorHandlerFlows.Count == 0) {
				missingFlows.Add(new MissingMicroflowObjectFlow(Action.ErrorHandlingType));
			}
			return missingFlows;
		}

		/// <summary>
		/// Lists this activity's action ahead of the actions the base traversal yields.
		/// </summary>
		internal override IEnumerable <MicroflowAction> GetActionsDepthFirstInner(HashSet<IMicroflowObject> visitedObjects)
		{
			return ObjectUtil.Singleton(Action).Concat(base.GetActionsDepthFirstInner(visitedObjects));
		}

		public override bool IsResizable => true;

		/// <summary>
		/// With DescriptionType.Type, only the type text is returned, such as the action's type
		/// followed by " activity". Other description types also append the caption in single
		/// quotes.
		/// </summary>
		LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
			LocalizableString itemInfo = Action == null ? "Action activity" : Localizations.I18n("{0} activity", Action.GetDescription(DescriptionType.Type));
			if (descriptionType == DescriptionType.Type)
				return itemInfo;

			return itemInfo.Concat(" '" + Caption + "'");
		}

		/// <summary>
		/// The activity is built first so the action type can create its action with the activity
		/// as owner. Assigning through Action then sets the container and calls PostInsert.
		/// </summary>
		public static ActionActivity CreateActionActivity(IMicroflowObjectCollection objectCollection, IMicroflowActionType microflowActionType)
		{
			var actionActivity = new ActionActivity (objectCollection);
			actionActivity.Action = microflowActionType.Create(actionActivity);
			return actionActivity;
		}

		/// <summary>
		/// All undo-aware fields start at their DEFAULT_ constants. The default size of 120 by 60
		/// is applied afterwards through the undo manager.
		/// </summary>
		public ActionActivity(IMicroflowObjectCollection container, Location relativeMiddlePoint): base (container, relativeMiddlePoint) {
			_action = new UndoAware<MicroflowAction>(this, null, false);
			_disabled = new UndoAware<bool>(this, DEFAULT_DISABLED, false);
			_caption = new UndoAware<string>(this, DEFAULT_CAPTION, false);
			_autoGenerateCaption = new UndoAware<bool>(this, DEFAULT_AUTO_GENERATE_CAPTION, false);
			_backgroundColor = new UndoAware<ActionActivityColor>(this, DEFAULT_BACKGROUND_COLOR, false);
			_documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
			UndoManager.JustDo(this, () => {
				var size = new Dimensions(120, 60);
				SizeStorage = size;
				return size;
			});
		}

		/// <summary>
		/// Used when no position is known; it places the activity at Location.Empty.
		/// </summary>
		[UsedImplicitly]
		public ActionActivity(IMicroflowObjectCollection container):
			this(container, Location.Empty)
		{
		}
	}
}
