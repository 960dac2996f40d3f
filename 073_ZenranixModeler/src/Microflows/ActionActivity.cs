/*
 * Models one activity box in a microflow diagram that wraps a single, possibly null,
 * MicroflowAction and does much of its work through that action. The caption, documentation,
 * colour, disabled flag and action are kept in UndoAware fields, and the public setters wrap their
 * writes in UndoManager steps. An activity gets its action in one of three ways: a picker built
 * from GetTools, a drag-and-drop, or the static SetActionType. After picking, EditAction opens the
 * action's editor. Flow acceptance, validation in Check and missing-flow detection all allow a
 * second outgoing flow only when the action throws a custom error. Drawing fills a rounded outline
 * whose colours come from two lookup tables, then adds the icon, the caption and the breakpoint
 * image.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Projects.Postprocessing;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// Where an Action is set, most interface members ask it first. Without one, they fall back to
	/// defaults such as the "Activity" caption, the default error handling type or a null result.
	/// </summary>
	[DefaultProperty("Caption")]
	[System.Diagnostics.DebuggerDisplay("Action activity {Caption}")]
	[ModelClass("Microflows", "ActionActivity", SdkName = "Microflows$ActionActivity")]
	public sealed class ActionActivity: Activity, IActionActivity, IConfigurableByUser, IConnectorTarget, IDragDropTarget, ICopyable, ICanThrowError, IUseVariables, IMaybeVariableSource, IDocumentedObject, IHasMultilineCaption, IPostprocess, IHasUsages, IHasTasks, IDescribable
	{
		/// <summary>
		/// Resolved from the service locator on first use only. GetCustomProperties uses it, and so
		/// does Draw when BackgroundColor is left at Default.
		/// </summary>
		private readonly Lazy<IActionActivityColorProvider> colorProvider = new Lazy<IActionActivityColorProvider> (() => Utility.DIContainer.ServiceLocator.Resolve<IActionActivityColorProvider>());
		/// <summary>
		/// Each model value sits in an UndoAware wrapper that takes this activity as its owner. The
		/// public setters wrap their writes in UndoManager.PropDo.
		/// </summary>
		private  readonly UndoAware<MicroflowAction> _action;
		private readonly UndoAware<string> _documentation;
		private readonly UndoAware<string> _caption;
		private readonly UndoAware<bool> _autoGenerateCaption;
		private readonly UndoAware<ActionActivityColor> _backgroundColor;
		private readonly UndoAware<bool> _disabled;

		private ActionActivity(IMicroflowObjectCollection container, Location middlePoint, System.Drawing.Size size, string caption) :
			base(container, middlePoint, size)
		{
			this._action = new UndoAware<MicroflowAction>(this, null, false);
			this._documentation = new UndoAware<string>(this, "", false);
			this._caption = new UndoAware<string>(this, caption, false);
			this._autoGenerateCaption = new UndoAware<bool>(this, true, false);
			this._backgroundColor = new UndoAware<ActionActivityColor>(this, ActionActivityColor.Default, false);
			this._disabled = new UndoAware<bool>(this, false, false);
		}

		/// <summary>
		/// Constructs new action activity
		/// </summary>
		public ActionActivity(IMicroflowObjectCollection container, Zenranix.Modeler.Common.Location middlePoint, string caption) :
			this(container, middlePoint, DEFAULT_SIZE, caption)
		{
		}
		
		/// <summary>
		/// Constructs new action activity
		/// </summary>
		public ActionActivity(IMicroflowObjectCollection container, Zenranix.Modeler.Common.Location middlePoint) :
			this(container, middlePoint, DEFAULT_SIZE, DEFAULT_CAPTION)
		{
		}
		
		/// <summary>
		/// Constructs new action activity
		/// </summary>
		public ActionActivity(IMicroflowObjectCollection container) :
			this(container, Zenranix.Modeler.Common.Location.Empty, DEFAULT_SIZE, DEFAULT_CAPTION)
		{
		}

		/// <summary>
		/// Check reads this to skip the looped-activity error-handling rule inside nanoflows.
		/// </summary>
		public bool IsInsideNanoflow { get { return GetDocument() is Nanoflow; } }
		
		/// <summary>
		/// A new ActionActivityForm is built on every call, so the property grid always reflects
		/// the current state.
		/// </summary>
		public override ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new ActionActivityForm(this, colorProvider.Value), this);
		}
		
		/// <summary>
		/// Get or set caption
		/// </summary>
		[UINameProperty]
		[ModelProperty("Caption", RetentionType.Persisted)]
		public string Caption
		{
			get {
				// Three cases: with auto-generation on and an action set, the action's own caption
				// is shown. With auto-generation on and no action, "Activity" is shown. With it
				// off, the stored DbCaption is shown.
				return AutoGenerateCaption && Action != null ? Action.GetCaption() : (AutoGenerateCaption ? DEFAULT_CAPTION : DbCaption);
			}
			set {
				// Turning off auto-generation in the same undo step as storing the text makes the
				// getter show the typed caption, and one undo restores both.
				UndoManager.PropDo(this, "caption", delegate {
					AutoGenerateCaption = false;
					DbCaption = value;
				});
			}
		}

		/// <summary>
		/// Raw stored caption with no undo step of its own. Writers outside an UndoManager step
		/// should go through Caption instead.
		/// </summary>
		[ModelProperty("Caption", RetentionType.OnlyDuringRefactoring)]
		internal string DbCaption {
			get {
				return _caption.Value;
			}
			set {
				_caption.Value = value;
			}
		}

		[ModelProperty("AutoGenerateCaption", RetentionType.OnlyDuringRefactoring)]
		public bool AutoGenerateCaption {
			get {
				return _autoGenerateCaption.Value;
			}
			set {
				UndoManager.PropDo(this, "auto-generate caption", delegate {
					_autoGenerateCaption.Value = value;
				});
			}
		}
		
		/// <summary>
		/// Get or set documentation
		/// </summary>
		[ModelProperty("Documentation", RetentionType.OnlyDuringRefactoring)]
		public string Documentation
		{
			get { return _documentation.Value; }
			set {
				UndoManager.PropDo(this, "documentation", delegate {
					_documentation.Value = value;
				});
			}
		}

		/// <summary>
		/// The persisted slot for the action. Before a new action is stored, its Container is
		/// pointed at this activity so the action can reach its owner. Assigning null just clears
		/// the slot.
		/// </summary>
		[ModelProperty("Action", RetentionType.SemanticInfo)]
		private MicroflowAction ActionStorage
		{
			get { return _action.Value; }
			set {
				if (value != null)
					value.Container = this;
				_action.Value = value;
			}
		}
			
		/// <summary>
		/// Get or set microflow action (may be null)
		/// </summary>
		[CanBeNull]
		public MicroflowAction Action {
			get {
				return ActionStorage;
			}
			// Storage and the action's PostInsert happen in one undo step. PostInsert runs only
			// for a non-null action, after Container has been set.
			set {
				UndoManager.PropDo(this, "action", delegate {
					ActionStorage = value;
					if (value != null) value.PostInsert();
				});
			}
		}

		/// <summary>
		/// Exposes the same action through the read-only interface view.
		/// </summary>
		IMicroflowAction IActionActivity.Action {
			get { return Action; }
		}
		
		/// <summary>
		/// Get or set background color
		/// </summary>
		[ModelProperty("BackgroundColor", RetentionType.OnlyDuringRefactoring)]
		public ActionActivityColor BackgroundColor {
			get {
				return _backgroundColor.Value;
			}
			set {
				UndoManager.PropDo(this, "background color", delegate {
					_backgroundColor.Value = value;
				});
			}
		}

		/// <summary>
		/// Get or set whether the activity is disabled (skipped when the flow runs)
		/// </summary>
		[ModelProperty("Disabled", RetentionType.Persisted)]
		public bool Disabled {
			get {
				return _disabled.Value;
			}
			set {
				UndoManager.PropDo(this, "disabled", delegate {
					_disabled.Value = value;
				});
			}
		}

		/// <summary>
		/// Recomputed from the current Action on every read, so replacing the action changes the
		/// variable with no extra bookkeeping.
		/// </summary>
		public VariableDefinition Variable
		{
			get { return VariableSourceUtil.GetVariableDefinition(Action); }
		}
		
		/// <summary>
		/// If the picker is cancelled, nothing changes. Otherwise the chosen action is stored, and
		/// its editor opens right away.
		/// </summary>
		private void SetMicroflowAction()
		{
			var actionResult = SelectMicroflowAction();
			if (actionResult.HasValue)
			{
				Action = actionResult.Value;
				EditAction(Action);
			}
		}
		
		/// <summary>
		/// Double-clicking an empty activity asks for an action type first. Once an action exists,
		/// the base behaviour applies.
		/// </summary>
		public override void OnDoubleClick()
		{
			if (Action == null)
				SetMicroflowAction();
			else
				base.OnDoubleClick();
		}

		internal override void EditProperties()
		{
			if (Action == null)
				SetMicroflowAction();
			else
				EditAction(Action);
		}
		
		/// <summary>
		/// Only one flow can either be incoming or outgoing
		/// </summary>
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			// A flow that starts here cannot also end here. Non-sequence flows, and sequence flows
			// without an origin, are accepted after this check.
			if (flow.Origin == this)
				return false;
			
			var seqFlow = flow as SequenceFlow;
			var incomingSequenceFlows = this.GetIncomingSequenceFlows();
			if (seqFlow?.Origin != null)
			{
				// If an incoming sequence flow already exists, only that same flow passes. This
				// lets its end be reconnected, while a second incoming flow is refused.
				if (incomingSequenceFlows.Count > 0)
					if (incomingSequenceFlows[0] != seqFlow)
						return false;
				// restrict different document-level
				if (seqFlow.Origin.Container != this.Container)
					return false;
				// Refuses a second incoming flow from an origin that already has one.
				foreach (var sf in incomingSequenceFlows)
				{
					if (sf != flow)
						if (sf.Origin == flow.Origin)
							return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Accepts only sequence flows that do not loop back to this activity.
		/// </summary>
		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			if (flow is AnnotationFlow)
				return false;
			if (flow.Destination == this)
				return false;
			var seqFlow = flow as SequenceFlow;
			var outgoingSequenceFlows = this.GetOutgoingSequenceFlows();
			if (seqFlow == null)
				return false;
			// The limit is one flow, or two when a custom error is thrown: the normal path plus
			// the error handler.
			var allowedOutgoingFlowsCount = ThrowsCustomError ? 2 : 1;
			// A flow with no destination yet is still being drawn. It is refused once the limit is
			// already reached.
			if (seqFlow.Destination == null)
			{
				if (outgoingSequenceFlows.Count == allowedOutgoingFlowsCount)
					return false;
			}
			else
			{
				// restrict different document-level
				if (seqFlow.Destination.Container != this.Container)
					return false;
				
				// A new flow needs free room. A flow that is already attached is being
				// reconnected, so it is refused only if the count is over the limit. Example with
				// the limit at 2 and two flows attached: a third flow is refused (2 >= 2), while
				// re-pointing one of the two passes (2 > 2 is false).
				if (!outgoingSequenceFlows.Contains(seqFlow))
				{
					if (outgoingSequenceFlows.Count >= allowedOutgoingFlowsCount)
						return false;
				}
				else if (outgoingSequenceFlows.Count > allowedOutgoingFlowsCount)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a two-level picker tree: one expanded node per toolbox category, with "
		/// activities" removed from its caption, and a child per tool that carries the tool's
		/// factory. The chosen factory builds a throwaway ActionActivity. Only that activity's
		/// action is copied onto this one. The cast assumes the factory yields an ActionActivity,
		/// as CreateActivity does. A cancelled picker gives an empty result.
		/// </summary>
		public SelectorResult<MicroflowAction> SelectMicroflowAction()
		{
			var nodes = new List<Node>();
			foreach (var category in GetTools(GetMicroflow()))
			{
				var node = new Node(category, category.Caption.LocalizedValue.Replace(" activities", ""), null, false, true, null, true, null, null)
				{ InitiallyExpanded = true };
				foreach (var tool in category.Tools)
					node.Add(new Node(tool.CreateObjectFunc, tool.Caption, tool.LegacyIcon, false, false, null, false, tool.Icon, null));
				nodes.Add(node);
			}
			var selectorResult = CommonSelectors.Select<Func<object>>("Select Type of Action", nodes, null, true, null);
			return selectorResult.Select(
				value => Replicator.MakeCopy(((ActionActivity) value.Invoke()).Action, this)
			);
		}

 		public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
 		{
			// The base list must hold at least two items. Its last two are taken off here and
			// appended again at the very end, so this activity's items sit before them.
			var items = base.GetExtraContextMenuItems(editor, locationX, locationY);
			var extraItems = items.GetRange(items.Count - 2, 2);
			items.RemoveRange(items.Count - 2, 2);
 			if (Action != null)
 			{
 				// The action's own menu is built next, and its last six entries are dropped before
 				// the rest are added. A menu of six or fewer entries adds nothing.
 				var actionItems = ContextMenuGenerator.GetMenuItems(Action, editor, locationX, locationY);
 				// sanitize items
 				items.AddRange(actionItems.AsEnumerable().Reverse().Skip(6).Reverse());
 			}
			items.Add(new ActionMenuItemModel("Set type of action…", SetActionType, enabled: true));
			var activityVariable = Variable;
			// Offered only for an action whose variable has a known type. The entry is enabled
			// only if at least one end event has that variable in scope.
			if (Action != null && activityVariable != null && activityVariable.DataType != DataType.Unknown)
			{
				bool visible = (from e in GetMicroflow().GetAll<EndEvent>() 
				                where e.FindScopeVariable(activityVariable.Name) != null select e).Any();
				items.Add(new ActionMenuItemModel("Set $" + activityVariable.Name + " as return value", 
				                                  SetAsReturnValueOfMicroflow, enabled:visible));
			}

			var setErrorHandlingItem = new ActionMenuItemModel("Set error handling…", SetErrorHandling, enabled: true);
 			items.Add(setErrorHandlingItem);

		    items.Add(new ActionMenuItemModel("Set as default color…", SetAsDefaultColor, enabled: Action != null));

 			items.Add(new SeparatorMenuItemModel(""));
			
			Breakpoint.AddContextMenuItems(this, items);

		    items.AddRange(extraItems);
			
 			return items;
 		}

 		private void SetErrorHandling()
 		{
			// The dialog runs inside a transaction named "set error handling", as set up by
			// FormSpecUtil.
			var form = new SetErrorHandlingForm(this);
 			FormSpecUtil.ShowEtoDialogInTransaction(form, this, "set error handling");
 		}

		private void SetActionType()
		{
		    // The old action is captured before it is replaced, so its settings can be copied onto
		    // the new action in the same undo step.
		    var oldAction = Action;
			var optionAction = SelectMicroflowAction();
			if (optionAction.HasValue) {
				UndoManager.Do(this, "change type of action", delegate {
					Action = optionAction.Value;
					if (Action != null)
						oldAction?.CopySettings(new Zenranix.Modeler.Common.Copier(), Action);
				});
				// Opened after the undo step completes, so the editor works on the stored new
				// action.
				EditAction(Action);
			}
		}

		/// <summary>
		/// A null action does nothing. Legacy actions open their own editor. All others go through
		/// the document object view manager.
		/// </summary>
		internal static void EditAction(MicroflowAction action)
		{
			if (action == null)
				return;

			var legacyEditableMicroflowAction = action as ILegacyEditableMicroflowAction;
			if (legacyEditableMicroflowAction != null)
				legacyEditableMicroflowAction.Edit();
			else
				Utility.DIContainer.ServiceLocator.Resolve<IDocumentObjectViewManager>().Edit(action);
		}

		/// <summary>
		/// Writes $Name as the return value of every end event that has the variable in scope.
		/// Before that, it asks for confirmation if any of those events already return something
		/// different, listing those values.
		/// </summary>
		private void SetAsReturnValueOfMicroflow()
		{
			var currentMicroflow = GetMicroflow();
			var activityVariable = Variable;
			if (activityVariable == null)
				return;

			var variableExpression = MicroflowExpression.FromString($"${activityVariable.Name}");
			var endEventsWithVariableInScope = (from e in currentMicroflow.GetAll<EndEvent>()
				where e.FindScopeVariable(activityVariable.Name) != null
				select e).ToList();
			var endEventsWithDifferentReturnValue = (from e in endEventsWithVariableInScope
				where e.ReturnValue != null && !e.ReturnValue.Equals(variableExpression)
				select e).ToList();
			// No conflicting end events means no question. The message uses a plural "s" when more
			// than one value would be overwritten.
			if (endEventsWithDifferentReturnValue.Count == 0 ||
				Dialogs.AskQuestion("Setting this return value will overwrite the existing return value" +
				                    (endEventsWithDifferentReturnValue.Count > 1 ? "s" : "") + ":\n\n" +
				                    String.Join("\n", endEventsWithDifferentReturnValue.Select(e => e.ReturnValue.ToString())) +
				                    "\n\nDo you want to continue?"))
			{
				UndoManager.Do(this, "set return value", delegate
				{
					endEventsWithVariableInScope
						.ForEach(e => e.ReturnValue = variableExpression.Copy());
					// When both types are objects, or both are lists, the return type is kept if
					// the variable's entity is a specialization of the returned entity. Example:
					// the flow returns entity A and the variable holds B, which specializes A, so
					// the return type stays A. The return inside the delegate skips only the type
					// update; the end events have already been changed.
					if (currentMicroflow.ReturnType.IsObject && activityVariable.DataType.IsObject ||
						(currentMicroflow.ReturnType.IsList && activityVariable.DataType.IsList))
					{
						var currentMicroflowEntity = activityVariable.DataType.EntityId.Resolve<Zenranix.Modeler.DomainModels.IEntity>(this);
						var microflowEntity = currentMicroflow.ReturnType.EntityId.Resolve<Zenranix.Modeler.DomainModels.IEntity>(this);

						if (currentMicroflowEntity != null && microflowEntity != null)
							if (currentMicroflowEntity.IsSpecializationOf(microflowEntity)) return;
					}
					// In every other case, the flow's return type becomes the variable's type.
					currentMicroflow.ReturnType = activityVariable.DataType;
				});

			}

		}

		private void SetAsDefaultColor()
		{
			// All the work is done by the resolved colour manager, which receives the whole
			// activity.
			Utility.DIContainer.ServiceLocator.Resolve<IActionActivityColorManager>().SetDefaultColor(this);
		}

		#region IPostprocess Members
		
		/// <summary>
		/// Only the breakpoint condition needs post-processing here.
		/// </summary>
		public void Postprocess() {
			Breakpoint.PostprocessCondition(this);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			// Only breakpoint usages are reported from this activity.
			var usages = new UsagesInfo(addUsage);
			Breakpoint.CollectUsages(this, usages);
		}

		#endregion

		/// <summary>
		/// The three branches are exclusive: no action, an action not allowed in this kind of flow,
		/// or the full checks. The breakpoint check runs in every case.
		/// </summary>
		public override void Check(IProblems problems)
		{
			if (Action == null)
			{
				problems.AddError(ProblemDescriptions.CE0008__NO_ACTION_DEFINED).At(this);
			}
			else if (! AllowedFlowsAttribute.IsActionAllowed(Action))
			{
				problems.AddError(ProblemDescriptions.CE0009__THIS_ACTION_NOT_SUPPORTED_IN(GetMicroflow().Type(true))).At(this);
			}
			else
			{
				var actionErrorHandling = ErrorHandlingType;
				// Outside nanoflows, an action inside a looped activity must use the default error
				// handling type.
				if (!IsInsideNanoflow && actionErrorHandling != DefaultErrorHandlingType &&
					  ContainerInternal.Container is LoopedActivity)
				{
					problems.AddError(ProblemDescriptions.CE0644__WRONG_ERROR_HANDLING_TYPE_INSIDE_LOOPED_ACTIVITY(DefaultErrorHandlingType.GetCaption())).At(this);
				}
				Action.Check(problems);
				// A custom error needs at least one outgoing sequence flow marked as an error
				// handler.
				if (Action.ThrowsCustomError)
				{
					var hasHandlerFlow = false;
					foreach (SequenceFlow outgoingFlow in GetOutgoingSequenceFlows())
					{
						if (outgoingFlow.IsErrorHandler()) hasHandlerFlow = true;
					}
					if (!hasHandlerFlow)
					{
						problems.AddError(ProblemDescriptions.CE0011__IF_CUSTOM_ERROR_HANDLING_ENABLED_THERE_MUST_BE_OUTGOING_SEQUENCE_FLOW_SET_AS_ERROR_HANDLER).At(this);
					}
				}
			}
			Breakpoint.Check(this, problems);
		}

		/// <summary>
		/// Single throws if no registered type, or more than one, matches actionType. The action is
		/// stored through the undoable Action setter.
		/// </summary>
		public static MicroflowAction SetActionType(ActionActivity actionActivity, Type actionType)
		{
			var action = Utility.DIContainer.ServiceLocator.Resolve<IMicroflowActionManager>().GetTypes().Single(t => t.ActionType == actionType).Create(actionActivity);
			actionActivity.Action = action;
			return action;
		}

		#region Actions and tools

		public static IEnumerable<ToolboxCategory> GetTools(MicroflowBase microflow)
		{
			var iconManager = Utility.DIContainer.ServiceLocator.Resolve<IIconManager>();
			var microflowActionManager = Utility.DIContainer.ServiceLocator.Resolve<IMicroflowActionManager>();

			// One ToolboxCategory per registered category, holding only the tools this microflow
			// allows. Categories left empty are dropped.
			return from category in microflowActionManager.GetCategories() select new ToolboxCategory(category.Name, CreateToolboxTools(microflowActionManager.GetTypes(category.Name), microflow, iconManager)) into cat where cat.Tools.Any() select cat;
		}

		private static IEnumerable<ToolboxTool> CreateToolboxTools(IEnumerable<IMicroflowActionType> types, MicroflowBase microflow, IIconManager iconManager)
		{
			return from t in types where microflow.ActionIsAllowed(t) select CreateToolBoxTool(t, microflow, iconManager);
		}

		private static ToolboxTool CreateToolBoxTool(IMicroflowActionType microflowActionType, MicroflowBase microflow, IIconManager iconManager)
		{
			// Custom icons take priority. Otherwise the icon manager looks one up by action type,
			// as a 16-pixel legacy icon and as an Eto icon.
			var icon = microflowActionType.CustomIcon ?? iconManager.GetLegacyIcon(microflowActionType.ActionType, IconSize.Size16);
			var etoIcon = microflowActionType.CustomEtoIcon ?? iconManager.GetIcon(microflowActionType.ActionType);
			// The factory runs each time it is invoked, so every pick builds a fresh activity and
			// action.
			return new ToolboxTool(microflowActionType.Name, etoIcon, null, icon, () => CreateActivity(microflow, microflowActionType));
		}

		/// <summary>
		/// The new activity lives in the microflow's object collection, and its action is created
		/// inside an UndoManager.JustDo step on the microflow. SelectMicroflowAction copies only
		/// this action and keeps neither.
		/// </summary>
		private static ActionActivity CreateActivity(MicroflowBase microflow, IMicroflowActionType actionType)
		{
			var activity = new ActionActivity(microflow.ObjectCollection);
			UndoManager.JustDo(microflow, () => activity.Action = actionType.Create(activity));
			return activity;
		}

		#endregion Tools

		#region Connector management
		
		public List<Zenranix.Modeler.Controls.Tree.Node> GetConnectorNodes(ref string disableReason)
		{
			// Returns null when there is no action. disableReason is never written here.
			return Action?.GetConnectorNodes();
		}

		public ErrorHandlingType DefaultErrorHandlingType {
			get {
				return MicroflowUtil.GetDefaultErrorHandlingType(this);
			}
		}

		/// <summary>
		/// Falls back to the default when there is no action, or when the action reports no type.
		/// Setting the value without an action does nothing.
		/// </summary>
		public ErrorHandlingType ErrorHandlingType {
			get
			{
				return Action?.ErrorHandlingType ?? DefaultErrorHandlingType;
			}
			set
			{
				if (Action != null)
					Action.ErrorHandlingType = value;
			}
		}

		public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes()
		{
			if (Action != null)
				return Action.GetAllowedErrorHandlingTypes();
			// With no action, the only choice is the default type.
			return new List<ErrorHandlingType>() {DefaultErrorHandlingType};
		}

		#endregion

		#region Size and Bounds

		[Browsable(false)]
		internal override bool IsResizable {
			get { return true; }
		}

		#endregion Size and Bounds

		#region Drawing

		public IEnumerable<Pointer<string>> Variables {
			get {
				// Combines the action's variables, if the action implements IUseVariableBase, with
				// the variables used by breakpoints on this activity.
				return EnumerableUtil.MaybeEnumerable(Action as IUseVariableBase, a => UseVariablesUtil.GetVariables(a)).Concat(
					Breakpoint.GetVariables(this));
			}
		}

		internal override IEnumerable<MicroflowAction> GetActionsDepthFirstInner(HashSet<IMicroflowObject> visitedObjects)
		{
			// This activity's own action comes before whatever the base class yields.
			return ObjectUtil.Singleton<MicroflowAction>(Action).Concat(base.GetActionsDepthFirstInner(visitedObjects));
		}

		public override bool Contains(Point point)
		{
			// Hit-testing uses the rounded outline, so clicks just outside the corners miss.
			return GetPath(GetRectangle()).IsVisible(point);
		}

		public override GraphicsPath GetPath(Rectangle rect)
		{
			// Corner arcs run clockwise from top-left, each drawn inside a 20×20 box. The final
			// line runs up the left edge to where the first arc began. For a 120×60 box at (0,0),
			// the arc boxes start at (0,0), (100,0), (100,40) and (0,40), and the line goes from
			// (0,40) to (0,10). The caller owns the returned path.
			var path = new GraphicsPath();
			path.AddArc(rect.X, rect.Y, ROUNDING_RADIUS, ROUNDING_RADIUS, 180, 90);
			path.AddArc(rect.Right - ROUNDING_RADIUS, rect.Y, ROUNDING_RADIUS, ROUNDING_RADIUS, 270, 90);
			path.AddArc(rect.Right - ROUNDING_RADIUS, rect.Bottom - ROUNDING_RADIUS, ROUNDING_RADIUS, ROUNDING_RADIUS, 0, 90);
			path.AddArc(rect.X, rect.Bottom - ROUNDING_RADIUS, ROUNDING_RADIUS, ROUNDING_RADIUS, 90, 90);
			path.AddLine(rect.X, rect.Bottom - ROUNDING_RADIUS, rect.X, rect.Y + 10);
			return path;
		}

		private static readonly Pen subProcessCrossPen = new Pen(Brushes.Black);
		/// <summary>
		/// Used as the width and height of each corner arc's bounding box.
		/// </summary>
		private const int ROUNDING_RADIUS = 20;
		private const int DEFAULT_WIDTH = 120;
		private const int DEFAULT_HEIGHT = 60;
		private const int ICON_SIZE = 24;
		
		/// <summary>
		/// CaptionFormat is shared, which is why Draw resets its alignment before each use.
		/// </summary>
		static ActionActivity()
		{
			CaptionFormat.LineAlignment = StringAlignment.Center;
			subProcessCrossPen.Width = 2f;
		}

		private static readonly System.Drawing.Size DEFAULT_SIZE = new System.Drawing.Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);
		private const string DEFAULT_CAPTION = "Activity";

		/// <summary>
		/// Neither table has a key for Default. Draw swaps Default for the colour provider's choice
		/// before looking it up, so the provider must return one of these eight keys.
		/// </summary>
		private static readonly Dictionary<ActionActivityColor, Color> BORDER_COLORS = new Dictionary<ActionActivityColor, Color>
		{
			{ ActionActivityColor.LightBlue, ColorScheme.Border.ActionActivity.LightBlue },
			{ ActionActivityColor.Red, ColorScheme.Border.ActionActivity.Red },
			{ ActionActivityColor.Orange, ColorScheme.Border.ActionActivity.Orange },
			{ ActionActivityColor.Yellow, ColorScheme.Border.ActionActivity.Yellow },
			{ ActionActivityColor.Green, ColorScheme.Border.ActionActivity.Green },
			{ ActionActivityColor.Blue, ColorScheme.Border.ActionActivity.Blue },
			{ ActionActivityColor.Purple, ColorScheme.Border.ActionActivity.Purple },
			{ ActionActivityColor.Gray, ColorScheme.Border.ActionActivity.Gray }
		};

		private static readonly Dictionary<ActionActivityColor, Color> BACKGROUND_COLORS = new Dictionary<ActionActivityColor, Color>
		{
			{ ActionActivityColor.LightBlue, ColorScheme.Background.ActionActivity.LightBlue },
			{ ActionActivityColor.Red, ColorScheme.Background.ActionActivity.Red },
			{ ActionActivityColor.Orange, ColorScheme.Background.ActionActivity.Orange },
			{ ActionActivityColor.Yellow, ColorScheme.Background.ActionActivity.Yellow },
			{ ActionActivityColor.Green, ColorScheme.Background.ActionActivity.Green },
			{ ActionActivityColor.Blue, ColorScheme.Background.ActionActivity.Blue },
			{ ActionActivityColor.Purple, ColorScheme.Background.ActionActivity.Purple },
			{ ActionActivityColor.Gray, ColorScheme.Background.ActionActivity.Gray }
		};

		internal override System.Drawing.Size DefaultSize {
			get { return DEFAULT_SIZE; }
		}

		public override void Draw(Graphics g, System.Drawing.Size offset, HighlightInfo highlightInfo)
		{
			Rectangle rect = GetRectangle(offset);
			// The 24×24 icon sits 4 pixels from the left edge, centred vertically. At a height of
			// 60 its top is at rect.Y + 18.
			Rectangle iconRect = new Rectangle(rect.X + 4, rect.Y + (rect.Height - ICON_SIZE) / 2, ICON_SIZE, ICON_SIZE);

			CaptionFormat.FormatFlags |= StringFormatFlags.NoClip;
			CaptionFormat.Alignment = StringAlignment.Center;
			CaptionFormat.LineAlignment = StringAlignment.Center;
			
			Rectangle captionRect;
			ActionActivityColor bgcolor = BackgroundColor == ActionActivityColor.Default ? colorProvider.Value.GetColor(Action) : BackgroundColor;
			using (GraphicsPath outline = GetPath(rect))
			{
				g.DrawAndFillPath(outline, BORDER_COLORS[bgcolor], BACKGROUND_COLORS[bgcolor], 2, false);
			}

			if (Action == null) {
				// Without an action, the caption is centred in the box inset by 5 pixels on each
				// side.
				captionRect = new Rectangle(rect.X + 5, rect.Y + 5, rect.Width - 10, rect.Height - 10);
			} else {
				CaptionFormat.Alignment = StringAlignment.Near;
				// With an action, the caption starts just right of the icon. If the text is
				// narrower than that area, the icon and caption both shift right by half the spare
				// width. Example: at a width of 120, the area is 120 - 24 - 7 = 89 pixels wide,
				// and a 49-pixel caption shifts both by 20.
				captionRect = new Rectangle(iconRect.Right + 1, rect.Y + 5, Size.Width - iconRect.Width - 7, Size.Height - 10);
				var strSize = g.MeasureString(Caption, StyleSheet.MicroflowSmallUnscaledFont);
				if (strSize.Width < captionRect.Width)
				{
					var dw = (captionRect.Width - (int)strSize.Width)/2;
					iconRect.X += dw;
					captionRect.X += dw;
				}

				var image = Action.ImageForEditor;
				if (image != null)
					g.DrawImage(image, iconRect);

				if (this.Variable != null)
					VariableSourceUtil.DrawVariableNameAndType(g, rect, this.Variable.Name, this.Variable.DataType, highlightInfo.ShouldHighlightVariable(this, this.Variable.Name));
			}

			g.DrawString(Caption, StyleSheet.MicroflowSmallUnscaledFont, CaptionBrush, captionRect, CaptionFormat);

			// The action and the breakpoint image are drawn last, on top of the caption. The
			// breakpoint image sits 18 pixels in from the bottom-right corner.
			Action?.Draw(g, rect);
			Breakpoint.DrawBreakpointImage(this, g, rect.Right - 18, rect.Bottom - 18);
		}

		#endregion Drawing

		#region IDescribable Members

		Zenranix.Modeler.Internationalization.LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
            // Gives "Action activity" with no action, otherwise "<action type> activity".
            // Instance-level or higher descriptions add the caption in quotes.
            var s = new System.Text.StringBuilder();
			if (Action == null)
				s.Append("Action");
			else
				s.Append(DocumentObjectUtil.GetDescription(Action, DescriptionType.Type));
			s.Append(" activity");
			if (descriptionType >= DescriptionType.Instance)
				s.Append(" '" + Caption + "'");
			return s.ToString();
		}

		#endregion
	
		#region IConnectorTargetAndSource Members

 		/// <summary>
 		/// False when there is no action.
 		/// </summary>
 		public bool ThrowsCustomError => Action?.ThrowsCustomError ?? false;

		#endregion

		#region ICopyable

		/// <summary>
		/// Whether this object can be safely copied.
		/// </summary>
		/// <returns>true if this object can be copied.</returns>
		public bool CanBeCopied()
		{
			return true;
		}
		
		public ICopyable GetCopy()
		{
			// The copy is made into this activity's own container.
			return Replicator.MakeCopy(this, this.Container, typeof(MicroflowObjectCollection));
		}

		#endregion

		#region Help

		public override string GetHelpPageName()
		{
			// Without an action, the generic "activities" page is used.
			return Action != null ? Action.GetHelpPageName() : "activities";
		}

		#endregion

		#region Tasks

		public void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, System.Drawing.Point location)
		{
			// The only task offered is the extract-flow refactoring.
			RegisterExtractFlowRefactoring(registry, tabbedEditor);
		}

		#endregion

		#region Drag and drop

		public Result Accepts(object obj)
		{
			var mfActionManager = Utility.DIContainer.ServiceLocator.Resolve<IMicroflowActionCreatorManager>();
			// An empty activity accepts anything the creator manager can turn into an action.
			// Otherwise the decision is left to the existing action.
			if (Action == null)
				return Result.Conditional(mfActionManager.CanCreateAction(obj, GetMicroflow()),
					"cannot create action for " + obj);

			return Action.Accepts(obj);
		}

		public void Drop(object obj, System.Drawing.Point location)
		{
			var mfActionManager = Utility.DIContainer.ServiceLocator.Resolve<IMicroflowActionCreatorManager>();
			// Dropping onto an empty activity creates its action through the undoable setter.
			// Otherwise the drop goes to the action.
			if (Action == null)
				Action = mfActionManager.CreateAction(obj, this);
			else
				Action.Drop(obj, location);
		}

		#endregion
		
		#region Missing flows

		public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			var missingFlows = new List<MissingMicroflowObjectFlow>();
			// Error-handler flows are separated from normal flows, and at most one missing flow is
			// reported.
			var allOutgoingFlows = GetOutgoingSequenceFlows(false);
			var outgoingErrorHandlingFlows = allOutgoingFlows.Where(seqFlow => seqFlow.IsErrorHandler()).ToList();
			// normal flows have to be defined in all cases
			var outgoingNormalFlows = allOutgoingFlows.Except(outgoingErrorHandlingFlows).ToList();
			// No normal flow at all means a plain missing flow. Otherwise, a custom-error action
			// with one normal flow and no handler reports a missing flow tagged with its error
			// handling type.
			if (outgoingNormalFlows.Count == 0)
			{
				// autogenerated sequenceFlow
				missingFlows.Add(new MissingMicroflowObjectFlow());
			}
			else if (ThrowsCustomError && Action != null && outgoingNormalFlows.Count == 1 && outgoingErrorHandlingFlows.Count == 0)
				missingFlows.Add(new MissingMicroflowObjectFlow(Action.ErrorHandlingType));

			return missingFlows;
		}

		#endregion
	}
}
