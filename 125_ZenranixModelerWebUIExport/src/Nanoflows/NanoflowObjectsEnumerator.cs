/*
 * Turns a nanoflow's graph of objects into a JSON array of instructions. NanoflowObjectsEnumerator
 * walks the sequence flows depth first from a start point, expanding each object once and adding
 * synthetic continue events where a path simply stops. NanoflowWriter takes that order and
 * switches on each object's type to emit returns, switches, jumps, loops and try/catch blocks
 * through NanoflowInstructionWriter. A loop body is written by recursing from the loop's first
 * enabled object, so it becomes a nested array with its own visited set. Synthetic returns and
 * list changes are built as short expression strings, parsed and post-processed against a context
 * before they are written.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.Conversions;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.XPathConstraints;
using VariableExpr = Zenranix.Modeler.XPathConstraints.VariableExpr;
using AssociationStep = Zenranix.Modeler.XPathConstraints.AssociationStep;
using AttributeStep = Zenranix.Modeler.XPathConstraints.AttributeStep;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.Nanoflows
{
    internal static class NanoflowObjectsEnumerator
    {
        /// <summary>
        /// Yields objects lazily in the order the writer must emit them, mixing in ContinueEvent
        /// instances that exist only in this sequence.
        /// </summary>
        public static IEnumerable<IMicroflowObject> Enumerate(IMicroflowObject startingPoint)
        {
            // A stack makes the walk depth first: the destination pushed last is popped and
            // written first.
            var todo = new Stack<IMicroflowObject>();
            var beenThere = new HashSet<IMicroflowObject>();

            todo.Push(startingPoint);

            while (todo.Any())
            {
                var microflowObject = todo.Pop();
                // This test runs before the visited check, so every arrival at such a merge yields
                // its own continue. The continue carries the merge's ID so the writer labels it
                // with that ID; the merge itself is neither written nor expanded.
                if (microflowObject is ExclusiveMerge && IsImplicitEndOfLoop(microflowObject))
                {
                    // We have an merge that triggers the end of a loop. We should implicitly restart the loop:
                    var continueEvent = new ContinueEvent(null, Location.Empty);
                    continueEvent.ID = microflowObject.ID;
                    yield return continueEvent;
                }
                else if (beenThere.Contains(microflowObject))
                {
                    // A merge reached again is yielded again so the writer emits another jump to
                    // its successor. For example, two branches meeting at merge M: the first
                    // arrival expands M, the second only yields M.
                    if (microflowObject is ExclusiveMerge)
                    {
                        // make sure we still output a merge in case of backward loops etc.
                        yield return microflowObject;
                    }
                    // .. else don't output it again
                    continue;
                }
                else
                {
                    beenThere.Add(microflowObject);
                    // Successors are pushed before the object is yielded. OrderBy puts false
                    // before true, so error-handler destinations are pushed first and popped only
                    // after the normal path is done.
                    microflowObject
                        .GetOutgoingSequenceFlows(false, true)
                        .OrderBy(flow => !flow.IsErrorHandler()) // Otherwise, the if/else in the json may be in the wrong order
                        .Select(flow => flow.Destination.FindEnabledDestination())
                        .ForEach(todo.Push);

                    // A disabled object is still expanded above, so its successors are written
                    // even though it emits nothing itself.
                    if (!microflowObject.IsDisabled())
                        yield return microflowObject;

                    if (IsImplicitEndOfLoop(microflowObject))
                    {
                        var continueEvent = new ContinueEvent(null, Location.Empty);
                        // Guid.Empty makes WithNullTail yield only null, so this continue gets no
                        // label.
                        continueEvent.ID = System.Guid.Empty;
                        yield return continueEvent; // Add implicit continue
                    }
                }
            }
        }

        /// <summary>
        /// All returns true on an empty sequence, so an object with no outgoing flows, or only
        /// error-handler ones, counts, unless it already ends the path as an end, break or continue
        /// event.
        /// </summary>
        private static bool IsImplicitEndOfLoop(IMicroflowObject microflowObject)
        {
            return microflowObject.GetOutgoingSequenceFlows(false, true).All(flow => flow.IsErrorHandler())
                && !(microflowObject is EndEvent)
                && !(microflowObject is BreakEvent)
                && !(microflowObject is ContinueEvent);
        }
    }

    [Service]
    internal partial class NanoflowWriter : INanoflowWriter
    {
        private readonly NanoflowInstructionWriter nanoflowInstructionWriter;
        private readonly IRuntimeOperationRegistry runtimeOperationRegistry;
        private readonly IExpressionWriter expressionWriter;


        /// <summary>
        /// The instruction writer is built here from the injected constraint and expression
        /// writers, so it shares the same expressionWriter this class uses directly.
        /// </summary>
        public NanoflowWriter(
            IConstraintWriter constraintWriter,
            IExpressionWriter expressionWriter,
            IRuntimeOperationRegistry runtimeOperationRegistry)
        {
            this.runtimeOperationRegistry = runtimeOperationRegistry;
            this.expressionWriter = expressionWriter;
            this.nanoflowInstructionWriter = new NanoflowInstructionWriter(constraintWriter, expressionWriter);
        }


        /// <summary>
        /// Parameters without IsRequired that are MicroflowParameter instances become objects
        /// holding name, default value expression and kind.
        /// </summary>
        public void WriteNanoflowOptionalParameters(Nanoflow nanoflow, JsonWriter writer)
        {
            var optionalParameters = nanoflow
                .GetParameters()
                .Where(p => !p.IsRequired)
                .OfType<MicroflowParameter>()
                .ToList();

            // With no optional parameters the property name is never written, so the JSON lacks
            // the property instead of holding an empty array.
            if (optionalParameters.Count == 0)
            {
                return;
            }

            writer.WritePropertyName("optionalParameters");

            writer.WriteStartArray();
            optionalParameters.ForEach(p =>
            {
                writer.WriteStartObject();

                writer.WriteProperty("name", p.Name);
                writer.WritePropertyName("value");
                expressionWriter.Write(p.DefaultValue, writer);
                writer.WriteProperty("kind", NanoflowInstructionWriter.GetFlowVariableKind(p.Type.ToMxType()));

                writer.WriteEndObject();
            });
            writer.WriteEndArray();
        }

        public void WriteNanoflow(Nanoflow nanoflow, JsonWriter writer, IExportContext context)
        {
            WriteNanoflow(nanoflow.GetStartEvent(), writer, context);
        }

        /// <summary>
        /// Each call writes exactly one array; a loop body recurses into this method and so yields
        /// a nested array.
        /// </summary>
        private void WriteNanoflow(IMicroflowObject startingPoint, JsonWriter writer, IExportContext context)
        {
            writer.WriteStartArray();

            foreach (var microflowObject in NanoflowObjectsEnumerator.Enumerate(startingPoint))
            {
                // The first labels.Next() gets the object's ID (null when the ID is Guid.Empty)
                // and any later call gets null, so only an object's first instruction carries its
                // ID as label.
                var labels = WithNullTail(microflowObject.ID);

                switch (microflowObject)
                {
                    // A start event emits nothing; the enumerator has already pushed its
                    // successors.
                    case StartEvent _:
                        break;
                    case EndEvent endEvent:
                        // An end event without a return value returns a parsed "empty" expression,
                        // typed with the owning flow's return type.
                        var returnValue = endEvent.ReturnValue ?? CreateTempExpression("empty", endEvent.GetMicroflowExpressionContext());
                        nanoflowInstructionWriter.WriteReturn(returnValue, endEvent.GetMicroflow().ReturnType, writer, labels.Next());
                        break;
                    case ExclusiveSplit exclusiveSplit:
                        switch (exclusiveSplit.SplitCondition)
                        {
                            case ExpressionSplitCondition expressionSplitCondition:
                                // Only flows whose case is an EnumerationCase enter the map from
                                // case value to destination ID; ToDictionary throws if two flows
                                // share a value.
                                var switches = exclusiveSplit
                                    .GetOutgoingSequenceFlows()
                                    .Where(flow => flow.CaseValue is EnumerationCase)
                                    .ToDictionary(flow => ((EnumerationCase)flow.CaseValue)?.Value, flow => flow.Destination.FindEnabledDestination().ID);
                                nanoflowInstructionWriter.WriteSwitch(expressionSplitCondition.Expression, switches, writer, labels.Next());
                                break;
                            default:
                                // A split condition other than an expression cannot be written and
                                // throws.
                                throw new System.ArgumentOutOfRangeException();
                        }

                        break;
                    case ExclusiveMerge exclusiveMerge:
                        // Single throws unless the merge has exactly one outgoing flow; the jump
                        // goes from the merge's label to that successor's ID.
                        var next = exclusiveMerge
                            .GetOutgoingSequenceFlows().Single()
                            .Destination.FindEnabledDestination();
                        nanoflowInstructionWriter.WriteJump(labels.Next(), next.ID, writer);
                        break;

                    case InheritanceSplit inheritanceSplit:
                        // Keys are the ToString form of each InheritanceCase value, mapped to the
                        // enabled destination's ID.
                        var inheritances = inheritanceSplit
                            .GetOutgoingSequenceFlows()
                            .Where(flow => flow.CaseValue is InheritanceCase)
                            .ToDictionary(flow => ((InheritanceCase)flow.CaseValue).Value.ToString(), flow => flow.Destination.FindEnabledDestination().ID);
                        nanoflowInstructionWriter.WriteInheritanceSwitch(inheritanceSplit.SplitVariableName, inheritances, writer, labels.Next());
                        break;

                    case LoopedActivity loopedActivity:
                        // The body is passed as a callback to the loop writer rather than written
                        // here, so it ends up wherever that writer places the body.
                        var activityLambda = new System.Action(() =>
                        {
                            var firstInstruction = loopedActivity
                                .GetLoopStart()
                                .FindEnabledDestination();

                            if (firstInstruction != null)
                            {
                                WriteNanoflow(firstInstruction, writer, context);
                            }
                            else
                            {
                                // A loop with no enabled first object still writes an empty array
                                // as its body.
                                writer.WriteStartArray();
                                writer.WriteEndArray();
                            }
                        });

                        switch (loopedActivity.LoopSource)
                        {
                            case IterableList iterableList:
                                nanoflowInstructionWriter.WriteListLoop(iterableList.ListVariableName, iterableList.VariableName, activityLambda, writer, labels.Next());
                                break;
                            case WhileLoopCondition whileLoopCondition:
                                nanoflowInstructionWriter.WriteWhileLoop(whileLoopCondition.WhileExpression, activityLambda, writer, labels.Next());
                                break;
                            default:
                                throw new System.ArgumentOutOfRangeException();
                        }

                        break;
                    case BreakEvent _:
                        // Inside a loop body a break is written as return true and a continue as
                        // return false, both Boolean with an empty variable list.
                        nanoflowInstructionWriter.WriteReturn(CreateTempExpression("true", new ClientExpressionContext(microflowObject, new Variable[0])), DataType.Boolean, writer, labels.Next());
                        break;
                    case ContinueEvent _:
                        nanoflowInstructionWriter.WriteReturn(CreateTempExpression("false", new ClientExpressionContext(microflowObject, new Variable[0])), DataType.Boolean, writer, labels.Next());
                        break;
                    case ActionActivity actionActivity:
                        // With CustomWithoutRollBack the action is wrapped in try/catch; Single
                        // requires exactly one error-handler flow, whose destination becomes the
                        // catch target.
                        if (actionActivity.ErrorHandlingType == ErrorHandlingType.CustomWithoutRollBack)
                        {
                            var next1 = microflowObject
                                .GetOutgoingSequenceFlows()
                                .Single(flow => flow.IsErrorHandler())
                                .Destination.FindEnabledDestination();
                            // The labels.Next() argument is evaluated before the lambda body runs,
                            // so the try/catch takes the object's ID and the action written inside
                            // gets only null labels.
                            nanoflowInstructionWriter.WriteTryCatch(() =>
                                {
                                    HandleActionActivity(writer, context, actionActivity, labels);
                                    nanoflowInstructionWriter.WriteReturn(CreateTempExpression("true", actionActivity.Action.CreateExpressionContext()), DataType.Boolean, writer, null);
                                },
                                next1.ID, writer, labels.Next());
                        }
                        else
                        {
                            HandleActionActivity(writer, context, actionActivity, labels);
                        }

                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Supplies labels for one object: its ID unless it is Guid.Empty, then null for every
        /// further request.
        /// </summary>
        private static IEnumerator<System.Guid?> WithNullTail(System.Guid value)
        {
            if (value != System.Guid.Empty)
            {
                yield return value;
            }
            yield return null;
        }


        /// <summary>
        /// Returns the expression that gives a member its new value. A Set on a reference-set
        /// association wraps the value in _toList; any other Set returns the stored value
        /// unchanged.
        /// </summary>
        private static MicroflowExpression GetChangeExpression(string variable, ChangeActionItem changeItem)
        {
            switch (changeItem.Type)
            {
                case ChangeActionItemType.Set:
                    if (changeItem.Association?.Type == Zenranix.Modeler.DomainModels.AssociationType.ReferenceSet)
                    {
                        var codeToConvert = $"_toList({changeItem.Value.Expr})";
                        IMicroflowExpressionContext context = changeItem.GetMicroflowExpressionContext(changeItem.Attribute,
                            changeItem.Association, true);
                        return CreateTempExpression(codeToConvert, context);
                    }
                    else
                    {
                        return changeItem.Value;
                    }

                case ChangeActionItemType.Add:
                    // For variable "Order", member "Lines" and value "$NewLine" this yields
                    // "_addToList(_toList($Order/Lines), _toList($NewLine))"; the leading $ in
                    // ${variable} is a literal.
                    var addapLambdaChange = $"_addToList(_toList(${variable}/{changeItem.MemberAsString}), _toList({changeItem.Value.Expr}))";
                    IMicroflowExpressionContext context1 = changeItem.GetMicroflowExpressionContext(changeItem.Attribute,
                        changeItem.Association, true);
                    return CreateTempExpression(addapLambdaChange, context1);

                case ChangeActionItemType.Remove:
                    // Built like the Add case, but with _removeFromList, which takes the current
                    // member list and the value converted to a list.
                    var removeFromLambdaChange = $"_removeFromList(_toList(${variable}/{changeItem.MemberAsString}), _toList({changeItem.Value.Expr}))";
                    IMicroflowExpressionContext context2 = changeItem.GetMicroflowExpressionContext(changeItem.Attribute,
                        changeItem.Association, true);
                    return CreateTempExpression(removeFromLambdaChange, context2);

                default:
                    // A change type other than set, add or remove throws.
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Parses generated expression text and post-processes it against the given context before
        /// it is returned to the writers.
        /// </summary>
        private static MicroflowExpression CreateTempExpression(string expression, IMicroflowExpressionContext context)
        {
            var result = MicroflowExpression.FromString(expression);
            result.PostProcess(context);
            return result;
        }
    }
}
