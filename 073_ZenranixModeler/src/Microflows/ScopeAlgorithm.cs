/*
 * Computes which variables are in scope at each object of a microflow, and flags sequence flows
 * that cross between normal and error-handling paths. CalculateScopeVariables first clears all
 * scope lists and indexes sequence flows by origin and destination. It then runs a depth-first
 * pass that records each object's predecessors and successors while leaving out cycle-closing
 * edges. A second walk starts at objects without incoming flows and passes scope lists along the
 * recorded edges. It finalises an object only once every recorded predecessor has delivered its
 * scope, then intersects those scopes. Error flags on flows are gathered during that walk and
 * turned into conflicts at the end.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows
{
	public class ScopeAlgorithm
	{
		/// <summary>
		/// Depth-first search colouring: White means not yet visited, Gray means on the current
		/// recursion path, and Black means finished.
		/// </summary>
		private enum DfsColor
		{
			White,
			Gray,
			Black
		}

		/// <summary>
		/// Per-flow flags collected during the scope walk; FlowConflict derives the flow's conflict
		/// from them.
		/// </summary>
		private class SequenceFlowInfo
		{
			public bool ErrorDestination
			{
				get;
				set;
			}

			public bool ErrorSource
			{
				get;
				set;
			}

			public bool DidRollback
			{
				get;
				set;
			}

			public bool Mark
			{
				get;
				set;
			}

			public FlowConflict FlowConflict
			{
				get
				{
					FlowConflict result = FlowConflict.None;
					// The flow leaves normal flow, leads toward an error event, and enters an
					// error event or exclusive merge, so it is a normal-to-error conflict.
					if (!ErrorSource && ErrorDestination && Mark)
					{
						result = FlowConflict.NormalFlowToErrorFlow;
					}
					// The flow is on an error path whose handling rolled back, it doesn't lead to
					// an error event, and it enters a marked object, so it is an error-to-normal
					// conflict. The two cases need opposite ErrorSource values and cannot both
					// hold.
					if (ErrorSource && DidRollback && !ErrorDestination && Mark)
					{
						result = FlowConflict.ErrorFlowToNormalFlow;
					}
					return result;
				}
			}
		}

		/// <summary>
		/// Working data for one object: its DFS colour, the forward edges kept by the DFS, and one
		/// scope list for each predecessor that has arrived.
		/// </summary>
		private class ObjectScopeInfo
		{
			private readonly IHasContext context;

			private DfsColor color;

			private readonly System.Collections.Generic.List<IMicroflowObject> previousObjects;

			private readonly System.Collections.Generic.List<NextObject> nextObjects;

			private readonly System.Collections.Generic.List<System.Collections.Generic.List<Variable>> scopes;

			public DfsColor Color
			{
				get
				{
					return color;
				}
				set
				{
					color = value;
				}
			}

			public System.Collections.Generic.List<IMicroflowObject> PreviousObjects
			{
				get
				{
					return previousObjects;
				}
			}

			public System.Collections.Generic.List<NextObject> NextObjects
			{
				get
				{
					return nextObjects;
				}
			}

			public System.Collections.Generic.List<System.Collections.Generic.List<Variable>> Scopes
			{
				get
				{
					return scopes;
				}
			}

			public ObjectScopeInfo(IHasContext context)
			{
				this.context = context;
				color = DfsColor.White;
				previousObjects = new System.Collections.Generic.List<IMicroflowObject>();
				nextObjects = new System.Collections.Generic.List<NextObject>();
				scopes = new System.Collections.Generic.List<System.Collections.Generic.List<Variable>>();
			}

			/// <summary>
			/// Merges the predecessor scopes. A variable survives only if every scope has one with
			/// the same name. Object variables with differing entity types are widened to their
			/// common generalization, or dropped if there is none. Example: scopes {a:Customer, b}
			/// and {a:Employee} give a typed as their common generalization if one exists, and b is
			/// dropped. Callers add a scope before calling, so scopes[0] exists.
			/// </summary>
			public System.Collections.Generic.List<Variable> DetermineScope()
			{
				if (scopes.Count == 1)
				{
					// With a single predecessor the delivered list itself is returned.
					return scopes[0];
				}
				System.Collections.Generic.List<Variable> list = new System.Collections.Generic.List<Variable>();
				System.Collections.Generic.List<Variable> list2 = scopes[0];
				foreach (Variable v in list2)
				{
					// A new Variable is built so that widening its type leaves the first scope's
					// variable untouched.
					Variable variable = new Variable(v.Name, v.DataType, true);
					for (int i = 1; i < scopes.Count; i++)
					{
						Variable variable2 = scopes[i].Find((Variable v2) => v2.Name == v.Name);
						if (variable2 == null)
						{
							variable = null;
							break;
						}
						// Only object types are reconciled, and against the type widened so far,
						// so the widening builds up across three or more scopes. Same-named
						// non-object variables keep the first scope's type.
						if (variable.DataType.IsObject && !variable.DataType.Equals(variable2.DataType))
						{
							IEntity entity = Entity.CommonGeneralization(IdentifierUtil.Resolve<IEntity>(variable.DataType.EntityId, context), IdentifierUtil.Resolve<IEntity>(variable2.DataType.EntityId, context));
							if (entity != null)
							{
								variable.DataType = DataType.Object(entity);
							}
							else
							{
								variable = null;
								break;
							}
						}
					}
					if (variable != null)
					{
						list.Add(variable);
					}
				}
				return list;
			}
		}

		/// <summary>
		/// A successor recorded by the DFS. IsCustomErrorHandler tells whether the connecting flow
		/// is an error handler, which decides the scope that successor receives.
		/// </summary>
		private class NextObject
		{
			private readonly IMicroflowObject obj;

			private readonly bool isCustomErrorHandler;

			public IMicroflowObject Object
			{
				get
				{
					return obj;
				}
			}

			public bool IsCustomErrorHandler
			{
				get
				{
					return isCustomErrorHandler;
				}
			}

			public NextObject(IMicroflowObject obj, bool isCustomErrorHandler)
			{
				this.obj = obj;
				this.isCustomErrorHandler = isCustomErrorHandler;
			}
		}

		private readonly MicroflowBase microflow;

		/// <summary>
		/// Flows keyed by destination, filled by CollectSequenceFlows; GetSequenceFlows adds an
		/// empty list the first time an object without flows is looked up.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<IMicroflowObject, System.Collections.Generic.List<SequenceFlow>> incomingFlows;

		private readonly System.Collections.Generic.Dictionary<IMicroflowObject, System.Collections.Generic.List<SequenceFlow>> outgoingFlows;

		/// <summary>
		/// One flag record per sequence flow, created in CollectSequenceFlows and turned into
		/// conflicts at the end of CalculateScopeVariables.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<SequenceFlow, SequenceFlowInfo> flowInfos;

		internal ScopeAlgorithm(MicroflowBase microflow)
		{
			this.microflow = microflow;
			incomingFlows = new System.Collections.Generic.Dictionary<IMicroflowObject, System.Collections.Generic.List<SequenceFlow>>();
			outgoingFlows = new System.Collections.Generic.Dictionary<IMicroflowObject, System.Collections.Generic.List<SequenceFlow>>();
			flowInfos = new System.Collections.Generic.Dictionary<SequenceFlow, SequenceFlowInfo>();
		}

		/// <summary>
		/// Recomputes the scope after obj from its stored ScopeVariables, so the result reflects
		/// the last run of CalculateScopeVariables.
		/// </summary>
		public static System.Collections.Generic.List<Variable> CalculateOutgoingScopeVariables(IMicroflowObject obj)
		{
			VariableDefinition variableDefinition = VariableSourceUtil.GetVariableDefinition(obj);
			System.Collections.Generic.List<Variable> scopeVariables = obj.ScopeVariables;
			return CalculateOutgoingScope(obj, scopeVariables, variableDefinition);
		}

		/// <summary>
		/// Scope given to a custom error handler: the outgoing scope minus the variable that obj
		/// defines. Example: obj sees {a} and defines b, so the normal scope is {a,b} and the
		/// error-handler scope is {a}.
		/// </summary>
		public static System.Collections.Generic.List<Variable> CalculateOutgoingErrorHandlerScope(IMicroflowObject obj)
		{
			VariableDefinition variableDefinition = VariableSourceUtil.GetVariableDefinition(obj);
			System.Collections.Generic.List<Variable> scopeVariables = obj.ScopeVariables;
			return CalculateOutgoingErrorHandlerScope(CalculateOutgoingScope(obj, scopeVariables, variableDefinition), variableDefinition);
		}

		private static System.Collections.Generic.List<Variable> CalculateOutgoingErrorHandlerScope(System.Collections.Generic.List<Variable> outgoingScope, VariableDefinition definition)
		{
			System.Collections.Generic.List<Variable> list = new System.Collections.Generic.List<Variable>(outgoingScope);
			if (definition != null)
			{
				list.RemoveAll((Variable scopeVariable) => scopeVariable.Name == definition.Name);
			}
			return list;
		}

		/// <summary>
		/// Loops add nothing here, because their loop variable only enters the inner collection. A
		/// delete action removes the deleted variable's name and defines nothing, and an empty name
		/// removes nothing. Any other object appends the variable it defines. Example: {a,b} after
		/// deleting b gives {a}; after an action defining c it gives {a,b,c}.
		/// </summary>
		private static System.Collections.Generic.List<Variable> CalculateOutgoingScope(IMicroflowObject obj, System.Collections.Generic.List<Variable> actualScope, VariableDefinition definition)
		{
			System.Collections.Generic.List<Variable> list = new System.Collections.Generic.List<Variable>(actualScope);
			if (!(obj is LoopedActivity))
			{
				if (obj is ActionActivity actionActivity)
				{
					Zenranix.Modeler.Microflows.Actions.MicroflowAction action = actionActivity.Action;
					if (action is DeleteAction deleteAction)
					{
						if (deleteAction.DeleteVariableName != "")
						{
							list.RemoveAll((Variable variable) => variable.Name == deleteAction.DeleteVariableName);
						}
						return list;
					}
				}
				if (definition != null)
				{
					list.Add(new Variable(definition.Name, definition.DataType, true));
				}
			}
			return list;
		}

		/// <summary>
		/// Order matters here. Scopes are cleared first because the walk appends to them. Flows
		/// must be indexed before the DFS reads them. Conflicts are set only after the walk has
		/// filled every flow's flags. The starting scope is the predefined variables followed by
		/// the input variables.
		/// </summary>
		public void CalculateScopeVariables()
		{
			microflow.ForeachObjectDo(null, delegate(IMicroflowObject obj)
			{
				obj.ScopeVariables.Clear();
			});
			CollectSequenceFlows();
			System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo> dictionary = CollectObjectScopeInformation();
			System.Collections.Generic.List<Variable> currentScope = microflow.PredefinedVariables.Concat(microflow.GetInputVariables()).ToList();
			CalculateScopeVariables(microflow.ObjectCollection, dictionary, currentScope);
			foreach (System.Collections.Generic.KeyValuePair<SequenceFlow, SequenceFlowInfo> item in flowInfos)
			{
				item.Key.SetConflict(item.Value.FlowConflict);
			}
		}

		private void CollectSequenceFlows()
		{
			foreach (SequenceFlow item in microflow.Flows.OfType<SequenceFlow>())
			{
				item.SetConflict(FlowConflict.None);
				flowInfos[item] = new SequenceFlowInfo();
				GetSequenceFlows(incomingFlows, item.Destination).Add(item);
				GetSequenceFlows(outgoingFlows, item.Origin).Add(item);
			}
		}

		private System.Collections.Generic.List<SequenceFlow> GetSequenceFlows(System.Collections.Generic.Dictionary<IMicroflowObject, System.Collections.Generic.List<SequenceFlow>> dict, IMicroflowObject obj)
		{
			if (!dict.ContainsKey(obj))
			{
				dict.Add(obj, new System.Collections.Generic.List<SequenceFlow>());
			}
			return dict[obj];
		}

		/// <summary>
		/// Creates an info entry for every object that GetAllMicroflowObjects(true) returns, nested
		/// loop contents among them, before the DFS indexes into the dictionary.
		/// </summary>
		private System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo> CollectObjectScopeInformation()
		{
			System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo> dictionary = new System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo>();
			foreach (IMicroflowObject allMicroflowObject in microflow.GetAllMicroflowObjects(true))
			{
				dictionary.Add(allMicroflowObject, new ObjectScopeInfo(microflow));
			}
			CollectObjectScopeInformation(microflow.ObjectCollection, dictionary);
			return dictionary;
		}

		/// <summary>
		/// Roots are objects with no incoming flow; loop collections are scanned the same way when
		/// the DFS reaches their loop.
		/// </summary>
		private void CollectObjectScopeInformation(IMicroflowObjectCollection collection, System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo> infos)
		{
			foreach (IMicroflowObject @object in collection.Objects)
			{
				if (GetSequenceFlows(incomingFlows, @object).Count == 0)
				{
					CollectObjectScopeInformation(@object, infos);
				}
			}
		}

		/// <summary>
		/// Depth-first pass that records forward edges. A flow into a Gray object closes a cycle
		/// and is left out, so the later walk neither loops nor waits for that predecessor. Flows
		/// into White or Black objects are recorded, which gives merges several predecessors. A
		/// loop's body is explored after its successors, while the loop is still Gray.
		/// </summary>
		private void CollectObjectScopeInformation(IMicroflowObject obj, System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo> infos)
		{
			ObjectScopeInfo objectScopeInfo = infos[obj];
			objectScopeInfo.Color = DfsColor.Gray;
			foreach (SequenceFlow sequenceFlow in GetSequenceFlows(outgoingFlows, obj))
			{
				ObjectScopeInfo objectScopeInfo2 = infos[sequenceFlow.Destination];
				if (objectScopeInfo2.Color != DfsColor.Gray)
				{
					infos[obj].NextObjects.Add(new NextObject(sequenceFlow.Destination, sequenceFlow.IsErrorHandler()));
					infos[sequenceFlow.Destination].PreviousObjects.Add(obj);
					if (objectScopeInfo2.Color == DfsColor.White)
					{
						CollectObjectScopeInformation(sequenceFlow.Destination, infos);
					}
				}
			}
			LoopedActivity loopedActivity = obj as LoopedActivity;
			if (loopedActivity != null)
			{
				CollectObjectScopeInformation(loopedActivity.ObjectCollection, infos);
			}
			objectScopeInfo.Color = DfsColor.Black;
		}

		private void CalculateScopeVariables(IMicroflowObjectCollection collection, System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo> infos, System.Collections.Generic.List<Variable> currentScope)
		{
			foreach (IMicroflowObject @object in collection.Objects)
			{
				if (GetSequenceFlows(incomingFlows, @object).Count == 0)
				{
					CalculateScopeVariables(@object, infos, currentScope);
				}
			}
		}

		/// <summary>
		/// Delivers incomingScope to obj. Each arriving predecessor adds one scope, and processing
		/// continues only once the number of scopes reaches the number of recorded predecessors.
		/// Example: a merge with two predecessors returns on the first arrival and is finalised on
		/// the second. Roots have no predecessors, so they proceed on the first call.
		/// </summary>
		private void CalculateScopeVariables(IMicroflowObject obj, System.Collections.Generic.Dictionary<IMicroflowObject, ObjectScopeInfo> infos, System.Collections.Generic.IEnumerable<Variable> incomingScope)
		{
			ObjectScopeInfo objectScopeInfo = infos[obj];
			objectScopeInfo.Scopes.Add(new System.Collections.Generic.List<Variable>(incomingScope));
			if (objectScopeInfo.PreviousObjects.Count > objectScopeInfo.Scopes.Count)
			{
				return;
			}
			System.Collections.Generic.List<Variable> list = objectScopeInfo.DetermineScope();
			obj.ScopeVariables.AddRange(list);
			LoopedActivity loopedActivity = obj as LoopedActivity;
			if (loopedActivity != null)
			{
				// The loop body's scope is the loop's own scope, plus the loop variable when the
				// loop source is an IterableList that creates one. It is computed before the
				// loop's successors are visited.
				System.Collections.Generic.List<Variable> list2 = new System.Collections.Generic.List<Variable>(list);
				IterableList iterableList = loopedActivity.LoopSource as IterableList;
				Variable item = ((iterableList != null) ? iterableList.CreateLoopVariable() : null);
				if (item != null)
				{
					list2.Add(item);
				}
				CalculateScopeVariables(loopedActivity.ObjectCollection, infos, list2);
			}
			// Normal successors get outgoingScope; custom error-handler successors get
			// currentScope, which lacks the variable that obj defines.
			VariableDefinition variableDefinition = VariableSourceUtil.GetVariableDefinition(obj);
			System.Collections.Generic.List<Variable> outgoingScope = CalculateOutgoingScope(obj, list, variableDefinition);
			System.Collections.Generic.List<Variable> currentScope = CalculateOutgoingErrorHandlerScope(outgoingScope, variableDefinition);
			// Error sources are set and pushed forward before the successors are visited, so each
			// successor's ForwardPropagateErrorSources can see them. Back-propagation runs after,
			// once the successors have flagged their flows into error events.
			DetermineErrorDestinations(obj);
			DetermineErrorSources(obj);
			ForwardPropagateErrorSources(obj);
			foreach (NextObject nextObject in objectScopeInfo.NextObjects)
			{
				CalculateScopeVariables(nextObject.Object, infos, nextObject.IsCustomErrorHandler ? currentScope : outgoingScope);
			}
			BackPropagateErrorDestinations(obj);
			MarkConflictFlows(obj);
		}

		/// <summary>
		/// Every flow entering an error event is an error destination.
		/// </summary>
		private void DetermineErrorDestinations(IMicroflowObject obj)
		{
			if (obj is ErrorEvent)
			{
				foreach (SequenceFlow incomingFlow in incomingFlows[obj])
				{
					flowInfos[incomingFlow].ErrorDestination = true;
				}
			}
		}

		/// <summary>
		/// Error-handler flows leaving an object that throws a custom error become error sources.
		/// DidRollback is true for every handling type except CustomWithoutRollBack.
		/// </summary>
		private void DetermineErrorSources(IMicroflowObject obj)
		{
			if (obj is ICanThrowError canThrowError && canThrowError.ThrowsCustomError)
			{
				foreach (SequenceFlow item in outgoingFlows[obj].Where((SequenceFlow f) => f.IsErrorHandler()))
				{
					flowInfos[item].ErrorSource = true;
					flowInfos[item].DidRollback = canThrowError.ErrorHandlingType != ErrorHandlingType.CustomWithoutRollBack;
				}
			}
		}

		/// <summary>
		/// If any incoming flow is an error source, every outgoing flow becomes one too. Its
		/// DidRollback is ORed with that of the first error-source flow found.
		/// </summary>
		private void ForwardPropagateErrorSources(IMicroflowObject obj)
		{
			SequenceFlow sequenceFlow = incomingFlows[obj].FirstOrDefault((SequenceFlow f) => flowInfos[f].ErrorSource);
			if (sequenceFlow != null)
			{
				foreach (SequenceFlow item in outgoingFlows[obj])
				{
					flowInfos[item].ErrorSource = true;
					flowInfos[item].DidRollback = (flowInfos[item].DidRollback || flowInfos[sequenceFlow].DidRollback);
				}
			}
		}

		/// <summary>
		/// If a non-error-handler outgoing flow leads toward an error event, each incoming flow not
		/// yet flagged is flagged, and the check repeats at that flow's origin. Skipping flows
		/// already flagged ends the recursion on cycles.
		/// </summary>
		private void BackPropagateErrorDestinations(IMicroflowObject obj)
		{
			if (outgoingFlows[obj].Any((SequenceFlow f) => !f.IsErrorHandler() && flowInfos[f].ErrorDestination))
			{
				foreach (SequenceFlow incomingFlow in incomingFlows[obj].Where((SequenceFlow f) => !flowInfos[f].ErrorDestination))
				{
					flowInfos[incomingFlow].ErrorDestination = true;
					BackPropagateErrorDestinations(incomingFlow.Origin);
				}
			}
		}

		/// <summary>
		/// Only flows into error events and exclusive merges are marked, so only they can become
		/// conflicts.
		/// </summary>
		private void MarkConflictFlows(IMicroflowObject obj)
		{
			if (obj is ErrorEvent || obj is ExclusiveMerge)
			{
				foreach (SequenceFlow incomingFlow in incomingFlows[obj])
				{
					flowInfos[incomingFlow].Mark = true;
				}
			}
		}
	}
}
