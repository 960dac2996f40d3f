/*
 * Writes the client instructions of one nanoflow action activity into a JSON writer, using
 * runtimeOperationRegistry and nanoflowInstructionWriter from the rest of NanoflowWriter.
 * HandleActionActivity dispatches on the action's type. Create, commit, delete, rollback, retrieve
 * and the microflow call each first register a runtime operation and pass its id into the
 * instruction. One labels enumerator serves the whole activity, and each written instruction calls
 * Next on it, so a create or change action with items calls Next more than once. An unknown
 * action, retrieve source or list operation throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.RuntimeOperationSchemas;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.MicroflowActions.ClearFromClientActions;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.Nanoflows
{
    /// <summary>
    /// The instructions of one action activity: each action maps onto the instruction writer's
    /// method of the same kind. The first instruction takes the activity's label, any further one
    /// (the changes and the commit of a create or change action) goes without.
    /// </summary>
    internal partial class NanoflowWriter
    {
        private void HandleActionActivity(JsonWriter writer, IExportContext context, ActionActivity actionActivity, IEnumerator<System.Guid?> labels)
        {
            switch (actionActivity.Action)
            {
                case CreateChangeAction createAction:
                    // The create operation has no parameters and carries the entity's full name as
                    // ObjectType; the returned id is written into the create instruction.
                    var createOperationId = runtimeOperationRegistry.Register(createAction, "create",
                        new Dictionary<string, IEnumerable<string>>(),
                        new Dictionary<string, object> { { "ObjectType", createAction.EntityId.FullName } });
                    nanoflowInstructionWriter.WriteCreate(createAction.EntityId, createAction.VariableName, createOperationId, writer, labels.Next());
                    // The items are applied to the new object, with the entity taken from the
                    // action rather than from the scope variables.
                    WriteChangeItems(createAction, createAction.VariableName, createAction.EntityId, writer, labels);
                    break;
                case ChangeAction changeAction:
                    // The entity comes from the scope variable's data type; GetVariableType throws
                    // InvalidOperationException when no scope variable has that name.
                    WriteChangeItems(changeAction, changeAction.ChangeVariableName, GetVariableType(actionActivity, changeAction.ChangeVariableName).EntityId, writer, labels);
                    break;
                case CommitAction commitAction:
                    // Commit, delete and rollback differ only in the instruction and in the
                    // operation type name passed to RegisterObjectsOperation.
                    nanoflowInstructionWriter.WriteCommit(commitAction.CommitVariableName,
                        RegisterObjectsOperation(commitAction, "commit", GetVariableType(actionActivity, commitAction.CommitVariableName).EntityId),
                        writer, labels.Next());
                    break;
                case DeleteAction deleteAction:
                    nanoflowInstructionWriter.WriteDelete(deleteAction.DeleteVariableName,
                        RegisterObjectsOperation(deleteAction, "delete", GetVariableType(actionActivity, deleteAction.DeleteVariableName).EntityId),
                        writer, labels.Next());
                    break;
                case RollbackAction rollbackAction:
                    nanoflowInstructionWriter.WriteRollback(rollbackAction.RollbackVariableName,
                        RegisterObjectsOperation(rollbackAction, "rollback", GetVariableType(actionActivity, rollbackAction.RollbackVariableName).EntityId),
                        writer, labels.Next());
                    break;
                // Each case from here on calls Next exactly once.
                case RetrieveAction retrieveAction:
                    WriteRetrieve(actionActivity, retrieveAction, writer, labels.Next());
                    break;
                case ListOperationAction listOperationAction:
                    WriteListOperation(listOperationAction, writer, labels.Next());
                    break;
                case AggregateAction aggregateAction:
                    nanoflowInstructionWriter.WriteAggregate(aggregateAction.AggregateFunction, aggregateAction.InputVariableName,
                        aggregateAction.AttributeId?.Name, aggregateAction.VariableName, false, null, null, writer, labels.Next());
                    break;
                case CreateVariableAction createVariableAction:
                    // Creating and changing a variable both become a set-variable instruction;
                    // creation takes the declared data type, and a change takes the type of the
                    // existing scope variable.
                    nanoflowInstructionWriter.WriteSetVariable(createVariableAction.VariableName, createVariableAction.InitialValue,
                        createVariableAction.VariableDataType, writer, labels.Next());
                    break;
                case ChangeVariableAction changeVariableAction:
                    nanoflowInstructionWriter.WriteSetVariable(changeVariableAction.ChangeVariableName, changeVariableAction.Value,
                        GetVariableType(actionActivity, changeVariableAction.ChangeVariableName), writer, labels.Next());
                    break;
                case CreateListAction createListAction:
                    // A new list is a set-variable instruction whose value is the temporary
                    // expression _toList(empty), made in the action's expression context.
                    nanoflowInstructionWriter.WriteSetVariable(createListAction.VariableName,
                        CreateTempExpression("_toList(empty)", createListAction.CreateExpressionContext()),
                        createListAction.VariableDataType, writer, labels.Next());
                    break;
                case ChangeListAction changeListAction:
                    // GetChangeListExpression turns the list change into one whole new value for
                    // the list variable.
                    nanoflowInstructionWriter.WriteSetVariable(changeListAction.ChangeVariableName,
                        GetChangeListExpression(changeListAction),
                        GetVariableType(actionActivity, changeListAction.ChangeVariableName), writer, labels.Next());
                    break;
                case LogMessageAction logMessageAction:
                    nanoflowInstructionWriter.WriteWriteLog(logMessageAction.Level, logMessageAction.MessageTemplate, writer, labels.Next());
                    break;
                case ShowMessageAction showMessageAction:
                    nanoflowInstructionWriter.WriteShowMessage(showMessageAction.Type, showMessageAction.Template, showMessageAction.Blocking, writer, context, labels.Next());
                    break;
                case ValidationFeedbackAction validationFeedbackAction:
                    nanoflowInstructionWriter.WriteShowValidation(validationFeedbackAction.ValidationVariableName, validationFeedbackAction.MemberAsString,
                        validationFeedbackAction.FeedbackTemplate, writer, context, labels.Next());
                    break;
                case ShowPageAction showPageAction:
                    nanoflowInstructionWriter.WriteOpenForm(showPageAction, context, writer, labels.Next());
                    break;
                case CloseFormAction closeFormAction:
                    nanoflowInstructionWriter.WriteCloseForm(closeFormAction, writer, labels.Next());
                    break;
                case ClearFromClientAction clearFromClientAction:
                    // Only the entity's full name is passed; no runtime operation is registered.
                    nanoflowInstructionWriter.WriteClearFromClientAction(clearFromClientAction.EntityId.FullName, writer, labels.Next());
                    break;
                case JavaScriptActionCallAction javaScriptActionCallAction:
                    // The call gets two callbacks: one resolves the raw reference of any document
                    // for a caller, and the other registers a microflow in the context of this
                    // call. Here the label comes before the writer.
                    nanoflowInstructionWriter.WriteJavaScriptActionCall(javaScriptActionCallAction,
                        context.GetRawReference(javaScriptActionCallAction.Action, javaScriptActionCallAction), labels.Next(), writer,
                        (document, caller) => context.GetRawReference(document, caller),
                        microflow => runtimeOperationRegistry.Register(microflow, javaScriptActionCallAction, context));
                    break;
                case NanoflowCallAction nanoflowCallAction:
                    nanoflowInstructionWriter.WriteNanoflowCallAction(nanoflowCallAction,
                        context.GetRawReference(nanoflowCallAction.NanoflowCall.TargetFlow, nanoflowCallAction), writer, labels.Next());
                    break;
                case MicroflowCallAction microflowCallAction:
                    // The operation is registered as callMicroflow, with the microflow's
                    // parameters and its identifier text as MicroflowName.
                    var microflow = microflowCallAction.MicroflowCall.Microflow;
                    nanoflowInstructionWriter.WriteMicroflowCallAction(microflowCallAction,
                        runtimeOperationRegistry.Register(microflowCallAction, "callMicroflow",
                            RuntimeOperationRegistryUtils.GetMicroflowParameters(microflow),
                            new Dictionary<string, object> { { "MicroflowName", microflow.Identifier.ToString() } }),
                        writer, labels.Next());
                    break;
                default:
                    // As with the split conditions, an action with no client instruction fails
                    // the export.
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// One change instruction per item, then the commit when the action asks for it.
        /// </summary>
        private void WriteChangeItems(ChangeItemsAction action, string variable, EntityIdentifier entityId, JsonWriter writer, IEnumerator<System.Guid?> labels)
        {
            // Items are written in their stored order, one Next each; with no items, only the
            // commit is written, if one is asked for.
            foreach (var item in action.Items)
            {
                nanoflowInstructionWriter.WriteChange(variable, item.MemberAsString, GetChangeExpression(variable, item), writer, labels.Next());
            }

            // Any Commit value other than No writes the commit, which calls Next once more.
            if (action.Commit != CommitEnum.No)
            {
                nanoflowInstructionWriter.WriteCommit(variable, RegisterObjectsOperation(action, "commit", entityId), writer, labels.Next());
            }
        }

        /// <summary>
        /// Commit, delete and rollback run on the server with the objects of the entity as their
        /// parameter, as the delete client action registers them.
        /// </summary>
        private string RegisterObjectsOperation(MicroflowAction action, string operationType, EntityIdentifier entityId)
        {
            // The only parameter is Objects, with the parameter types of the given entity; no
            // extra data is sent.
            return runtimeOperationRegistry.Register(action, operationType,
                new Dictionary<string, IEnumerable<string>> { { "Objects", RuntimeOperationRegistryUtils.GetObjectsParameterTypes(entityId) } },
                new Dictionary<string, object>());
        }

        private void WriteRetrieve(ActionActivity actionActivity, RetrieveAction retrieveAction, JsonWriter writer, System.Guid? label)
        {
            // The retrieve is registered before its source is examined, so an unsupported source
            // is registered before the exception is thrown.
            var operationId = runtimeOperationRegistry.Register(retrieveAction);
            switch (retrieveAction.RetrieveSource)
            {
                case DatabaseRetrieveSource databaseSource:
                    // A constant range retrieves all objects or only the first; a custom range
                    // gives the limit and offset expressions.
                    var customRange = databaseSource.Range as CustomRange;
                    // A range that is neither constant nor custom gives no limit, no offset and
                    // takeFirst false, just as a custom range does.
                    var takeFirst = (databaseSource.Range as ConstantRange)?.SingleObject ?? false;
                    // The sort items are copied into an array in their list order.
                    nanoflowInstructionWriter.WriteRetrieve(databaseSource.EntityId, databaseSource.XPathConstraint, operationId,
                        customRange?.LimitExpression, customRange?.OffsetExpression, databaseSource.SortItemList.Items.ToArray(),
                        retrieveAction.VariableName, takeFirst, writer, label);
                    break;
                case AssociationRetrieveSource associationSource:
                    // The direction tells whether the retrieve starts at the association's owner
                    // (parent) and goes to its child, or the other way.
                    var startEntity = associationSource.Entity;
                    // The activity is the context in which the association identifier is resolved.
                    var association = associationSource.AssociationId.Resolve(actionActivity);
                    // fromParent holds only when both the association's parent and the start
                    // entity are known and equal; otherwise the direction is parent. Example: for
                    // an association whose parent is Order and child is Customer, starting from
                    // Order gives child, and starting from Customer gives parent.
                    var fromParent = association.Parent != null && startEntity != null && association.Parent.Identifier.Equals(startEntity.Identifier);
                    // The target entity is the association's other side as seen from the start
                    // entity, cast to EntityIdentifier. A result variable that is not a list asks
                    // for a single object.
                    nanoflowInstructionWriter.WriteRetrieve(associationSource.StartVariableName, associationSource.AssociationId,
                        fromParent ? "child" : "parent", (EntityIdentifier)association.OtherSideIdentifier(startEntity), operationId,
                        !retrieveAction.VariableDataType.IsList, retrieveAction.VariableName, writer, label);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        private void WriteListOperation(ListOperationAction action, JsonWriter writer, System.Guid? label)
        {
            switch (action.Operation)
            {
                // Filter and Find share WriteFilter and differ only in the boolean, which is true
                // for Find; the same holds for the two expression variants below.
                case Filter filter:
                    nanoflowInstructionWriter.WriteFilter(action.VariableName, false, filter.ListName, GetMemberId(filter), filter.Expression, writer, label);
                    break;
                case Find find:
                    nanoflowInstructionWriter.WriteFilter(action.VariableName, true, find.ListName, GetMemberId(find), find.Expression, writer, label);
                    break;
                case FilterByExpression filterByExpression:
                    nanoflowInstructionWriter.WriteFilterByExpression(action.VariableName, false, filterByExpression.ListName, filterByExpression.Expression, writer, label);
                    break;
                case FindByExpression findByExpression:
                    nanoflowInstructionWriter.WriteFilterByExpression(action.VariableName, true, findByExpression.ListName, findByExpression.Expression, writer, label);
                    break;
                case Sort sort:
                    nanoflowInstructionWriter.WriteSort(action.VariableName, sort.ListName, sort.SortItemList, writer, label);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        private static IIdentifier GetMemberId(InspectAttribute inspectAttribute) =>
            inspectAttribute.AttributeId != null ? inspectAttribute.AttributeId : inspectAttribute.AssociationId;

        /// <summary>
        /// A list change becomes the new value of the list variable, with the same list helpers as
        /// the reference set changes of GetChangeExpression.
        /// </summary>
        private static MicroflowExpression GetChangeListExpression(ChangeListAction action)
        {
            var variable = action.ChangeVariableName;
            // Example: for list variable Orders, Add with value $NewOrder gives
            // _addToList(_toList($Orders), _toList($NewOrder)). The literal $ before {variable}
            // makes the variable reference. Clear ignores the value entirely.
            var code = action.Type switch
            {
                ChangeListActionOperation.Set => $"_toList({action.Value.Expr})",
                ChangeListActionOperation.Add => $"_addToList(_toList(${variable}), _toList({action.Value.Expr}))",
                ChangeListActionOperation.Remove => $"_removeFromList(_toList(${variable}), _toList({action.Value.Expr}))",
                ChangeListActionOperation.Clear => "_toList(empty)",
                _ => throw new System.ArgumentOutOfRangeException()
            };
            return CreateTempExpression(code, action.CreateExpressionContext());
        }

        private static DataType GetVariableType(ActionActivity actionActivity, string variableName) =>
            actionActivity.ScopeVariables.First(variable => variable.Name == variableName).DataType;
    }
}
