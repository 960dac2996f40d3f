/*
 * Propagates a "stateful" mark through a microflow's variables and records which directed
 * associations are followed from stateful objects or named in queries and mappings. Handle is the
 * entry point for one microflow object: it dispatches on the activity or action kind, where most
 * branches mark an output variable stateful when an input already is, and then always scans the
 * object's expressions and XPath constraints for association traversals. All results go into the
 * StatefulMicroflowContext passed in: stateful variable names, followed DirectedAssociations, the
 * ResultIsStateful flag and the unanalyzable mark. Because each mark depends on marks made
 * earlier, the outcome depends on the order in which the caller passes objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;
using Zenranix.Modeler.WebUI.MicroflowAnalyzer.Util;
using Zenranix.Modeler.WebUI.Util;
using static Zenranix.Modeler.WebUI.Export.Util.MicroflowExpressionExtensions;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.JavaActions.CallActions;
using MicroflowVariableExpr = Zenranix.Modeler.Microflows.Expressions.VariableExpr;
using XPathVariableExpr = Zenranix.Modeler.XPathConstraints.VariableExpr;
using XPathFunctionCallExpr = Zenranix.Modeler.XPathConstraints.FunctionCallExpr;
using AssociationStep = Zenranix.Modeler.XPathConstraints.AssociationStep;
using EntityStep = Zenranix.Modeler.XPathConstraints.EntityStep;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer {

    /// <summary>
    /// Base on the object type found in the microflow, we will need to mark some variable(s) as stateful.
    /// Then uses association traversal to determine if the variable being accessed is owned of by the
    /// current item being looked at.
    /// </summary>
    internal static class MicroflowObjectStateHandler {

        /// <summary>
        /// Switch cases match top-down, so an action that is one of the listed types is handled by
        /// its own case even if it also implements IMicroflowStateHandling; only otherwise
        /// unmatched actions reach the interface case and then the namespace check.
        /// </summary>
        public static void Handle(IMicroflowObject obj, StatefulMicroflowContext context) {
            switch (obj) {
                case ActionActivity actionActivity:
                    switch (actionActivity.Action) {
                        case RetrieveAction retrieveAction:
                            HandleRetrieveAction(retrieveAction, context);
                            break;
                        case CastAction castAction:
                            Handle(castAction, context);
                            break;
                        case RollbackAction rollbackAction:
                            Handle(context, rollbackAction, rollbackAction.RollbackVariableName);
                            break;
                        case CommitAction commitAction:
                            Handle(context, commitAction, commitAction.CommitVariableName);
                            break;
                        case DeleteAction deleteAction:
                            Handle(context, deleteAction, deleteAction.DeleteVariableName);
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
                        case RestCallAction restCallAction:
                            HandleRestCallAction(restCallAction, context);
                            break;
                        case IMicroflowStateHandling stateHandling:
                            stateHandling.DetermineStateHandling(context);
                            break;
                        default:
                            // Reached only for actions matched by no case above;
                            // IsUnsupportedActions decides by type name, so an action matched by
                            // no case and outside the checked namespaces is ignored silently.
                            if (IsUnsupportedActions(obj)) {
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
            // These two scans run for every object, including ones that matched no case, such as
            // splits or start events, because any object may hold expressions or XPath
            // constraints.
            HandleTraverseInExpression(obj, context);
            HandleReverseTraverseInXPath(obj, context);
        }

        private static void HandleRestCallAction(RestCallAction restCallAction, StatefulMicroflowContext context) {
            // The output becomes stateful only when the result is stored in a variable and at
            // least one variable used by the call is already stateful.
            if (restCallAction.ResultHandling.StoreInVariable && restCallAction.GetUsedVariables().Any(context.IsStateful)) {
                context.MarkStateful(restCallAction.VariableName);
            }
            // With mapping-based request handling, every association reached in the mapping tree
            // is marked followed in both directions, whether or not any variable is stateful.
            if (restCallAction.RequestHandling is MappingRequestHandling mappingRequestHandling) {
                var mappingElements = mappingRequestHandling.Mapping.RootMappingElements;
                List<IAssociation> associations = new List<IAssociation>();
                // The list is filled without duplicates by CollectMappingAssociations, so each
                // association is marked once per direction.
                foreach (var mappingElement in mappingElements) {
                    CollectMappingAssociations(mappingElement, associations);
                }
                foreach (var association in associations) {
                    // Mark the child pointing to parent association as followed
                    context.MarkFollowed(new DirectedAssociation(association.ChildEntity.Identifier, association.Identifier));
                    // Mark the parent pointing to child association as followed
                    context.MarkFollowed(new DirectedAssociation(association.Parent.Identifier, association.Identifier));
                }
            }
        }

        private static void HandleRetrieveAction(RetrieveAction retrieveAction, StatefulMicroflowContext context) {
            // Only retrieves over an association propagate state; a database retrieve adds no
            // marks.
            if (retrieveAction.RetrieveSource is AssociationRetrieveSource associationRetrieveSource) {
                if (context.IsStateful(associationRetrieveSource.StartVariableName)) {
                    context.MarkStateful(retrieveAction.VariableName);
                    var association = associationRetrieveSource.AssociationId.Resolve(associationRetrieveSource);
                    var entity = associationRetrieveSource.Container.VariableDataType.EntityId.Resolve(associationRetrieveSource);
                    // The direction starts from the side opposite the result entity; for example,
                    // retrieving Orders from a stateful $Customer over Order_Customer gives result
                    // entity Order, so the followed pair is (Customer, Order_Customer).
                    DirectedAssociation directedAssociation = new(association.OtherSide(entity).Identifier, associationRetrieveSource.AssociationId);
                    context.MarkFollowed(directedAssociation);
                }
            }
        }

        private static void HandleLoopedActivity(LoopedActivity loopedActivity, StatefulMicroflowContext context) {
            // Only list iteration carries state into the loop variable; other loop sources leave
            // marks unchanged.
            if (loopedActivity.LoopSource is IterableList iterableList) {
                if (context.IsStateful(iterableList.ListVariableName)) {
                    context.MarkStateful(iterableList.VariableName);
                }
            }
        }

        private static void Handle(CastAction castAction, StatefulMicroflowContext context) {
            // Single throws unless the cast action has exactly one incoming flow, and its origin
            // is taken to be the inheritance split whose variable is being cast.
            var inheritanceSplit = castAction.Container.GetIncomingSequenceFlows().Single().Origin.Cast<InheritanceSplit>();
            if (context.IsStateful(inheritanceSplit.SplitVariableName)) {
                context.MarkStateful(castAction.VariableName);
            }
            // By stateful semantics, if split variable itself is stateful. The output variable should also be stateful.
        }

        private static void HandleChangeListAction(ChangeListAction changeListAction, StatefulMicroflowContext context) {
            // Only Add, Remove and Set can bring stateful members into the list; other list changes
            // leave its state as it is.
            if (changeListAction.Type == ChangeListActionOperation.Add || changeListAction.Type == ChangeListActionOperation.Remove || changeListAction.Type == ChangeListActionOperation.Set) {
                // "Add", "Remove" or "Set" action
                // any stateful variable on the right hand side considered stateful member/list added to the list
                if (changeListAction.Value.GetReferredVariables().Any(context.IsStateful)) {
                    context.MarkStateful(changeListAction.ChangeVariableName);
                }
            }
        }

        private static void HandleListOperationAction(ListOperationAction listOperationAction, StatefulMicroflowContext context) {
            // For example, Head on a stateful list yields an object and is marked, while a count
            // yields a number and is not.
            if (context.IsStateful(listOperationAction.Operation.ListName)) {
                // operation on stateful list
                // mark output variable stateful if the result is an object
                if (listOperationAction.VariableDataType.IsObjectOrList) {
                    context.MarkStateful(listOperationAction.VariableName);
                }
            }
        }

        private static void HandleChangeOrCreateAction(ChangeItemsAction changeOrCreateAction, StatefulMicroflowContext context) {
            // A ChangeAction supplies its changed variable; any other ChangeItemsAction is treated
            // as a CreateChangeAction and supplies its new variable.
            var closingVariableName = (changeOrCreateAction as ChangeAction)?.ChangeVariableName ??
                changeOrCreateAction.Cast<CreateChangeAction>().VariableName;
            // Evaluate the new value on the action item
            var hasPartialStateFul = changeOrCreateAction.Items.Where(i => i.AssociationId != null)
                .Any(i => i.Value.FindVariablesReturned().Any(context.IsStateful));
            // Only association items count towards hasPartialStateFul: assigning a stateful object
            // to an attribute expression does not make the target stateful.
            if (context.IsStateful(closingVariableName) || hasPartialStateFul) {
                context.MarkStateful(closingVariableName);
                // Then try to mark associations that an member got assigned has associations
                changeOrCreateAction.Items
                    // Identifier -> Resolve()
                    .SelectNotNull(i => i.AssociationId?.Resolve(changeOrCreateAction))
                    // mark the association as followed so that global analysis know that there's an association being triggered between member variable
                    .Where(ass => ass.Owner == AssociationOwner.Both)
                    .ForEach(ass => {
                        // Only associations owned by both sides are marked, and each is marked
                        // from both its child and its parent entity.
                        context.MarkFollowed(new DirectedAssociation(ass.ChildEntity.Identifier, ass.Identifier));
                        context.MarkFollowed(new DirectedAssociation(ass.Parent.Identifier, ass.Identifier));
                    });
            }
        }

        /// <summary>
        /// Shared by rollback, commit and delete: it finds the named variable in scope, resolves
        /// its entity and marks every persistable association of that entity in both directions. If
        /// the variable is not found or has no entity type, the null checks fall back to an empty
        /// sequence and nothing is marked.
        /// </summary>
        private static void Handle(StatefulMicroflowContext context, MicroflowAction action, string variableName) {
            var variable = action.ScopeVariables.FirstOrDefault(v => v.Name == variableName);
            var entity = variable?.DataType.EntityId?.Resolve(action);
            var associations = entity?.GetAssociations().Where(association => association.Persistable);
            var assocs = associations ?? Enumerable.Empty<IAssociation>();
            if (context.IsStateful(variableName)) {
                assocs.ForEach(ass => {
                    context.MarkFollowed(new DirectedAssociation(ass.ChildEntity.Identifier, ass.Identifier));
                    context.MarkFollowed(new DirectedAssociation(ass.Parent.Identifier, ass.Identifier));
                });
            }
        }

        private static void HandleEndEvent(EndEvent endEvent, StatefulMicroflowContext context) {
            // From microflow level, determine if it has object/list as result
            if (!endEvent.GetMicroflow().ReturnType.IsObjectOrList) {
                return;
            }
            // the return value contains stateful variable
            if (endEvent.ReturnValue.FindVariablesReturned().Any(context.IsStateful)) {
                // The flag is only ever set to true here, so one stateful end event is enough for
                // the whole microflow.
                context.ResultIsStateful = true;
            }
        }

        /// <summary>
        /// Only parameters of entity, parameterized entity or list types are inspected; a stateful
        /// variable passed to such a parameter makes the microflow unanalyzable, because what the
        /// called code does with the object is not modelled.
        /// </summary>
        private static void HandleJavaCallAction(JavaActionCallAction codeCallAction, StatefulMicroflowContext context) {
            // Any stateful variables are being passed as parameter
            if (codeCallAction.ParameterMappings.Select(p => (type: p.ParameterId.Resolve(codeCallAction).Type.GetMxType(), p.Value))
                .Where(t => t.type is ParameterizedEntityType || t.type.ToDataType().IsObjectOrList)
                .SelectMany(t => t.Value.GetUsedVariables())
                .Any(context.IsStateful)) {
                // Mark unanalyzable
                context.MarkUnanalyzable();
            }
        }

        private static bool IsUnsupportedActions(IMicroflowObject obj) {
            var action = (obj as ActionActivity)?.Action;
            // A non-activity object, or an activity without an action, gives no type name and
            // counts as supported.
            if (action?.GetType().FullName is string fullName) {
                // Integration Modeler (Zenranix.Modeler.Integration.XXX, Authentication, RestCallAction ...)
                // Document Template Modeler (Zenranix.Modeler.DocumentTemplates.XXX, Word, PowerPoint, Excel ...)
                return fullName.StartsWith("Zenranix.Modeler.Integration") || fullName.StartsWith("Zenranix.Modeler.DocumentTemplates");
            }
            // Only the two namespace prefixes above are rejected; every other unmatched action
            // returns false and is ignored.
            return false;
        }

        /// <summary>
        /// For each expression in the object, every reference to a stateful variable is expanded
        /// into the associations it traverses; system associations are dropped, and each remaining
        /// one is marked with the entity on the side opposite the tuple's third item as its start.
        /// </summary>
        private static void HandleTraverseInExpression(IDocumentObject obj, StatefulMicroflowContext context) {
            // Handle on variable current entity
            obj.GetAllExpressions()
                .SelectMany(exprCall => exprCall.Item2.GetAllExprs<MicroflowVariableExpr>(), (exprCall, variableExpr) => (exprCall, variableExpr))
                .Where(i => context.IsStateful(i.variableExpr.VariableName))
                .SelectMany(i => i.variableExpr.FindTraversedAssociations(i.exprCall.Item2.Context), (i, assoc) => (i, assoc))
                .Where(i => !i.assoc.Item2.IsSystemAssociationIdentifier())
                .Select(i => (i, association: i.assoc.Item2.Resolve(obj)))
                .Select(i => (i, fromEntity: i.association.OtherSide(i.i.assoc.Item3.Resolve(obj))))
                .Select(i => new DirectedAssociation(i.fromEntity.Identifier, i.i.i.assoc.Item2))
                .ForEach(context.MarkFollowed);
        }

        /// <summary>
        /// Matches "=" comparisons that pair a location path with an XPath variable, keeps those
        /// whose path ends in an id or entity assignable to the variable's entity, and marks every
        /// association along the path; unlike the expression scan, it does not check whether the
        /// variable is stateful.
        /// </summary>
        private static void HandleReverseTraverseInXPath(IDocumentObject obj, StatefulMicroflowContext context) {
            // Handle on XPath constraint
            obj.GetAllXPathConstraints()
                .SelectMany(expr => expr.Item2.GetAllExprs<XPathFunctionCallExpr>(), (expr, functionCallExpr) => (expr, functionCallExpr))
                .Where(i => i.functionCallExpr.FunctionName == "=")
                .Select(i => (i, locationPath: i.functionCallExpr.Arguments.OfType<LocationPath>().FirstOrDefault())) // XPath `[CompanyId = $var]` LocationPath<AttributePath<CompanyId>=VariableExpr<var>>
                .Select(i => (i, variableExpr: i.i.functionCallExpr.Arguments.OfType<XPathVariableExpr>().FirstOrDefault()))
                .Where(i => i.i.locationPath != null && i.variableExpr != null)
                .Where(i => i.i.locationPath.EndsWithIdOrEntity())

                // Get location path after on the left hand side
                .Where(i => i.i.locationPath.IsAssignableToFinalEntity(i.variableExpr.Type.EntityId, obj))

                .SelectMany(i => GetDirectedAssociations(i.i.locationPath), (i, directedAssociation) => directedAssociation)
                .ForEach(context.MarkFollowed);
        }


        /// <summary>
        /// Each entity step is paired with the association step that precedes it, and a leading
        /// entity step with the association that follows it. For example, Entity0/Assoc1/Entity1
        /// yields (Entity0, Assoc1) then (Entity1, Assoc1), and a path holding a single entity step
        /// yields that entity with a null association.
        /// </summary>
        private static IEnumerable<DirectedAssociation> GetDirectedAssociations(LocationPath location) {
            var currentStep = location.Path;
            var currentAssociationStep = location.Path.NextStep as AssociationStep;
            // The first step that has assigned an association is preceded by its association.
            while (currentStep != null) {
                switch (currentStep) {
                    case EntityStep entityStep:
                        yield return new DirectedAssociation(entityStep.EntityId, currentAssociationStep?.AssociationId);
                        break;
                    case AssociationStep associationStep:
                        currentAssociationStep = associationStep;
                        break;
                }
                currentStep = currentStep.NextStep;
            }
        }

        private static void CollectMappingAssociations(IObjectMappingElement mappingElement, ICollection<IAssociation> found) {
            // Contains keeps the collection free of duplicates, at a linear lookup cost per
            // element.
            if (mappingElement.Association != null && !found.Contains(mappingElement.Association)) {
                found.Add(mappingElement.Association);
            }
            // Recursion descends only into children that are ObjectMappingElement instances; other
            // child kinds are skipped along with their subtrees.
            foreach (var mappingElementChild in mappingElement.Children.OfType<ObjectMappingElement>()) {
                CollectMappingAssociations(mappingElementChild, found);
            }
        }

    }
}
