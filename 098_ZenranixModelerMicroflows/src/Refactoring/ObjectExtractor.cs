/*
 * Fills a newly created flow with the objects and flows of a selection taken from a source flow.
 * The selected activities and the flows between them go into a scratch template flow, which also
 * gets a start event, an end event and copies of the selected annotations with their connections.
 * The template is then copied as a whole, given the target's ID, and copied onto the target
 * document. Finally, the target's return type and parameter objects are set from the
 * ExtractionInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Refactoring
{
    public class ObjectExtractor
    {
        /// <summary>
        /// Both fields are set once by the constructor and read by the event and parameter steps.
        /// </summary>
        private ExtractionInfo extractionInfo;
        private MicroflowBase sourceMicroflow;

        public ObjectExtractor(ExtractionInfo extractionInfo,
            MicroflowBase sourceMicroflow)
        {
            this.extractionInfo = extractionInfo;
            this.sourceMicroflow = sourceMicroflow;
        }

        public void ExtractMicroflow(IList<IMicroflowObject> selectedObjects,
            MicroflowBase templateMicroflow, MicroflowBase targetMicroflow)
        {
            // The template is emptied first so that only the selection ends up in it.
            templateMicroflow.Clear();

            // Annotations are skipped here and cloned later, so they are never placed directly in
            // the template.
            foreach (IMicroflowObject microflowObject in selectedObjects
                         .Where(obj => obj is not Annotation))
            {
                ((MicroflowObjectCollection)templateMicroflow.ObjectCollection).UnsafeAdd(microflowObject);
            }

            // Only flows among the selected objects are taken, without annotation flows, which
            // CloneAnnotations rebuilds.
            foreach (Flow flow in sourceMicroflow.GetFlowsInSelection(selectedObjects.ToList())
                         .Where(flow => flow is not AnnotationFlow))
            {
                templateMicroflow.UnsafeAddFlow(flow);
            }

            // Events and annotation clones must be in the template before the copy below, or the
            // target would lack them.
            CreateStartEvent(templateMicroflow);
            CreateEndEvent(templateMicroflow);

            CloneAnnotations(selectedObjects, templateMicroflow);

            // The copy, not the template, is written into the target; it takes the target's ID
            // first, so CopyTo writes contents that carry the target's own ID.
            MicroflowBase flowWithAllSubTypes = Replicator.MakeCopy(templateMicroflow,
                templateMicroflow.Container, typeof(IFolder));
            flowWithAllSubTypes.ID = targetMicroflow.ID;
            flowWithAllSubTypes.CopyTo(targetMicroflow);

            // Void when nothing defined in the selection is used outside it.
            targetMicroflow.ReturnType = extractionInfo.ReturnVariable?.DataType ?? DataType.Void;

            AddParameters(sourceMicroflow, targetMicroflow, extractionInfo.Parameters);
        }
        
        /// <summary>
        /// Adds a start event connected to the first extracted activity
        /// </summary>
        private void CreateStartEvent(MicroflowBase targetMicroflow)
        {
            // Without a recorded start object, or when the flow passed in (the template that just
            // received the selected objects) does not hold it, no start event is made.
            if (extractionInfo.StartEventInfo?.ObjectId is not {} startActivityId ||
                !targetMicroflow.TryGetMicroflowObject(startActivityId, out IMicroflowObject startActivity))
                return;
            int originConnectionIndex = extractionInfo.StartEventInfo.OriginConnectionIndex;
            int destinationConnectionIndex = extractionInfo.StartEventInfo.DestinationConnectionIndex;
            Location location = extractionInfo.StartEventInfo.EventLocation;
            StartEvent startEvent = new StartEvent(targetMicroflow.ObjectCollection, location);
            targetMicroflow.ObjectCollection.AddMicroflowObject(startEvent);
            // Connects to the first extracted object using the indexes of the flow that entered
            // the selection, or the defaults 1 and 3.
            targetMicroflow.AddFlow(new SequenceFlow(targetMicroflow,
                startEvent, startActivity, originConnectionIndex, destinationConnectionIndex));
        }

        private void CreateEndEvent(MicroflowBase targetMicroflow)
        {
            // Same guard as for the start event, but here the last object is looked up in the
            // source flow.
            if (extractionInfo.EndEventInfo?.ObjectId is not {} endActivityId ||
                !sourceMicroflow.TryGetMicroflowObject(endActivityId, out IMicroflowObject endActivity))
                return;
            Variable returnValue = extractionInfo.ReturnVariable;
            int originConnectionIndex = extractionInfo.EndEventInfo.OriginConnectionIndex;
            int destinationConnectionIndex = extractionInfo.EndEventInfo.DestinationConnectionIndex;
            Location location = extractionInfo.EndEventInfo.EventLocation;
            EndEvent endEvent = new EndEvent(targetMicroflow.ObjectCollection, location)
            {
                ReturnValue = returnValue == null ? Expressions.MicroflowExpression.FromString("") : Expressions.MicroflowExpression.FromString("$" + returnValue.Name)
            };
            targetMicroflow.ObjectCollection.AddMicroflowObject(endEvent);
            targetMicroflow.AddFlow(new SequenceFlow(targetMicroflow,
                endActivity, endEvent, originConnectionIndex, destinationConnectionIndex));
        }

        /// <summary>
        /// Annotations are recreated as new objects in the target's collection, keeping caption and
        /// size. At least one non-annotation object is required, because First throws otherwise.
        /// </summary>
        private static void CloneAnnotations(IList<IMicroflowObject> selectedObjects, MicroflowBase targetMicroflow)
        {
            Dictionary<Guid, Annotation> annotationDictionary = new Dictionary<Guid, Annotation>();

            IMicroflowObject firstMicroflowObject = selectedObjects
                .First(obj => obj is not Annotation);

            Location firstMicroflowObjectCenter = firstMicroflowObject.GetMiddlePoint();

            List<Annotation> annotationsToClone = selectedObjects.OfType<Annotation>()
                .ToList();

            // first make a copy of the annotations with the same ID. Try to keep the relative position between the copies annotation
            // and the first microflow activity the same
            foreach (Annotation annotationToClone in annotationsToClone)
            {
                Location annotationPosition;

                // For an annotation in a different container, the offset from the first activity's
                // middle is kept. With that activity's middle at (500, 300), its relative middle
                // at (100, 50) and the annotation's middle at (540, 260), the offset (40, -40)
                // places the clone at (140, 10).
                if (annotationToClone.Container != firstMicroflowObject.Container)
                {
                    Location annotationWorldPos = annotationToClone.GetMiddlePoint();
                    Location annotationRelativePos = annotationWorldPos - firstMicroflowObjectCenter;
                    annotationPosition = firstMicroflowObject.RelativeMiddlePoint + annotationRelativePos;
                }
                else
                {
                    // In the same container, the relative position carries over unchanged.
                    annotationPosition = annotationToClone.RelativeMiddlePoint;
                }

                Annotation clonedAnnotation = new Annotation(
                    targetMicroflow.ObjectCollection,
                    annotationPosition)
                {
                    Caption = annotationToClone.Caption,
                    Size = annotationToClone.Size
                };

                targetMicroflow.ObjectCollection.AddMicroflowObject(clonedAnnotation);
                // Keyed by the original ID, so the second pass can find the clones at both ends of
                // a flow.
                annotationDictionary.Add(annotationToClone.ID, clonedAnnotation);
            }

            // Then make copies of the flows (connections). The flows should all be in the same order as the source annotations
            foreach (Annotation annotationToClone in annotationsToClone)
            {
                // Flows are rebuilt only after every annotation has its clone, so a flow between
                // two annotations finds its destination whatever their order.
                Annotation clonedAnnotationSource = annotationDictionary[annotationToClone.ID];

                foreach (AnnotationFlow originalOutgoingFlow in annotationToClone.GetOutgoingFlows()
                             .OfType<AnnotationFlow>())
                {
                    // find the destination, which is either the cloned annotation, or the original destination
                    IMicroflowObject destination =
                        originalOutgoingFlow.Destination is Annotation a
                            ? annotationDictionary[a.ID]
                            : originalOutgoingFlow.Destination;

                    // An annotation destination is looked up in the dictionary and so must be one
                    // of the selected annotations. Connection indexes are copied unchanged.
                    AnnotationFlow clonedFlow = new AnnotationFlow(targetMicroflow,
                        clonedAnnotationSource,
                        destination,
                        originalOutgoingFlow.OriginConnectionIndex,
                        originalOutgoingFlow.DestinationConnectionIndex);

                    // Added with UnsafeAddFlow, like the selected flows.
                    targetMicroflow.UnsafeAddFlow(clonedFlow);
                }
            }
        }

        private static void AddParameters(MicroflowBase currentMicroflow, MicroflowBase targetMicroflow,
            IEnumerable<ExtractParameterInfo> parameters)
        {
            foreach (var extractParameterInfo in parameters)
            {
                // Name and type come from the source flow's variable; GetExtractionInfo keeps only
                // names that FindVariable resolves. Each parameter goes at its precomputed
                // location.
                var variable = currentMicroflow.FindVariable(extractParameterInfo.VariableName);
                var flowParameter = new MicroflowParameter(targetMicroflow.ObjectCollection, extractParameterInfo.Location,
                    variable.Name, variable.DataType);
                targetMicroflow.ObjectCollection.AddMicroflowObject(flowParameter);
            }
        }
    }
}
