/*
 * Turns a microflow into a new nanoflow and leaves the microflow as a stub. The converter first
 * creates the nanoflow. Then, in one global transaction, the flow objects are transferred to it.
 * The microflow gets a fresh start-to-end flow and an annotation naming the nanoflow.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.MicroflowBaseConverter;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

#nullable enable
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow.MXP006 {
    using Microflow = Zenranix.Modeler.Microflows.Microflow;
    [Service]
    internal class NanoflowCreator : INanoflowCreator {
        private readonly IMicroflowToNanoflowConverter microflowToNanoflowConverter;
        private readonly IGlobalTransactionManager transactionManager;

        public NanoflowCreator(IMicroflowToNanoflowConverter microflowToNanoflowConverter, IGlobalTransactionManager globalTransactionManager) {
            this.microflowToNanoflowConverter = microflowToNanoflowConverter;
            transactionManager = globalTransactionManager;
        }

        /// <summary>
        /// Only the transfer and the edits to the microflow are grouped inside JustDo. The nanoflow
        /// itself is created before the block starts.
        /// </summary>
        public Nanoflow CreateNanoflowFromMicroflow(Microflow microflow) {
            var nanoflow = microflowToNanoflowConverter.CreateTargetMicroflowBase(microflow);
            transactionManager.JustDo(() => {
                microflowToNanoflowConverter.CopyOrMoveFlowObjects(microflow, nanoflow, true);

                RestoreStartAndEndEvents(microflow);
                AddAnnotationToExplainEmptyMicroflow(microflow, nanoflow.Name);
            });
            return nanoflow;
        }
        private void AddAnnotationToExplainEmptyMicroflow(Microflow microflow, string nanoflowName)
        {
            // Placed at (150, 0), 250 wide and 150 high, so it sits above the start and end events
            // at y 200. It is created with a null container and then added to the microflow's
            // object collection.
            var annotation = new Annotation(null, new Location(150, 0))
            {
                Size = new System.Drawing.Size(250, 150),
                Caption = $"This microflow was converted to a nanoflow '{nanoflowName}' in order to improve performance.",
            };
            microflow.ObjectCollection.AddMicroflowObject(annotation);
        }

        /// <summary>
        /// Start at (50, 200) and end at (250, 200), joined by one sequence flow. This gives the
        /// emptied microflow a complete start-to-end path.
        /// </summary>
        private static void RestoreStartAndEndEvents(Microflow microflow) {
            var startEvent = new StartEvent(microflow.ObjectCollection, new Location(50, 200));
            microflow.ObjectCollection.AddMicroflowObject(startEvent);
            var endEvent = new EndEvent(microflow.ObjectCollection, new Location(250, 200));
            microflow.ObjectCollection.AddMicroflowObject(endEvent);
            microflow.AddFlow(new SequenceFlow(microflow, startEvent, endEvent));
        }
    }
}
