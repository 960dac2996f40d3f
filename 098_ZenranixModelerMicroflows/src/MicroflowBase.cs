using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Microflows {
	/// <summary>
	/// Base class for microflow documents.
	/// </summary>
	[ModelClass("Microflows", "MicroflowBase", SdkName = "Microflows$MicroflowBase")]
	[SelectableElement]
	public abstract class MicroflowBase : NamedDocument, IMicroflowOrLoop, IMicroflowBase, ICallableDocument<IMicroflowParameter> {
		// Allow only these Data Type as the parameters of a Microflow
		private static readonly IList<DataTypeKind> ALLOWED_PARAMETER_TYPES = new List<DataTypeKind> {
			DataTypeKind.Boolean, 
			DataTypeKind.DateTime, 
			DataTypeKind.Decimal, 
			DataTypeKind.Enumeration,
			DataTypeKind.Float, 
			DataTypeKind.String, 
			DataTypeKind.Integer
		};
		public const bool DEFAULT_MARK_AS_USED = false;
		public const string DEFAULT_RETURN_VARIABLE_NAME = ""; 

		private readonly UndoAware<MicroflowObjectCollection> _objectCollection;
		private readonly UndoAwareList<Flow> flows;
		/// <summary>
		/// Default type of the microflow
		/// </summary>
		private readonly UndoAware<DataTypeStorage> _microflowReturnType;
		private readonly UndoAware<bool> _markAsUsed;
		private readonly UndoAware<string> _returnVariableName;

		protected MicroflowBase(IFolder container, string name) : base(container, name) {
			_objectCollection = new UndoAware<MicroflowObjectCollection>(this, new MicroflowObjectCollection(this));
			flows = new UndoAwareList<Flow>(this);
			// This calls the abstract GetDefaultReturnType during base construction, before
			// derived constructors run. Overrides must not rely on fields set in a derived
			// constructor.
			_microflowReturnType = new UndoAware<DataTypeStorage>(this, DataTypeStorageUtil.FromDataType(null, GetDefaultReturnType()));
			_markAsUsed = new UndoAware<bool>(this, DEFAULT_MARK_AS_USED);
			_returnVariableName = new UndoAware<string>(this, DEFAULT_RETURN_VARIABLE_NAME);
		}

		[ModelProperty("ObjectCollection", RetentionType.Container, SdkName = "objectCollection")]
		MicroflowObjectCollection ObjectCollectionStorage {
			get { return _objectCollection.Value; }
			set {
				// Null is rejected. The new collection is then pointed back at this document.
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_objectCollection.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Flows", RetentionType.Scope, SdkName = "flows", Mergeable = true)]
		IList<Flow> FlowsStorage { get { return flows; } }

		[ModelProperty("SequenceFlows", RetentionType.Runtime, SdkName = "sequenceFlows")]
		IList<SequenceFlow> RuntimeSequenceFlows { get { return GetRuntimeSequenceFlows(); } }

		/// <summary>
		/// The return type of this microflow
		/// </summary>
		[ModelProperty("MicroflowReturnType", RetentionType.Scope, SdkName = "microflowReturnType", IsPublic = true)]
		protected DataTypeStorage MicroflowReturnTypeStorage {
			get { return _microflowReturnType.Value; }
			set {
				// Null is rejected. The new storage is then pointed back at this document.
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_microflowReturnType.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("ReturnType", RetentionType.Runtime, SdkName = "microflowReturnTypeRuntime")]
		private string MicroflowReturnTypeRuntime { get { return GetMicroflowReturnTypeRuntime(); } }

		/// <summary>
		/// Mark the microflow as used?
		/// </summary>
		[ModelProperty("MarkAsUsed", RetentionType.Scope, SdkName = "markAsUsed")]
		public bool MarkAsUsed {
			get { return _markAsUsed.Value; }
			set { _markAsUsed.Value = value; }
		}

		/// <summary>
		/// The name that should be used for the variable when registering the result of this microflow to be used after invoking the microflow
		/// </summary>
		[ModelProperty("ReturnVariableName", RetentionType.Scope, SdkName = "returnVariableName")]
		public string ReturnVariableName {
			get { return _returnVariableName.Value; }
			set { _returnVariableName.Value = value; }
		}

		/// <summary>
		/// Returns the default type of the microflow depending on the type of the microflow (e.g. DataTypeKind.Void or DataTypeKind.Boolean)
		/// </summary>
		protected abstract DataType GetDefaultReturnType();

		/// <summary>
		/// Returns all allowed microflow return types
		/// </summary>
		public abstract DataTypeKind[] GetAllowedReturnTypes();

		/// <summary>
		/// Returns whether the given microflow-action type is allowed
		/// </summary>
		public abstract bool ActionIsAllowed(IMicroflowActionType actionType);

		/// <summary>
		/// Returns whether the given microflow-object type is allowed
		/// </summary>
		public abstract bool MicroflowObjectIsAllowed(Type microflowObjectType);

		/// <summary>
		/// Creates and sets the default layout
		/// </summary>
		public void Init() {
			// This is the layout: a start at (100,200), an end at (700,200), and one sequence flow
			// between them.
			UndoManager.JustDo(this, () => {
				StartEvent startEvent = new StartEvent(ObjectCollection, new Location(100, 200));
				EndEvent endEvent = new EndEvent(ObjectCollection, new Location(700, 200));
				ObjectCollection.AddMicroflowObject(startEvent, startEvent.GetMiddlePoint());
				ObjectCollection.AddMicroflowObject(endEvent, endEvent.GetMiddlePoint());
				AddFlow(new SequenceFlow(this, startEvent, endEvent));
			});
		}

		public override bool UsedImplicitly { get { return MarkAsUsed; } }

		public IMicroflowObjectCollection ObjectCollection { get { return ObjectCollectionStorage; } }

		/// <summary>
		/// This returns a copy. Changing it does not change the document, so use AddFlow or
		/// RemoveFlow.
		/// </summary>
		public IList<Flow> Flows { get { return new List<Flow>(flows); } }

		private IList<SequenceFlow> GetRuntimeSequenceFlows() {
			return GetSequenceFlows();
		}

		/// <summary>
		/// The location of the Microflow is always (0,0)
		/// </summary>
		public Location Location { get { return new Location(0, 0); } }

		/// <summary>
		/// The return type of the microflow
		/// </summary>
		public DataType ReturnType {
			get { return MicroflowReturnTypeStorage.ToDataType(); }
			// The current storage is passed in together with the new type.
			set { MicroflowReturnTypeStorage = DataTypeStorageUtil.FromDataType(MicroflowReturnTypeStorage, value); }
		}

		private string GetMicroflowReturnTypeRuntime() {
			return MicroflowReturnTypeStorage.ToDataType().ToStorage();
		}

		public FlowLineType DefaultSequenceFlowLineType {
			get { return GetProject().Settings.ModelerProjectSettings.DefaultSequenceFlowLineType; }
		}

		/// <summary>
		/// Returns all allowed microflow parameter types
		/// </summary>
		public static IEnumerable<DataTypeKind> GetAllowedParameterTypes() {
			return ALLOWED_PARAMETER_TYPES;
		}

		/// <summary>
		/// Renames a variable in an undo-aware way
		/// </summary>
		public void RenameVariable(string oldName, string newName) {
			// An empty old name returns at once, without an undo step.
			if (oldName == "") {
				return;
			}
			UndoManager.Do(this, Localizations.I18n("rename variable '{0}' to '{1}'", oldName, newName), () => {
				foreach (IMicroflowObject microflowObject in GetAllMicroflowObjects(true)) {
					IUseVariableBase microflowObjectWithVariables = microflowObject as IUseVariableBase;
					if (microflowObjectWithVariables == null) {
						continue;
					}
					UseVariablesUtil.RenameVariable(microflowObjectWithVariables, oldName, newName);
				}
			});
		}

		/// <summary>
		/// Returns a variable name, not used in the complete microflow, using the given parameter as prefix
		///  - prefix with lowercase according to prefs
		///  - add a number if needed
		/// </summary>
		public string GetUniqueVariableName(string prefix, [CanBeNull]IEnumerable<string> ignore = null) {
			// With the lowercase setting, prefix "Customer" becomes "customer" before the search.
			if (GetProject().Settings.ModelerProjectSettings.LowerCaseMicroflowVariables) { 
				prefix = prefix.LowerCaseFirst();
			}

			string uniqueName = prefix;
			// Ignored names are removed with the default comparer, so only an exact-case match
			// frees a name.
			var allNames = new HashSet<string>(PredefinedVariables.Select(v => v.Name).Concat(GetVariableNames()).Except(ignore ?? Enumerable.Empty<string>()));
			int number = 2;
			// The collision test ignores case, and numbering starts at 2. For example, if
			// "customer" and "Customer_2" exist, prefix "customer" yields "customer_3".
			while (allNames.ContainsIgnoreCase(uniqueName)) {
				uniqueName = prefix + "_" + number++;
			}
			return uniqueName;
		}

		/// <summary>
		/// Returns the names of all variables defined in the microflow
		/// </summary>
		public List<string> GetVariableNames() {
			return GetAllMicroflowObjects(true).SelectNotNull(VariableSourceUtil.GetVariableDefinition).Select(v => v.Name).ToList();
		}

		internal bool IsInputVariable(string variableName) {
			// The name match is exact and case-sensitive.
			return GetAll<MicroflowParameter>().Any(parameter => parameter.Name == variableName);
		}

		/// <summary>
		/// Returns the predefined or defined variable with the given name, or null if there is none
		/// </summary>
		public Variable FindVariable(string name) {
			// An empty name finds nothing. Predefined variables win over defined ones with the
			// same name.
			if (name == "") {
				return null;
			}
			Variable predefinedVariable = PredefinedVariables.FirstOrDefault(v => v.Name == name);
			if (predefinedVariable != null) {
				return predefinedVariable;
			}
			VariableDefinition variableDefinition = GetAllMicroflowObjects(true)
				.Select(VariableSourceUtil.GetVariableDefinition)
				.FirstOrDefault(definition => definition != null && definition.Name == name);
			// A new Variable is built on each call.
			return variableDefinition == null ? null : new Variable(variableDefinition.Name, variableDefinition.DataType, true, null);
		}

		/// <summary>
		/// Returns the flows as SequenceFlow
		/// </summary>
		public List<SequenceFlow> GetSequenceFlows() {
			return Flows.OfType<SequenceFlow>().ToList();
		}

		/// <summary>
		/// Adds the given flow to the microflows flows-collection
		/// </summary>
		public void AddFlow(Flow flow) {
			UndoManager.Do(this, "add flow", () => {
				// The container is set before adding, so the flow points back to this document
				// once it is in the list.
				flow.Container = this;
				flows.Add(flow);
			});
		}

		/// <summary>
		/// Removes the given flow from the microflows flows-collection
		/// </summary>
		public void RemoveFlow(Flow flow) {
			UndoManager.Do(this, Localizations.I18n("remove {0}", Description.Type(flow, true)), () => { flows.Remove(flow); });
		}

		public IEnumerable<Variable> GetInputVariables() {
			return GetParameters().Select(p => new Variable(p.Name, p.Type));
		}

		public IList<T> GetAll<T>() where T : IMicroflowObject {
			return GetAllMicroflowObjects(true).OfType<T>().ToList();
		}

		/// <summary>
		/// Clears all return value-expressions of all EndEvents
		/// </summary>
		public void ClearReturnValues() {
			GetAll<EndEvent>().ForEach(x => x.ReturnValue = null);
		}

		public List<IMicroflowObject> GetAllMicroflowObjects(bool includeContainers) {
			return ObjectCollectionStorage.GetAllMicroflowObjects(includeContainers);
		}

		/// <summary>
		/// Returns all looped activities in self
		/// By default the outermost activities are first in the list, e.g. sorted outside-in
		/// </summary>
		public List<LoopedActivity> GetAllNestedLoopedActivities(bool outsideIn) {
			List<LoopedActivity> result = new List<LoopedActivity>();
			GetAllNestedLoopedActivities(result, ObjectCollectionStorage, outsideIn);
			return result;
		}

		private static void GetAllNestedLoopedActivities(List<LoopedActivity> result, MicroflowObjectCollection collection, bool outsideIn) {
			foreach (IMicroflowObject microflowObject in collection.Objects) {
				LoopedActivity loopedActivity = microflowObject as LoopedActivity;
				if (loopedActivity != null) {
					if (outsideIn) {
						result.Add(loopedActivity);
					}
					// Each loop is added before its nested loops when outsideIn is set, else after
					// them. The outsideIn flag is handed to the loop for deeper levels.
					loopedActivity.GetAllNestedLoopedActivities(result, outsideIn);
					if (!outsideIn) {
						result.Add(loopedActivity);
					}
				}
			}
		}

		/// <summary>
		/// Returns the MicroflowObjectCollection which is found at given coordinates (location)
		/// </summary>
		/// <param name="location"></param>
		/// <param name="dragObj"></param>
		/// <returns></returns>
		public MicroflowObjectCollection FindCollectionAt(Location location, IMicroflowObject dragObj) {
			return FindCollectionAt(ObjectCollectionStorage, location, dragObj);
		}

		private static MicroflowObjectCollection FindCollectionAt(MicroflowObjectCollection collection, Location location, IMicroflowObject dragObj) {
			foreach (IMicroflowObject microflowObject in collection.Objects) {
				LoopedActivity loopedActivity = microflowObject as LoopedActivity;
				if (loopedActivity != null && !ReferenceEquals(loopedActivity, dragObj) && loopedActivity.GetBounds().Contains(location)) {
					// This descends into the first loop whose bounds hold the point, recursing to
					// the innermost one. The dragged object is skipped so a loop is never its own
					// drop target.
					return FindCollectionAt(loopedActivity.MicroflowObjectCollectionStorage, location, dragObj);
				}
			}
			return collection;
		}

		/// <param name="stepIntoCallCode">Code to execute before stepping into calls</param>
		/// <param name="code">Code to execute on every microflow object</param>
		public void ForeachObjectDo([CanBeNull]Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code) {
			ForeachObjectDo(stepIntoCallCode, code, new List<MicroflowBase>());
		}

		internal void ForeachObjectDo([CanBeNull]Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows) {
			// This document is recorded before its objects are walked, so the list holds every
			// microflow entered during this walk.
			visitedMicroflows.Add(this);
			ObjectCollectionStorage.ForeachObjectDo(stepIntoCallCode, code, visitedMicroflows);
		}

		public void InitParametersAndReturnType(IEnumerable<NameAndType> newParameters, DataType newReturnType) {
			int x = 100;
			foreach (NameAndType parameter in newParameters) {
				string name = this.GetProject().Settings.ModelerProjectSettings.LowerCaseMicroflowVariables ? parameter.Name.LowerCaseFirst() : parameter.Name;
				MicroflowParameter microflowParameter = new MicroflowParameter(ObjectCollection, new Location(x, 0), name, parameter.Type);
				ObjectCollection.AddMicroflowObject(microflowParameter);
				// Parameters are laid out left to right at y 0, spaced four widths apart. With
				// width 30 they land at x 100, 220 and 340.
				x += microflowParameter.Size.Width * 4;
			}
			// An unknown requested type is stored as Void.
			ReturnType = newReturnType.IsKnown ? newReturnType : DataType.Void;
			if (newReturnType.Kind == DataTypeKind.Boolean) {
				// This needs at least one end event, as Init creates, and sets the first one
				// found. It tests the requested type, so a Boolean return always gets "true" as
				// its value.
				GetAll<EndEvent>()[0].ReturnValue = MicroflowExpression.FromString("true");
			}
		}

		/// <summary>
		/// Executes operations on microflows that should run after model load before they can be used
		/// It's possible that the microflow is modified/memory storage updated as a result
		/// </summary>
		public virtual void Postprocess() {
			// Ensure variables are calculated
			new ScopeAlgorithm(this).CalculateScopeVariables();
		}

		/// <summary>
		/// Change all Flows to the given type (all sorts of Undo-handling and so on is done for you)
		/// </summary>
		public void ChangeAllFlowTypes(FlowLineType lineType) {
			// Any line type other than Straight is described as curved.
			LocalizableString description = lineType == FlowLineType.Straight ? "convert all flows to straight lines" : "convert all flows to curved lines";
			UndoManager.Do(this, description, () => {
				foreach (SequenceFlow sequenceFlow in GetSequenceFlows()) {
					sequenceFlow.ChangeFlowType(lineType);
				}
			});
		}

		public override void Check(IProblems problems) {
			base.Check(problems);

			// The return type kind must be one of the kinds the subclass allows.
			if (!GetAllowedReturnTypes().Contains(ReturnType.Kind)) { 
				problems.AddError(ProblemDescriptions.CE0103__RETURN_TYPE_SHOULD_BE_ONE_OF_FOLLOWING_TYPES(GetAllowedReturnTypes().Select(EnumUtil.GetCaption).CommasAnd(" or "))).At(this);
			}

			CheckSingleStartEvent(problems);

			bool variablesAreOkay = CheckVariables(problems);
			if (!variablesAreOkay) {  // don't check more problems because we cannot trust RuntimeSequenceFlows and GetAllMicroflowObjects()
				return;
			}

			// Only top-level objects are walked here, not objects inside loops.
			foreach (IMicroflowObject microflowObject in ObjectCollectionStorage.Objects) {
				bool isDisabled = microflowObject.IsDisabled();
				// Start events, parameters and annotations need no incoming flow. End events,
				// error events, annotations and parameters need no outgoing flow. Disabled objects
				// need neither.
				if (!(microflowObject is StartEvent || microflowObject is MicroflowParameter || microflowObject is Annotation) 
					&& !isDisabled
					&& microflowObject.GetIncomingSequenceFlows(true).Count == 0) {
					problems.AddError(ProblemDescriptions.CE0104__UNREACHABLE(Description.Type(microflowObject, false))).At(microflowObject);
				}
				if (!(microflowObject is EndEvent || microflowObject is ErrorEvent || microflowObject is Annotation || microflowObject is MicroflowParameter)
					&& !isDisabled
					&& microflowObject.GetOutgoingSequenceFlows(true, true).Count == 0) {
					problems.AddError(ProblemDescriptions.CE0105__CANNOT_BE_LAST_OBJECT_OF_FLOW_IT_SHOULD_END_WITH_END_EVENT(Description.Type(microflowObject, false))).At(microflowObject);
				}
				microflowObject.Check(problems);
			}

			foreach (Flow flow in Flows) {
				flow.Check(problems);
			}

			CheckMicroflowIsEmpty(problems);
		}

		protected void CheckSecuritySettings(IProblems problems, ISecuredDocument securedDocument, IList<ModuleRoleIdentifier> allowedRoleIds, IIdentifier identifier) {
			// Role requirements apply only from CheckEnabled upward. Validity of the chosen roles
			// is checked at every level.
			if (GetProject().Security.SecurityLevel >= SecurityLevel.CheckEnabled) {
				// A non-empty Url makes the microflow reachable from outside and forces at least
				// one allowed role.
				bool isReachableFromOutside = this is Microflow && !string.IsNullOrEmpty((this as Microflow).Url);
				bool isNeedingModuleRole = problems.IdsThatNeedModuleRoles.Contains(identifier) || isReachableFromOutside;
				bool hasAllowedRoleIds = allowedRoleIds.Any();

				if (isNeedingModuleRole && !hasAllowedRoleIds) {
					var extraExplanation = isReachableFromOutside ? Localizations.I18n("a URL, navigation, a page, a nanoflow or a published service") : Localizations.I18n("navigation, a page, a nanoflow or a published service");
					problems.AddError(ProblemDescriptions.CE0106__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED(Description.Type(this, true), extraExplanation)).At(this);
				}
				// This warns only for a Microflow that needs no role but has roles set, is not
				// marked used, and has no recorded usage of this document's identifier.
				if (this is Microflow && !isNeedingModuleRole && hasAllowedRoleIds && !MarkAsUsed && !problems.GetAllUsages().Any(u => u.Identifier.Equals(Identifier))) {
					problems.AddWarning(ProblemDescriptions.CW0114__ACCESSIBLE_THROUGH_SERVER_NOT_NECESSARY(Description.Type(this, false), identifier.ToString())).At(this);
				}
			}
			SecuredElementUtil.CheckAllowedRolesValid(securedDocument, problems);
		}

		private void CheckSingleStartEvent(IProblems problems) {
			IList<StartEvent> starts = GetAll<StartEvent>();
			if (starts.Count != 1) {
				IProblem problem = problems.AddError(ProblemDescriptions.CE0107__SHOULD_CONTAIN_SINGLE_START_EVENT(Description.Type(this, false).LowerCaseFirst()));
				// With no start event the error points at the document; with several, it points at
				// each start event.
				if (starts.Count == 0)
					problem.At(this);
				else
					problem.AtMany(starts);
			}
		}

		private void CheckMicroflowIsEmpty(IProblems problems) {
			// Warn if the microflow is empty
			var flows = ObjectCollectionStorage.Objects.ToList();
			// Only a document with exactly two top-level objects and one flow can get this
			// warning. The start and end may be in either order, but the flow must run from start
			// to end and the end must return nothing. Init builds exactly this layout. Note that
			// this local named flows holds objects, not flows.
			if (flows.Count == 2 && Flows.Count == 1 && (MicroflowDoesNothing(flows.ElementAt(0), flows.ElementAt(1), Flows[0]) || MicroflowDoesNothing(flows.ElementAt(1), flows.ElementAt(0), Flows[0]))) {
				problems.AddWarning(ProblemDescriptions.CW0010__MICROFLOW_DOES_NOT_DO_ANYTHING(Description.Type(this, false))).At(this);
			}
		}

		private static bool MicroflowDoesNothing(IMicroflowObject start, IMicroflowObject end, Flow flow) {
			return start is StartEvent && end is EndEvent && (end as EndEvent).ReturnValue == null && flow.Origin == start && flow.Destination == end;
		}

		private bool CheckVariables(IProblems problems) {
			var definedVariables = new Dictionary<string, IMicroflowObject>();
			// Stop on duplicate or reserved names, so the scope and unused checks below only ever
			// see a name map with one defining object per name.
			bool success = CheckForDuplicateVariables(problems, definedVariables);

			if (!success) {
				return false;
			}
			
			// This sets success to false on any use that is undefined or out of scope. The unused
			// and reserved-name checks still run, so every such problem is reported in one pass.
			HashSet<string> usedVariables = CheckWhetherUsedVariablesExistAndAreInScope(problems, definedVariables, ref success);
			
			CheckForUnusedVariables(problems, definedVariables, usedVariables);
			CheckForDisallowedVariables(problems, definedVariables);

			return success;
		}

		private void CheckForUnusedVariables(IProblems problems, Dictionary<string, IMicroflowObject> definedVariables, ICollection<string> usedVariables) {
			foreach (var (variableName, microflowObject) in definedVariables) {
				// Objects that are not action activities are always checked. Action activities are
				// checked only when the action exists and HasSideEffect is exactly false. A null
				// action gives null == false, which is false, so it is skipped.
				bool isCheckableAction = microflowObject is not ActionActivity actionActivity || actionActivity.Action?.HasSideEffect == false;
				if (isCheckableAction && !usedVariables.Contains(variableName)) {
					// This is non-null only when the defining object is an action activity whose
					// action is a microflow call. Only such calls get the quick fix of dropping
					// the return value.
					var callAction = (microflowObject as ActionActivity).Apply(aa => aa.Action) as MicroflowCallAction;
					IProblem problem = problems.AddWarning(ProblemDescriptions.CW0094__VARIABLE_NEVER_USED(variableName)).At(microflowObject);
					if (callAction != null) {
						problem.AddTasks((registry, _) => registry.RegisterAction(Localizations.I18n("Ignore {0} return value", Description.Type(this, true)), Result.Success<Action>(() => UndoManager.PropDo(callAction, "use return value", () => {
							callAction.UseReturnVariable = false;
						}))));
					}
					if (microflowObject is MicroflowParameter param) {
						problem.AddTasks((registry, _) => registry.RegisterAction(Localizations.I18n("Remove {0} parameter", Description.Type(this, true)), Result.Success<Action>(() => param.Delete(deleteAssociations: false))));
					}
				}
			}
		}

		private static void CheckForDisallowedVariables(IProblems problems, Dictionary<string, IMicroflowObject> definedVariables) {
			// The name "currentObject" is reserved even though it is not a predefined variable.
			// Comparison is exact, so "CurrentObject" is not caught here.
			foreach (var (variableName, microflowObject) in definedVariables.Where(pair => pair.Key == "currentObject")) {
				problems.AddError(ProblemDescriptions.CE0110__VARIABLE_NAME_RESERVED(variableName)).At(microflowObject);
			}
		}

		/// <summary>
		/// Checks whether variables that are being used are in scope.
		/// Also returns a set of all used variables.
		/// </summary>
		private HashSet<string> CheckWhetherUsedVariablesExistAndAreInScope(IProblems problems, Dictionary<string, IMicroflowObject> definedVariables, ref bool success) {
			var usedVariables = new HashSet<string>();
			// Disabled objects are skipped, so a variable used only by disabled objects still
			// counts as unused.
			foreach (IMicroflowObject microflowObject in GetAllMicroflowObjects(true).Where(mfo => !mfo.IsDisabled())) {
				if (microflowObject is not IUseVariableBase microflowObjectWithVariables) {
					continue;
				}
				List<string> usedVariablesOfObject = UseVariablesUtil.GetUsedVariables(microflowObjectWithVariables).ToList();
				usedVariables.AddRange(usedVariablesOfObject);
			
				foreach (string usedVariable in usedVariablesOfObject) {
					// The following will fetch all variables that are in scope at this current microflow object
					Variable var = microflowObject.FindScopeVariable(usedVariable);
					if (var != null) {
						continue; // this usage is correct
					}
					if (definedVariables.ContainsKey(usedVariable)) {
						problems.AddError(ProblemDescriptions.CE0108__VARIABLE_DEFINED_BUT_NOT_IN_SCOPE_AT_THIS_LOCATION(usedVariable)).At(microflowObject);
					} else {
						problems.AddError(ProblemDescriptions.CE0109__UNDEFINED_VARIABLE(usedVariable)).At(microflowObject);
					}
					success = false;
				}
			}
			return usedVariables;
		}

		private bool CheckForDuplicateVariables(IProblems problems, IDictionary<string, IMicroflowObject> definedVariables) {
			bool success = true;
			var predefinedNames = PredefinedVariables.Select(v => v.Name).ToSet();
			foreach (IMicroflowObject microflowObject in GetAllMicroflowObjects(true)) {
				VariableDefinition variableDefinition = microflowObject.GetVariableDefinition();
				// Disabled objects define nothing. The first enabled definer of a name is kept,
				// and every later one is reported as a duplicate.
				if (variableDefinition != null && !microflowObject.IsDisabled()) {
					// A reserved name is reported and never enters the map, so its uses are
					// resolved against the predefined variable instead.
					if (predefinedNames.Contains(variableDefinition.Name)) {
						problems.AddError(ProblemDescriptions.CE0110__VARIABLE_NAME_RESERVED(variableDefinition.Name)).At(microflowObject);
						success = false;
					} else if (!definedVariables.ContainsKey(variableDefinition.Name)) {
						definedVariables.Add(variableDefinition.Name, microflowObject);
					} else {
						problems.AddError(ProblemDescriptions.CE0111__DUPLICATE_VARIABLE_NAME(variableDefinition.Name)).At(microflowObject);
						success = false;
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Returns this document as its microflow base.
		/// </summary>
		public MicroflowBase GetMicroflow() {
			return this;
		}

		/// <returns>The parameters of the Microflow</returns>
		/// <remarks>Just for convenience</remarks>
		public IList<IMicroflowParameter> GetParameters() {
			// Parameters with an empty name or an unknown type are left out.
			return ObjectCollection.Objects.OfType<IMicroflowParameter>().Where(p => p.Name != "" && p.Type.IsKnown).ToList();
		}

		IEnumerable<ICallableDocumentParameter> ICallableDocument.GetParameters() {
			return GetParameters();
		}

		/// <summary>
		/// Adds to list of flows, no Undo-handling, use it on your own risk
		/// </summary>
		public void UnsafeAddFlow(Flow flow) {
			// Unlike AddFlow, this leaves the flow's Container as it is.
			flows.Add(flow);
		}

		/// <summary>
		/// Crop the given selection into a new microflow, leaving self unmodified
		/// </summary>
		public Microflow Crop(IList<IMicroflowObject> selection) {
			IEnumerable<Flow> flowsInSelection = GetFlowsInSelection(selection);
			// The temporary document lives in the same container, and the caller gets a replicated
			// copy of it.
			var tempMicroflow = new Microflow(Container, "MicroflowCrop") { ReturnType = ReturnType };
			foreach (IMicroflowObject mfo in selection) {
				tempMicroflow.ObjectCollectionStorage.UnsafeAdd(mfo);
			}
			// This adds to the list directly, bypassing AddFlow, so no undo step is recorded and
			// flow containers are left as they are.
			tempMicroflow.flows.AddRange(flowsInSelection);
			return Replicator.MakeCopy(tempMicroflow, tempMicroflow.Container, typeof(FolderBase));
		}

		/// <returns>The <see cref = "Flow"/>s that contain elements of the provided list</returns>
		public IEnumerable<Flow> GetFlowsInSelection(IList<IMicroflowObject> selection) {
			var selectedObjects = new List<IMicroflowObject>();
			foreach (IMicroflowObject microflowObject in selection) {
				selectedObjects.Add(microflowObject);
				// Objects inside a selected loop are included, so flows between them are kept.
				if (microflowObject is LoopedActivity loopedActivity) {
					selectedObjects.AddRange(loopedActivity.MicroflowObjectCollectionStorage.GetAllMicroflowObjects(true));
				}
			}
			var result = new List<Flow>();
			foreach (Flow flow in Flows) {
				// Only flows with both ends in the selection are kept. Flows crossing the
				// selection edge are dropped.
				if (selectedObjects.Contains(flow.Origin) && selectedObjects.Contains(flow.Destination)) {
					result.Add(flow);
				}
			}
			return result;
		}

		public void Clear() {
			UndoManager.Do(this, Localizations.I18n("clear {0}", Description.Type(this, true)), () => {
				flows.Clear();
				ObjectCollectionStorage.Clear();
			});
		}

		public string GetDefaultReturnName() {
			string name = "";
			// For an entity named Customer, an object return gives "Customer", a list gives
			// "CustomerList", and any other type gives "Variable".
			if (ReturnType.IsObject) {
				name = ReturnType.EntityId.Name;
			}
			else if (ReturnType.IsList) {
				name = ReturnType.EntityId.Name + "List";
			}
			else {
				name = "Variable";
			}
			return name;
		}

		public abstract ISet<Variable> PredefinedVariables { get; }

		public abstract IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, params DataType[] expectedTypes);

		public abstract IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc);
	}
}
