/*
 * Propagates a "stateful" mark through the objects of a microflow, using a shared
 * StatefulMicroflowContext that remembers which variables are stateful and which directed
 * associations were followed. Handle is the entry point: it dispatches on the object and its
 * action type and marks outputs that derive from already-stateful inputs. It also records
 * association traversals, flags a stateful return value and marks the flow unanalyzable for
 * certain actions. Every handler reads marks set by earlier calls, so a variable's producer must
 * be handled before its users for the mark to reach them.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Project;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Utility;
using System;
using System.Linq;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
	static internal class MicroflowObjectStateHandler
	{
		/// <summary>
		/// Actions without a case are ignored unless their type's namespace is an integration or
		/// document-template one, which makes the flow unanalyzable. The expression scan at the end
		/// runs for every object, including those no case matches.
		/// </summary>
		public static void Handle(IMicroflowObject obj, StatefulMicroflowContext context)
		{
			switch (obj)
			{
				case ActionActivity a:
					switch (a.Action)
					{
						case RetrieveAction retrieveAction:
							HandleRetrieveAction(retrieveAction, context);
							break;
						case CastAction castAction:
							// Resolves to the private CastAction overload below, not back to this
							// method.
							Handle(castAction, context);
							break;
						case RollbackAction rollbackAction:
							HandleRollbackAction(rollbackAction, context);
							break;
						case ChangeListAction changeListAction:
							HandleChangeListAction(changeListAction, context);
							break;
						case ListOperationAction listOperationAction:
							HandleListOperationAction(listOperationAction, context);
							break;
						case ChangeItemsAction changeOrCreateAction:
							HandleChangeOrCreateAction(changeOrCreateAction, context);
							break;
						case JavaActionCallAction codeCallAction:
							HandleJavaCallAction(codeCallAction, context);
							break;
						default:
							if (IsUnsupportedActions(obj))
							{
								context.MarkUnanalyzable();
							}
							break;
					}
					break;
				case LoopedActivity loopedActivity:
					HandleLoopedActivity(loopedActivity, context);
					break;
				case EndEvent endEvent:
					HandleEndEvent(endEvent, context);
					break;
			}
			HandleTraverseInExpression(obj, context);
		}

		private static void HandleRetrieveAction(RetrieveAction retrieveAction, StatefulMicroflowContext context)
		{
			// Only retrieves over an association inherit the mark; any other retrieve source
			// leaves the result unmarked.
			if (!(retrieveAction.RetrieveSource is AssociationRetrieveSource)) return;

			var target = (AssociationRetrieveSource)retrieveAction.RetrieveSource;
			if (!context.IsStateful(target.StartVariableName)) return;

			context.MarkStateful(retrieveAction.VariableName);

			// The association is recorded with the entity on the far side from the container
			// variable's entity, so for Order→Customer from an Order variable the Customer side is
			// stored.
			var association = target.AssociationId.Resolve(target);
			var fromEntity = target.Container.VariableDataType.EntityId.Resolve(target);
			var directedAssociation = new DirectedAssociation(association.OtherSide(fromEntity).Identifier, target.AssociationId);
			context.MarkFollowed(directedAssociation);
		}

		private static void HandleLoopedActivity(LoopedActivity loopedActivity, StatefulMicroflowContext context)
		{
			if (!(loopedActivity.LoopSource is IterableList)) return;
			var iterableList = (IterableList)loopedActivity.LoopSource;
			if (!context.IsStateful(iterableList.ListVariableName)) return;
			context.MarkStateful(iterableList.VariableName);
		}

		private static void Handle(CastAction castAction, StatefulMicroflowContext context)
		{
			// Expects the cast's activity to have one incoming flow whose origin is an inheritance
			// split; Single throws when there are zero or several incoming flows.
			var inheritanceSplit = castAction.Container.GetIncomingSequenceFlows().Single().Origin.Cast<InheritanceSplit>();
			if (context.IsStateful(inheritanceSplit.SplitVariableName))
			{
				context.MarkStateful(castAction.VariableName);
			}
		}

		private static void HandleChangeListAction(ChangeListAction changeListAction, StatefulMicroflowContext context)
		{
			// Only Add and Set put values into the list, so Remove or Clear never make a list
			// stateful.
			if (changeListAction.Type == ChangeListActionOperation.Add || changeListAction.Type == ChangeListActionOperation.Set)
			{
				if (changeListAction.Value.GetReferredVariables().Any(context.IsStateful))
				{
					context.MarkStateful(changeListAction.ChangeVariableName);
				}
			}
		}

		private static void HandleListOperationAction(ListOperationAction listOperationAction, StatefulMicroflowContext context)
		{
			if (context.IsStateful(listOperationAction.Operation.ListName))
			{
				// Results that are neither objects nor lists, such as aggregates, stay unmarked
				// even when the source list is stateful.
				if (listOperationAction.VariableDataType.IsObjectOrList)
				{
					context.MarkStateful(listOperationAction.VariableName);
				}
			}
		}

		private static void HandleChangeOrCreateAction(ChangeItemsAction changeOrCreateAction, StatefulMicroflowContext context)
		{
			// A change action names an existing variable; any other change-items action is treated
			// as a create action and uses its output variable.
			var variableName = (changeOrCreateAction as ChangeAction)?.ChangeVariableName ?? changeOrCreateAction.Cast<CreateChangeAction>().VariableName;
			// Setting an association member to a stateful value makes the changed or created
			// object stateful, even if it was not before.
			var isAssociationItemsStateful = changeOrCreateAction.Items
			                                                     .Where(i => i.AssociationId != null)
			                                                     .Any(i => i.Value.FindVariablesReturned().Any(context.IsStateful));
			if (!(context.IsStateful(variableName) || isAssociationItemsStateful))
			{
				return;
			}

			context.MarkStateful(variableName);
			// Only associations owned by both sides get both directions recorded; other owner
			// kinds add nothing here.
			changeOrCreateAction.Items
			                    .SelectNotNull(i => i.AssociationId?.Resolve(changeOrCreateAction))
			                    .Where(ass => ass.Owner == AssociationOwner.Both)
			                    .ForEach(ass =>
			                    {
				                    context.MarkFollowed(new DirectedAssociation(ass.ChildEntity.Identifier, ass.Identifier));
				                    context.MarkFollowed(new DirectedAssociation(ass.Parent.Identifier, ass.Identifier));
			                    });
		}

		private static void HandleRollbackAction(RollbackAction rollbackAction, StatefulMicroflowContext context)
		{
			var variableName = rollbackAction.RollbackVariableName;
			// Resolves to null when the variable is not in scope or has no entity type, which
			// leaves an empty association list.
			var entity = rollbackAction.ScopeVariables.FirstOrDefault(v => v.Name == variableName)?.DataType.EntityId?.Resolve(rollbackAction);
			// Only reference-set associations are collected, from both directions and across
			// units.
			var associations = entity?.GetAssociations(allowCrossUnit: true, direction: AssociationDirection.Both, allowedType: AllowedAssociationType.ReferenceSet) ?? Enumerable.Empty<IAssociation>();

			if (!context.IsStateful(variableName))
			{
				return;
			}

			// Each association is recorded from both its child and its parent side.
			associations.ForEach(ass =>
			{
				context.MarkFollowed(new DirectedAssociation(ass.ChildEntity.Identifier, ass.Identifier));
				context.MarkFollowed(new DirectedAssociation(ass.Parent.Identifier, ass.Identifier));
			});
		}

		private static void HandleEndEvent(EndEvent endEvent, StatefulMicroflowContext context)
		{
			// Flows returning neither an object nor a list cannot return state, so their end
			// events are skipped.
			if (!endEvent.GetMicroflow().ReturnType.IsObjectOrList)
			{
				return;
			}
			var variablesReturned = endEvent.ReturnValue.FindVariablesReturned();
			// One stateful returned variable is enough to mark the whole result stateful.
			if (variablesReturned.Any(context.IsStateful))
			{
				context.ResultIsStateful = true;
			}
		}

		private static void HandleJavaCallAction(JavaActionCallAction codeCallAction, StatefulMicroflowContext context)
		{
			// Pairs each mapped parameter's resolved type with its value expression; Item2 below
			// is that value.
			var parameterTypeValues = codeCallAction.ParameterMappings
			    .Select(p => (type: p.ParameterId.Resolve(codeCallAction).Type.GetMxType(), p.Value));
			
			// Only values passed to object, list or parameterized-entity parameters count; scalar
			// arguments are ignored.
			var usedVariables = parameterTypeValues
			    .Where(t => t.type is ParameterizedEntityType || t.type.ToDataType().IsObjectOrList)
			    .SelectMany(t => t.Item2.GetUsedVariables());

			if (usedVariables.Any(context.IsStateful))
			{
				context.MarkUnanalyzable();
			}
		}

		private static bool IsUnsupportedActions(IMicroflowObject obj)
		{
			var actionActivity = obj as ActionActivity;
			if (actionActivity == null)
			{
				return false;
			}
			
			var action = actionActivity.Action;
			if (action == null)
			{
				return false;
			}

			// Classifies by the namespace prefix of the action's runtime type name.
			var fullName = action.GetType().FullName;
			return fullName.StartsWith("Zenranix.Modeler.Integration") || fullName.StartsWith("Zenranix.Modeler.DocumentTemplates");
		}

		private static void HandleTraverseInExpression(IDocumentObject obj, StatefulMicroflowContext context)
		{
			// Finds every variable reference in the object's expressions that names a stateful
			// variable, then records each association it traverses, resolved in that expression's
			// context.
			obj.GetAllExpressions()
				.SelectMany(exprCall => exprCall.Item2.GetAllExprs<VariableExpr>(),
							(exprCall, variableExpr) => new{ exprCall, variableExpr })
				.Where(b => context.IsStateful(b.variableExpr.VariableName))
				.SelectMany(b => b.variableExpr.FindTraversedAssociations(b.exprCall.Item2.Context), (b, assoc) => new DirectedAssociation(assoc.Item1, assoc.Item2))
				.ForEach(context.MarkFollowed);
		}

	}
}
