/*
 * Replaces a selection in a microflow, nanoflow or rule with one call to a newly created sub-flow
 * that holds the selected objects. GetExtractionInfo measures the selection first: its middle, the
 * flows that cross its boundary, where the new events and parameters go, and which variables go in
 * and out. Extract picks the microflow or nanoflow variant. That variant creates and saves the new
 * document, filled through ObjectExtractor. Only when this succeeds does it, as one undoable step,
 * delete the selection, insert the call activity and reconnect the crossing flows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Refactoring
{
    /// <summary>
    /// Static entry points used by the editor; the generic classes below do the work.
    /// </summary>
    public static class ExtractFlowRefactoring
    {
        /// <summary>
        /// Builds the variant that matches the flow type and runs it, using the given
        /// ExtractionInfo as is.
        /// </summary>
        public static void Extract(Selection selection, MicroflowBase microflowBase, ExtractionInfo extractionInfo)
        {
            CreateRefactoring(selection, microflowBase, extractionInfo).Extract();
        }

        /// <summary>
        /// What the "Extract sub..." entry of an activity's context menu (073 Activity.RegisterExtractFlowRefactoring)
        /// runs with the editor's selection and its flow: works out the ExtractionInfo of the selection and extracts.
        /// </summary>
        public static Action<Selection, MicroflowBase> RefactoringAction { get; set; } =
            (selection, flowBase) => Extract(selection, flowBase, GetExtractionInfo(selection, flowBase));

        /// <summary>
        /// The selection's collection and middle, the flow that enters it and the one that leaves it (the new flow's
        /// start and end events stand where those flows touch it), the variable it defines that the rest of the flow
        /// uses (returned), and the variables it uses that the rest of the flow defines (parameters).
        /// </summary>
        public static ExtractionInfo GetExtractionInfo(Selection selection, MicroflowBase flowBase)
        {
            // Annotations are left out of every measurement below, so they affect neither the
            // middle point nor the boundary flows. At least one other object must be selected,
            // because Min and Max throw on an empty list.
            var objects = selection.GetAll<IMicroflowObject>().Where(obj => obj is not Annotation).ToList();
            var points = objects.Select(obj => obj.RelativeMiddlePoint).ToList();
            // Centre of the bounding box of the middle points: X from 100 to 300 and Y from 40 to
            // 120 gives (200, 80), which is where the call activity is placed.
            var middlePoint = new Location((points.Min(p => p.X) + points.Max(p => p.X)) / 2, (points.Min(p => p.Y) + points.Max(p => p.Y)) / 2);

            // Only the first flow entering from outside and the first flow leaving to outside are
            // kept; only these two are reconnected later.
            var incoming = objects.SelectMany(obj => obj.GetIncomingSequenceFlows()).FirstOrDefault(f => !objects.Contains(f.Origin));
            var outgoing = objects.SelectMany(obj => obj.GetOutgoingSequenceFlows()).FirstOrDefault(f => !objects.Contains(f.Destination));
            // If there is no incoming flow, the start anchor falls back to the first object with
            // no incoming flow from inside the selection, and then to the first object, so a
            // selection without boundary flows still gets one.
            var first = incoming?.Destination ?? objects.FirstOrDefault(obj => !obj.GetIncomingSequenceFlows().Any(f => objects.Contains(f.Origin))) ?? objects[0];
            var last = outgoing?.Origin ?? objects.LastOrDefault(obj => !obj.GetOutgoingSequenceFlows().Any(f => objects.Contains(f.Destination))) ?? objects[objects.Count - 1];
            // The start event sits 80 units left of the anchor's left edge, so a width of 120 puts
            // it 140 left of the anchor's middle. Without an incoming flow, the indexes default to
            // 1 and 3 and the flow ID is null.
            var startEventInfo = new ExtractEventInfo(first.ID, first.RelativeMiddlePoint + new System.Drawing.Size(-(first.Size.Width / 2 + 80), 0),
                incoming?.OriginConnectionIndex ?? 1, incoming?.DestinationConnectionIndex ?? 3, incoming?.ID);
            // Mirrors the start event: 80 units right of the last object's right edge, using the
            // outgoing flow's indexes or the same defaults.
            var endEventInfo = new ExtractEventInfo(last.ID, last.RelativeMiddlePoint + new System.Drawing.Size(last.Size.Width / 2 + 80, 0),
                outgoing?.OriginConnectionIndex ?? 1, outgoing?.DestinationConnectionIndex ?? 3, outgoing?.ID);

            // Variables created inside the selection are checked against the names used by every
            // object outside it. The first one used outside becomes the single return value.
            var defined = objects.Select(VariableSourceUtil.GetVariableDefinition).Where(d => d != null).ToList();
            var usedOutside = flowBase.GetAllMicroflowObjects(true).Except(objects).OfType<IUseVariableBase>().SelectMany(u => u.GetUsedVariables()).ToList();
            var returned = defined.FirstOrDefault(d => usedOutside.Contains(d.Name));
            // A used name becomes a parameter only if the selection does not define it, it is not
            // predefined and the source flow can resolve it. Parameters stack above the start
            // event: the first 80 units up, the second 160, and so on.
            var parameters = objects.OfType<IUseVariableBase>().SelectMany(u => u.GetUsedVariables()).Distinct()
                .Where(name => defined.All(d => d.Name != name) && flowBase.PredefinedVariables.All(v => v.Name != name) && flowBase.FindVariable(name) != null)
                .Select((name, i) => new ExtractParameterInfo(name, startEventInfo.EventLocation + new System.Drawing.Size(0, -80 * (i + 1))))
                .ToList();

            // The return variable copies the defined name and type and allows changes; it is null
            // when nothing defined inside is used outside.
            return new ExtractionInfo(first.Container.ID, middlePoint, startEventInfo, endEventInfo,
                returned == null ? null : new Variable(returned.Name, returned.DataType, allowChanges: true), parameters);
        }

        /// <summary>
        /// The flow kind the menu entry names after "Extract sub": nanoflows extract into a nanoflow, the others into a
        /// microflow.
        /// </summary>
        public static string GetFlowTypeText(MicroflowBase flowBase)
        {
            return flowBase is Nanoflow ? "nanoflow" : "microflow";
        }

        /// <summary>
        /// Rules are extracted into a microflow just as microflows are; any other flow type throws
        /// InvalidOperationException.
        /// </summary>
        private static IExtractFlowRefactoring CreateRefactoring(Selection selection, MicroflowBase microflowBase,
            ExtractionInfo extractionInfo)
        {
            if (microflowBase is Microflow targetMicroflow)
                return new ExtractMicroflowRefactoring(selection, targetMicroflow, extractionInfo);
            if (microflowBase is Nanoflow nanoflow)
                return new ExtractNanoflowRefactoring(selection, nanoflow, extractionInfo);
            if (microflowBase is Rule rule)
                return new ExtractMicroflowRefactoring(selection, rule, extractionInfo);
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Localized noun for the new flow; with its first letter upper-cased, it captions the call
        /// activity.
        /// </summary>
        public static string GetSubFlowTypeText(MicroflowBase flowBase)
        {
            return flowBase is Nanoflow
                ? Localizations.I18n("subnanoflow")
                : Localizations.I18n("submicroflow");
        }
    }

    /// <summary>
    /// Shared procedure of both variants: TSourceFlowType is the flow being edited, and TFlowType
    /// is the kind of flow created and called.
    /// </summary>
    internal abstract class ExtractFlowRefactoring<TSourceFlowType, TFlowType> : IExtractFlowRefactoring
        where TSourceFlowType : MicroflowBase
        where TFlowType : MicroflowBase
    {
        private readonly List<IMicroflowObject> selectedObjects;
        private readonly TSourceFlowType sourceMicroflow;
        private readonly ExtractionInfo extractionInfo;

        internal ExtractFlowRefactoring(Selection selection,
            TSourceFlowType sourceMicroflow, ExtractionInfo extractionInfo)
        {
            // The selection is read once, here, including annotations, and both the extraction
            // into the new flow and the later deletion use this same list.
            this.selectedObjects = selection.GetAll<IMicroflowObject>();
            this.sourceMicroflow = sourceMicroflow;
            this.extractionInfo = extractionInfo;
        }

        /// <summary>
        /// Returns an empty flow of the target type, which ObjectExtractor fills as a scratch copy
        /// before copying its contents into the saved document.
        /// </summary>
        protected abstract TFlowType CreateTemplateFlow(IFolder container, string name);

        /// <summary>
        /// Builds the call action for the new activity; returnVariable is an empty string when
        /// nothing is returned.
        /// </summary>
        protected abstract MicroflowAction CreateAction(ActionActivity flowCallActivity, TFlowType targetFlow,
            IEnumerable<string> inputVariables, string returnVariable);

        public void Extract()
        {
            // The document is created in the source flow's folder and filled by
            // InitExtractedMicroflow. A None result returns before anything in the source flow
            // changes.
            Option<TFlowType> targetMicroflow =
                FolderUtil.CreateAndSaveDocument<TFlowType>(sourceMicroflow.Container, null,
                    InitExtractedMicroflow);

            if (targetMicroflow.IsNone())
                return;

            // Finds the collection the selection lived in, using the ID recorded from the first
            // object's container, so the call activity joins the same container.
            sourceMicroflow.TryGetCollection(extractionInfo.CollectionId, out IMicroflowObjectCollection objectCollection);

            TFlowType target = targetMicroflow.Value;

            SequenceFlow incomingFlow = null;
            SequenceFlow outgoingFlow = null;
            // Boundary flows are resolved by ID before the undoable step deletes the selected
            // objects. The replacement then reads their origin, destination, indexes and case
            // values. A side without a recorded flow ID stays unconnected.
            if (extractionInfo.StartEventInfo?.FlowId is { } startId)
                sourceMicroflow.TryGetFlow(startId, out incomingFlow);
            if (extractionInfo.EndEventInfo?.FlowId is { } endId)
                sourceMicroflow.TryGetFlow(endId, out outgoingFlow);

            var undoTitle = targetMicroflow.Value is Nanoflow
                ? Localizations.I18n("extract subnanoflow")
                : Localizations.I18n("extract submicroflow");

            // Every change to the source flow happens inside this one undo action, titled after
            // the new flow's kind.
            UndoManager.Do(sourceMicroflow, undoTitle,
                () => { ReplaceSelectionWithFlowCall(target, objectCollection, incomingFlow, outgoingFlow); });
        }

        private bool InitExtractedMicroflow(TFlowType targetMicroflow)
        {
            // The template gets the new document's folder and name, and ObjectExtractor fills it
            // and copies it over the saved document. This callback always reports success.
            TFlowType templateFlow = CreateTemplateFlow(targetMicroflow.Container, targetMicroflow.Name);
            ObjectExtractor extractor = new ObjectExtractor(extractionInfo, sourceMicroflow);
            extractor.ExtractMicroflow(selectedObjects, templateFlow, targetMicroflow);

            return true;
        }

        private void ReplaceSelectionWithFlowCall(TFlowType targetMicroflow,
            IMicroflowObjectCollection objectCollection, [CanBeNull] SequenceFlow incomingFlow,
            [CanBeNull] SequenceFlow outgoingFlow)
        {
            // The activity sits at the selection's middle point, captioned with the capitalized
            // sub-flow noun or an empty string.
            ActionActivity flowCallActivity = new ActionActivity(objectCollection, extractionInfo.MiddlePoint,
                StringUtil.UpperCaseFirst(ExtractFlowRefactoring.GetSubFlowTypeText(sourceMicroflow)) ?? "");
            // Arguments follow the order of ExtractionInfo.Parameters, the same order in which
            // ObjectExtractor adds the parameter objects to the new flow.
            IEnumerable<string> variables = extractionInfo.Parameters.Select(p => p.VariableName);
            flowCallActivity.Action = CreateAction(flowCallActivity, targetMicroflow, variables,
                extractionInfo.ReturnVariable?.Name ?? string.Empty);

            // Deletion comes before the call activity and new flows are added. Annotations in the
            // selection are deleted too, since they were cloned into the new flow.
            selectedObjects.ForEach(obj => obj.Delete(false));

            objectCollection.AddMicroflowObject(flowCallActivity);

            if (incomingFlow != null)
            {
                // The new incoming connection keeps the original origin, connection indexes and
                // case value, so decisions feeding the selection still route to it.
                SequenceFlow flow = new SequenceFlow(sourceMicroflow, incomingFlow.Origin, flowCallActivity,
                    incomingFlow.OriginConnectionIndex, incomingFlow.DestinationConnectionIndex);
                flow.CaseValue = incomingFlow.CaseValue;

                sourceMicroflow.AddFlow(flow);
            }

            if (outgoingFlow != null)
            {
                // Mirrors the incoming case: the call activity now feeds the original destination
                // with the same indexes and case value.
                SequenceFlow flow = new SequenceFlow(sourceMicroflow, flowCallActivity, outgoingFlow.Destination,
                    outgoingFlow.OriginConnectionIndex, outgoingFlow.DestinationConnectionIndex);
                flow.CaseValue = outgoingFlow.CaseValue;

                sourceMicroflow.AddFlow(flow);
            }
        }

        /// <summary>
        /// Maps each input variable to an argument naming the same variable. For example, Order
        /// maps to the expression $Order, which matches the new flow's parameter because parameters
        /// take the source variables' names.
        /// </summary>
        protected void CreateFlowCallParameters<T>(IEnumerable<string> inputVariables, IFlowCall<T> call)
            where T : IMicroflowBase
        {
            inputVariables
                .Select(variable => call.CreateParameterMapping(variable,
                    MicroflowExpression.FromString("$" + variable)))
                .ForEach(call.AddParameterMapping);
        }
    }

    /// <summary>
    /// The source is server-side (a microflow or a rule), and the created target is always a
    /// Microflow.
    /// </summary>
    internal class ExtractMicroflowRefactoring : ExtractFlowRefactoring<ServerSideMicroflow, Microflow>
    {
        internal ExtractMicroflowRefactoring(Selection selection,
            ServerSideMicroflow sourceMicroflow, ExtractionInfo extractionInfo)
            : base(selection, sourceMicroflow, extractionInfo)
        {
        }

        protected override Microflow CreateTemplateFlow(IFolder container, string name)
        {
            return new Microflow(container, name);
        }

        protected override MicroflowAction CreateAction(ActionActivity flowCallActivity, Microflow targetFlow,
            IEnumerable<string> inputVariables, string returnVariable)
        {
            // The action stores the result under returnVariable and refers to the new microflow by
            // its identifier. The call is attached to the action before the arguments are added.
            MicroflowCallAction callAction = new MicroflowCallAction(flowCallActivity);
            callAction.VariableName = returnVariable;
            MicroflowCall call = new MicroflowCall(callAction);
            call.MicroflowId = targetFlow.Identifier;
            callAction.MicroflowCall = call;

            CreateFlowCallParameters<IMicroflow>(inputVariables, call);

            return callAction;
        }
    }

    internal class ExtractNanoflowRefactoring : ExtractFlowRefactoring<Nanoflow, Nanoflow>
    {
        internal ExtractNanoflowRefactoring(Selection selection, Nanoflow nanoflow, ExtractionInfo extractionInfo)
            : base(selection, nanoflow, extractionInfo)
        {
        }

        protected override Nanoflow CreateTemplateFlow(IFolder container, string name)
        {
            return new Nanoflow(container, name);
        }

        protected override MicroflowAction CreateAction(ActionActivity flowCallActivity, Nanoflow targetFlow,
            IEnumerable<string> inputVariables, string returnVariable)
        {
            // Same construction as the microflow variant, with a nanoflow call that refers to the
            // new nanoflow.
            NanoflowCallAction callAction = new NanoflowCallAction(flowCallActivity);
            callAction.VariableName = returnVariable;
            NanoflowCall call = new NanoflowCall(callAction);
            call.NanoflowId = targetFlow.Identifier;
            callAction.NanoflowCall = call;

            CreateFlowCallParameters<Nanoflow>(inputVariables, call);

            return callAction;
        }
    }
}
