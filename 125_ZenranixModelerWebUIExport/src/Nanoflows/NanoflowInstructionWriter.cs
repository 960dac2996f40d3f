/*
 * Serializes nanoflow instructions to JSON, one object per instruction, written into a
 * caller-supplied JsonWriter. Each public Write method calls Start to open the object and write
 * its "type" and optional "label", adds its own fields, and then closes the object.
 * MicroflowExpression values go through the injected expression writer, and XPath predicates go
 * through the constraint writer. The loop and try/catch writers take a callback that writes the
 * nested body straight into the same writer, so the JSON is built in strict call order. The two
 * flow-call writers leave their object open and pass it on to WriteFlowCallActionConfig.
 */
using ActionLogLevel = Zenranix.Modeler.Microflows.Actions.LogLevel;

namespace Zenranix.Modeler.WebUI.Export.Nanoflows
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Common.Util;
    using Zenranix.Modeler.CodeActions;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.CodeActions.CallActions;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Internationalization;
    using Zenranix.Modeler.JavaActions.Conversions;
    using Zenranix.Modeler.JavaActions.CallActions;
    using Zenranix.Modeler.JavaScriptActions.CallActions;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Microflows.Actions;
    using Zenranix.Modeler.Microflows.Expressions;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.WebUI.Forms.Actions;
    using Zenranix.Modeler.WebUI.Forms.Exporter;
    using Zenranix.Modeler.WebUI.Forms.PageSettingss;
    using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
    using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
    using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
    using Zenranix.Modeler.WebUI.MicroflowActions.SynchronizeActions;
    using SynchronizationType = Zenranix.Modeler.WebUI.MicroflowActions.SynchronizeActions.SynchronizationType;
    using Zenranix.Modeler.WebUI.Pages;
    using Zenranix.Modeler.XPathConstraints;
    using Newtonsoft.Json;

    public partial class NanoflowInstructionWriter
    {
        /// <summary>
        /// Only the database-retrieve writer uses this, to serialize XPath predicates under
        /// "constraints".
        /// </summary>
        private readonly IConstraintWriter constraintWriter;
        /// <summary>
        /// Every MicroflowExpression is written through this, always right after a property name,
        /// so it must write exactly one JSON value.
        /// </summary>
        private readonly IExpressionWriter expressionWriter;

        /// <summary>
        /// Both writers are stored as given, with no null check; a null writer fails only when a
        /// method that needs it is called.
        /// </summary>
        public NanoflowInstructionWriter(IConstraintWriter constraintWriter, IExpressionWriter expressionWriter)
        {
            this.constraintWriter = constraintWriter;
            this.expressionWriter = expressionWriter;
        }

        /// <summary>
        /// Writes the condition expression and then a "targets" object that maps each case value to
        /// its target label. For example, {"true": g1, "(empty)": g2} becomes "targets": {"true":
        /// g1, "": g2}.
        /// </summary>
        public void WriteSwitch(MicroflowExpression condition, IDictionary<string, Guid> branches, JsonWriter writer, Guid? label)
        {
            Start("switch", writer, label);
            writer.WritePropertyName("condition");
            expressionWriter.Write(condition, writer);
            writer.WriteStartObjectProperty("targets");
            foreach (var branch in branches)
            {
                // The case key "(empty)" is written as the empty string, and every other key is
                // copied unchanged. If a dictionary held both "" and "(empty)", two properties
                // named "" would be written.
                writer.WriteProperty(branch.Key == "(empty)" ? "" : branch.Key, branch.Value);
            }

            // The first WriteEndObject closes "targets", and the second closes the instruction
            // object opened by Start.
            writer.WriteEndObject();
            writer.WriteEndObject();
        }

        /// <summary>
        /// Same target layout as WriteSwitch, but the branch is chosen from the variable named in
        /// "inputVar" rather than from an expression.
        /// </summary>
        public void WriteInheritanceSwitch(string variable, IDictionary<string, Guid> branches, JsonWriter writer, Guid? label)
        {
            Start("inheritanceSwitch", writer, label);
            writer.WriteProperty("inputVar", variable);
            writer.WriteStartObjectProperty("targets");
            foreach (var branch in branches)
            {
                writer.WriteProperty(branch.Key == "(empty)" ? "" : branch.Key, branch.Value);
            }

            writer.WriteEndObject();
            writer.WriteEndObject();
        }

        /// <summary>
        /// The callback runs at once, before this method returns, and must write exactly one JSON
        /// value for "body". Writing nothing or several values leaves the writer in an invalid
        /// state for the closing WriteEndObject.
        /// </summary>
        public void WriteListLoop(string listVariableName, string iteratorVariableName, [InstantHandle] Action writeBody, JsonWriter writer, Guid? label)
        {
            Start("listLoop", writer, label);
            writer.WriteProperty("listVar", listVariableName);
            writer.WriteProperty("iteratorVar", iteratorVariableName);
            writer.WritePropertyName("body");
            writeBody();
            writer.WriteEndObject();
        }

        /// <summary>
        /// The condition is written before the body, so the callback's output always follows
        /// "condition" in the object.
        /// </summary>
        public void WriteWhileLoop(MicroflowExpression whileExpression, [InstantHandle] Action writeBody, JsonWriter writer, Guid? label)
        {
            Start("whileLoop", writer, label);
            writer.WritePropertyName("condition");
            expressionWriter.Write(whileExpression, writer);
            writer.WritePropertyName("body");
            writeBody();
            writer.WriteEndObject();
        }

        /// <summary>
        /// Besides the result expression, writes "resultKind" from the declared type: an entity
        /// type gives "object", a list type gives "list", and anything else gives "primitive".
        /// </summary>
        public void WriteReturn(MicroflowExpression result, DataType dataType, JsonWriter writer, Guid? label)
        {
            Start("return", writer, label);
            writer.WritePropertyName("result");
            expressionWriter.Write(result, writer);
            writer.WriteProperty("resultKind", GetFlowVariableKind(dataType.ToMxType()));
            writer.WriteEndObject();
        }

        /// <summary>
        /// "operationId" is optional here and is left out entirely when null; "objectType" is the
        /// entity identifier's string form.
        /// </summary>
        public void WriteCreate(EntityIdentifier entityId, string variable, string? operationId, JsonWriter writer, Guid? label)
        {
            Start("createObject", writer, label);
            if (operationId != null) writer.WriteProperty("operationId", operationId);
            writer.WriteProperty("objectType", entityId.ToString());
            writer.WriteProperty("outputVar", variable);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Sets one member of the object in "inputVar" to the value of the expression.
        /// </summary>
        public void WriteChange(string variable, string changeMember, MicroflowExpression expression, JsonWriter writer, Guid? label)
        {
            Start("changeObject", writer, label);
            writer.WriteProperty("inputVar", variable);
            writer.WriteProperty("member", changeMember);
            writer.WritePropertyName("value");
            expressionWriter.Write(expression, writer);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Commit, delete and rollback write the same three fields and differ only in "type"; for
        /// all three, "operationId" is required and always written.
        /// </summary>
        public void WriteCommit(string variable, string operationId, JsonWriter writer, Guid? label)
        {
            Start("commitObjects", writer, label);
            writer.WriteProperty("operationId", operationId);
            writer.WriteProperty("inputVar", variable);
            writer.WriteEndObject();
        }

        public void WriteDelete(string variable, string operationId, JsonWriter writer, Guid? label)
        {
            Start("deleteObjects", writer, label);
            writer.WriteProperty("operationId", operationId);
            writer.WriteProperty("inputVar", variable);
            writer.WriteEndObject();
        }

        public void WriteRollback(string variable, string operationId, JsonWriter writer, Guid? label)
        {
            Start("rollbackObjects", writer, label);
            writer.WriteProperty("operationId", operationId);
            writer.WriteProperty("inputVar", variable);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Optional parts are written only when present: constraints, limit, offset and sort.
        /// "entity", "operationId", "takeFirst" and "outputVar" are always written.
        /// </summary>
        public void WriteRetrieve(EntityIdentifier entityId, XPathConstraint? xpathConstraint, string operationId,
            MicroflowExpression? limitExpression, MicroflowExpression? offsetExpression, SortItem[] sortItems, string outputVariable, bool takeFirst,
            JsonWriter writer, Guid? label)
        {
            Start("databaseRetrieve", writer, label);
            writer.WriteProperty("entity", entityId.ToString());
            // With a null constraint, the lifted comparison null > 0 is false, so a null
            // constraint and one with zero predicates both omit "constraints".
            if (xpathConstraint?.Predicates.Count > 0)
            {
                writer.WritePropertyName("constraints");
                // The context entity may be null here; it is passed on as is.
                constraintWriter.Write(writer, xpathConstraint.Context?.Entity, xpathConstraint.Predicates);
            }

            writer.WriteProperty("operationId", operationId);
            // A limit is written only when both the wrapper and its inner Expr are non-null; the
            // offset check below works the same way.
            if (limitExpression?.Expr != null)
            {
                writer.WritePropertyName("limitExpr");
                expressionWriter.Write(limitExpression, writer);
            }

            if (offsetExpression?.Expr != null)
            {
                writer.WritePropertyName("offsetExpr");
                expressionWriter.Write(offsetExpression, writer);
            }

            // "takeFirst" is always written, even when false.
            writer.WriteProperty("takeFirst", takeFirst);
            // Sort is omitted when there are no items. Each item becomes a two-element array of
            // the attribute's short name and "asc" or "desc", for example
            // [["Name","asc"],["Date","desc"]]. Any order other than Ascending maps to "desc".
            if (sortItems.Any())
            {
                writer.WriteStartArrayProperty("sort");
                sortItems.ForEach(s =>
                {
                    writer.WriteStartArray();
                    writer.WriteValue(s.AttributePath.AttributeId.Name);
                    writer.WriteValue(s.SortOrder == SortOrderEnum.Ascending ? "asc" : "desc");
                    writer.WriteEndArray();
                });

                writer.WriteEndArray();
            }

            writer.WriteProperty("outputVar", outputVariable);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Retrieves over an association from "inputVar". As in WriteCreate, "operationId" is left
        /// out when null.
        /// </summary>
        public void WriteRetrieve(string startVariable, AssociationIdentifier associationId, string direction, EntityIdentifier entity, string? operationId,
            bool retrieveSingleObject, string outputVariable, JsonWriter writer, Guid? label)
        {
            Start("associationRetrieve", writer, label);
            writer.WriteProperty("inputVar", startVariable);
            writer.WriteProperty("association", associationId.ToString());
            writer.WriteProperty("direction", direction);
            writer.WriteProperty("entity", entity.ToString());
            if (operationId != null) writer.WriteProperty("operationId", operationId);
            writer.WriteProperty("retrieveSingleObject", retrieveSingleObject);
            writer.WriteProperty("outputVar", outputVariable);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Filters a list by comparing one member with the expected value expression.
        /// </summary>
        public void WriteFilter(string resultVariable, bool resultIsObject, string sourceVariable, IIdentifier memberId, MicroflowExpression filter,
            JsonWriter writer, Guid? label)
        {
            Start("filterList", writer, label);
            writer.WriteProperty("inputVar", sourceVariable);
            // Association members are written by full name and all other members by short name.
            writer.WriteProperty("attribute", memberId is AssociationIdentifier aid ? aid.FullName : memberId.Name);
            writer.WritePropertyName("expectedValue");
            expressionWriter.Write(filter, writer);
            writer.WriteProperty("retrieveSingleObject", resultIsObject);
            writer.WriteProperty("outputVar", resultVariable);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Uses an arbitrary expression per list item instead of a member comparison; the rest of
        /// the layout matches WriteFilter.
        /// </summary>
        public void WriteFilterByExpression(string resultVariable, bool resultIsObject, string sourceVariable, MicroflowExpression filter,
            JsonWriter writer, Guid? label)
        {
            Start("filterListByExpression", writer, label);
            writer.WriteProperty("inputVar", sourceVariable);
            writer.WritePropertyName("expr");
            expressionWriter.Write(filter, writer);
            writer.WriteProperty("retrieveSingleObject", resultIsObject);
            writer.WriteProperty("outputVar", resultVariable);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Unlike the retrieve sort, each item here is an object with "attribute" and "order", and
        /// "items" is always written, so an empty list gives [].
        /// </summary>
        public void WriteSort(string resultVariable, string sourceVariable, SortItemList sortItemList, JsonWriter writer, Guid? label)
        {
            Start("sortList", writer, label);
            writer.WriteProperty("inputVar", sourceVariable);
            writer.WriteProperty("outputVar", resultVariable);
            writer.WriteProperty("entity", sortItemList.EntityId.FullName);
            writer.WriteStartArrayProperty("items");
            sortItemList.Items.ForEach(item =>
            {
                writer.WriteStartObject();
                // The null-forgiving operator assumes each item's attribute string is set; a null
                // would be passed to WriteProperty unchecked.
                writer.WriteProperty("attribute", item.AttributeAsString!);
                writer.WriteProperty("order", item.SortOrder == SortOrderEnum.Ascending ? "asc" : "desc");
                writer.WriteEndObject();
            });
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        /// <summary>
        /// Both limit and offset are required here and always written, unlike the optional limit
        /// and offset of the database retrieve.
        /// </summary>
        public void WriteRangeFromList(string resultVariable, string sourceVariable, MicroflowExpression limit, MicroflowExpression offset,
            JsonWriter writer, Guid? label)
        {
            Start("rangeFromList", writer, label);
            writer.WriteProperty("inputVar", sourceVariable);
            writer.WritePropertyName("limit");
            expressionWriter.Write(limit, writer);
            writer.WritePropertyName("offset");
            expressionWriter.Write(offset, writer);
            writer.WriteProperty("outputVar", resultVariable);
            writer.WriteEndObject();
        }

        /// <summary>
        /// "outputKind" is derived from the data type in the same way as "resultKind" in
        /// WriteReturn.
        /// </summary>
        public void WriteSetVariable(string name, MicroflowExpression value, DataType dataType, JsonWriter writer, Guid? label)
        {
            Start("setVariable", writer, label);
            writer.WritePropertyName("value");
            expressionWriter.Write(value, writer);
            writer.WriteProperty("outputVar", name);
            writer.WriteProperty("outputKind", GetFlowVariableKind(dataType.ToMxType()));
            writer.WriteEndObject();
        }

        /// <summary>
        /// Copies the variable in "inputVar" to the variable named by name.
        /// </summary>
        public void WriteCopyVariable(string name, string inputVar, JsonWriter writer, Guid? label)
        {
            Start("copyVariable", writer, label);
            writer.WriteProperty("inputVar", inputVar);
            writer.WriteProperty("outputVar", name);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes the page file path, an optional title, the page settings' "params" object,
        /// optional "inputArgs" and an optional "numberOfPagesToClose". Title and params are
        /// written through the export context and page settings, not through the expression writer.
        /// </summary>
        public void WriteOpenForm(ShowPageAction action, INanoflowExportContext context, JsonWriter writer, Guid? label)
        {
            Start("openForm", writer, label);
            var pageSettings = action.PageSettings;
            writer.WriteProperty("path", PageSettings.GetPageFilePath(pageSettings.Page));
            if (pageSettings.TitleOverride != null) context.WriteTextTemplate("title", writer, pageSettings.TitleOverride);
            pageSettings.WritePropertiesObject(writer, context, "params");
            var mappings = action.PageSettings.ParameterMappings;
            // "inputArgs" is omitted when there are no mappings. Otherwise each key is the
            // parameter name prefixed with "$", so a parameter Customer becomes "$Customer", and
            // its value is the argument expression.
            if (mappings.Any())
            {
                writer.WritePropertyName("inputArgs");
                writer.WriteStartObject();
                mappings.ForEach(p =>
                {
                    writer.WritePropertyName("$" + p.ParameterId.Name);
                    expressionWriter.Write(p.Argument, writer);
                });

                writer.WriteEndObject();
            }

            // The page count is an expression and is written only when one is set; WriteCloseForm
            // handles it the same way.
            if (action.NumberOfPagesToClose != null)
            {
                writer.WritePropertyName("numberOfPagesToClose");
                expressionWriter.Write(action.NumberOfPagesToClose, writer);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// With no page count set, the result is just {"type":"closeForm"} plus the optional label.
        /// </summary>
        public void WriteCloseForm(CloseFormAction action, JsonWriter writer, Guid? label)
        {
            Start("closeForm", writer, label);
            if (action.NumberOfPagesToClose != null)
            {
                writer.WritePropertyName("numberOfPagesToClose");
                expressionWriter.Write(action.NumberOfPagesToClose, writer);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Attaches the text template to one member of the object in "inputVar"; the text is
        /// written through the export context.
        /// </summary>
        public void WriteShowValidation(string variable, string member, TextTemplate text, JsonWriter writer, INanoflowExportContext context,
            Guid? label)
        {
            Start("showValidation", writer, label);
            writer.WriteProperty("inputVar", variable);
            writer.WriteProperty("member", member);
            context.WriteTextTemplate("text", writer, text);
            writer.WriteEndObject();
        }

        /// <summary>
        /// The level is mapped to a lowercase name before Start, so an unknown level throws
        /// ArgumentOutOfRangeException before anything is written to the writer.
        /// </summary>
        public void WriteWriteLog(ActionLogLevel level, StringTemplate message, JsonWriter writer, Guid? label)
        {
            var logLevel = level switch
            {
                ActionLogLevel.Trace => "trace",
                ActionLogLevel.Debug => "debug",
                ActionLogLevel.Info => "info",
                ActionLogLevel.Warning => "warning",
                ActionLogLevel.Error => "error",
                ActionLogLevel.Critical => "critical",
                _ => throw new ArgumentOutOfRangeException(nameof(level), level, null)
            };
            Start("writeLog", writer, label);
            writer.WriteProperty("level", logLevel);
            writer.WritePropertyName("message");
            // The string template is first turned into a MicroflowExpression, using its own text,
            // so the message goes through the same expression writer as every other value.
            expressionWriter.Write(TemplateUtil.CreateMicroflowExpression(message, message.Text), writer);
            writer.WriteEndObject();
        }

        public void WriteSynchronizeOffline(SynchronizationType syncType, IEnumerable<string> variableNames, JsonWriter writer, Guid? label)
        {
            Start("synchronize", writer, label);
            // The enum name is lowercased. For example, Specific becomes "specific".
            writer.WriteProperty("syncType", Enum.GetName(syncType.GetType(), syncType)!.ToLower());
            // Variable names are sent only for the Specific sync type. With other types the
            // enumerable is ignored.
            if (syncType == SynchronizationType.Specific)
            {
                writer.WriteStartArrayProperty("variableNames");
                // Each name is written as a plain JSON string, in the order the enumerable yields
                // them.
                variableNames.ForEach(writer.WriteValue);
                writer.WriteEndArray();
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// The label comes first here, unlike the other writers; "target" is the label of the
        /// instruction to jump to.
        /// </summary>
        public void WriteJump(Guid? label, Guid target, JsonWriter writer)
        {
            Start("jump", writer, label);
            writer.WriteProperty("target", target);
            writer.WriteEndObject();
        }

        /// <summary>
        /// All fields are written unconditionally, including "member", "expression" and
        /// "initialExpression", whether or not they are null and whatever the value of
        /// useExpression.
        /// </summary>
        public void WriteAggregate(AggregateFunctionEnum operation, string variable, string? member, string outputVar, bool useExpression, MicroflowExpression? expression, MicroflowExpression? initialExpression,
            JsonWriter writer, Guid? label)
        {
            Start("aggregate", writer, label);
            writer.WriteProperty("operation", operation.ToString());
            writer.WriteProperty("inputVar", variable);
            writer.WriteProperty("member", member);
            writer.WriteProperty("outputVar", outputVar);
            writer.WriteProperty("useExpression", useExpression);
            writer.WritePropertyName("expression");
            expressionWriter.Write(expression, writer);
            writer.WritePropertyName("initialExpression");
            expressionWriter.Write(initialExpression, writer);
            writer.WriteEndObject();
        }

        /// <summary>
        /// As in WriteWriteLog, the type is mapped before Start, so an unknown message type throws
        /// before any output.
        /// </summary>
        public void WriteShowMessage(ShowMessageType type, TextTemplate message, bool blocking, JsonWriter writer, INanoflowExportContext context, Guid? label)
        {
            var showMessageType = type switch
            {
                ShowMessageType.Information => "info",
                ShowMessageType.Warning => "warning",
                ShowMessageType.Error => "error",
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
            Start("showMessage", writer, label);
            writer.WriteProperty("messageType", showMessageType);
            context.WriteTextTemplate("message", writer, message);
            writer.WriteProperty("blocking", blocking);
            writer.WriteEndObject();
        }

        /// <summary>
        /// The action reference is written raw, so it must already be valid JSON. "outputVar"
        /// appears only when the return type is a value, and "parameters" follows the action's
        /// declared parameter order, not the order of the mappings.
        /// </summary>
        public void WriteJavaScriptActionCall(JavaScriptActionCallAction callAction, string actionReference, Guid? label, JsonWriter writer, Func<INamedDocument, IDocumentObject, string> getNanoflowRawReference, Func<IMicroflow, string> registerRuntimeOperation)
        {
            Start("javaScriptActionCall", writer, label);
            writer.WritePropertyName("action");
            writer.WriteRawValue(actionReference);
            var action = callAction.Action;
            if (callAction.ReturnType.IsValue)
            {
                writer.WriteProperty("outputVar", callAction.VariableName);
            }

            writer.WriteStartArrayProperty("parameters");
            action.Parameters.ForEach(parameter =>
            {
                // Mappings are matched by parameter name. SingleOrDefault throws if two mappings
                // share a name and gives null when none match.
                var parameterMapping = callAction.ParameterMappings.SingleOrDefault(pm => pm.ParameterId.Name == parameter?.Name);
                writer.WriteStartObject();
                var parameterValue = parameterMapping?.Value;

                // An optional parameter with no filled-in value is written as kind "primitive",
                // since an empty type is neither entity nor list, with the value
                // {"type":"literal","value":null}. The two WriteEndObject calls close the value
                // and then the parameter object, and return moves on to the next parameter.
                if (!parameter!.IsRequired && parameterValue?.IsFilledIn != true)
                {
                    writer.WriteProperty("kind", GetFlowVariableKind(Common.DataType.Empty.ToMxType()));
                    writer.WritePropertyName("value");
                    writer.WriteStartObject();
                    writer.WriteProperty("type", "literal");
                    writer.WriteProperty("value", null);
                    writer.WriteEndObject();
                    writer.WriteEndObject();
                    return;
                }

                // Case order matters: a microflow value that resolves is caught before the bare
                // MicroflowParameterValue case. A microflow that does not resolve writes an empty
                // parameter object, {}.
                switch (parameterValue)
                {
                    case NanoflowParameterValue v:
                        writer.WriteProperty("kind", "nanoflowId");
                        // A nanoflow value that is not filled in writes only "kind", with no
                        // "value".
                        if (v.IsFilledIn)
                        {
                            writer.WritePropertyName("value");
                            writer.WriteRawValue(getNanoflowRawReference(v.NanoflowId.Resolve(callAction), callAction));
                        }

                        break;
                    // registerRuntimeOperation turns the resolved microflow into the string
                    // written as "value".
                    case MicroflowParameterValue v when v.MicroflowId?.Resolve(callAction) is { } microflow:
                        writer.WriteProperty("kind", "microflowId");
                        writer.WriteProperty("value", registerRuntimeOperation(microflow));
                        break;
                    case MicroflowParameterValue:
                        break;
                    case ExpressionBasedCodeActionParameterValue v:
                        writer.WriteProperty("kind", GetFlowVariableKind(parameter.Type.GetMxType()));
                        writer.WritePropertyName("value");
                        var expression = v.GetValueExpression();
                        // The expression is post-processed in its own context before it is
                        // written.
                        expression.PostProcess(v.GetExpressionContext());
                        expressionWriter.Write(expression, writer);
                        break;
                    default:
                        // A required parameter with no mapping reaches this case with a null
                        // value, so the message shows an empty type name.
                        throw new InvalidOperationException($"Parameter value of type {parameterValue?.GetType()} is not supported");
                }

                writer.WriteEndObject();
            });
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        /// <summary>
        /// The flow reference is written raw. The instruction object is still open when
        /// WriteFlowCallActionConfig is called, because no WriteEndObject appears here.
        /// </summary>
        public void WriteNanoflowCallAction(NanoflowCallAction nanoflowCallAction, string flowReference, JsonWriter writer, Guid? label)
        {
            Start("nanoflowCall", writer, label);
            writer.WritePropertyName("flow");
            writer.WriteRawValue(flowReference);
            WriteFlowCallActionConfig(nanoflowCallAction, writer);
        }

        /// <summary>
        /// Same layout as the nanoflow call, except that the target is identified by "operationId"
        /// instead of a raw flow reference.
        /// </summary>
        public void WriteMicroflowCallAction(MicroflowCallAction microflowCallAction, string operationId, JsonWriter writer, Guid? label)
        {
            Start("microflowCall", writer, label);
            writer.WriteProperty("operationId", operationId);
            WriteFlowCallActionConfig(microflowCallAction, writer);
        }

        /// <summary>
        /// The body is wrapped in an array, so the callback writes zero or more instruction
        /// objects. "catchTarget" is always written, even when null, unlike "label".
        /// </summary>
        public void WriteTryCatch(Action writeBody, Guid? catchLabel, JsonWriter writer, Guid? label)
        {
            Start("tryCatch", writer, label);
            writer.WriteProperty("catchTarget", catchLabel);
            writer.WritePropertyName("body");
            writer.WriteStartArray();
            writeBody();
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        public void WriteClearFromClientAction(string fullEntityName, JsonWriter writer, Guid? label)
        {
            Start("clearFromClient", writer, label);
            writer.WriteProperty("entity", fullEntityName);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Opens the instruction object and writes "type", plus "label" only when one is given. The
        /// caller must close the object.
        /// </summary>
        private static void Start(string type, JsonWriter writer, Guid? label)
        {
            writer.WriteStartObject();
            writer.WriteProperty("type", type);
            if (label != null) writer.WriteProperty("label", label);
        }

        /// <summary>
        /// Only entity and list types are told apart; every other type, including empty, maps to
        /// "primitive".
        /// </summary>
        public static string GetFlowVariableKind(MxType mxType)
        {
            return mxType switch
            {
                EntityType => "object",
                ListType => "list",
                _ => "primitive"
            };
        }
    }
}
