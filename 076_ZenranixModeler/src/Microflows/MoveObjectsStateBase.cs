/*
 * Drags microflow objects and lets a pause over a sequence flow insert them into it. On each
 * PerformAction the objects move. If the mouse changed position, a 300 ms one-shot timer restarts.
 * When the timer fires, OnHover runs on the GUI thread, expands the layout and inserts the objects
 * into the flow that was found. After that, further actions keep expanding while the same flow is
 * hit. Mouse up stops the timer, performs a final expand and insert, and only then calls the base.
 * Subclasses supply the dragged objects and how they are inserted; Paint highlights the flow that
 * a single dragged object could join.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Microflows.EditStates;
using Zenranix.Modeler.Microflows.Expansion;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Timer = System.Timers.Timer;

namespace Zenranix.Modeler.Microflows
{
    internal abstract class MoveObjectsStateBase : UndoTransactionStateBase
    {
        /// <summary>
        /// Finds a flow for the dragged objects and makes room; its Flow is that flow, or null when
        /// none is found.
        /// </summary>
        private readonly IExpansionStrategy expansionStrategy;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// Hover timer; it is replaced on every move, so it fires only after a pause.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// True after a hover insertion and kept only while later expansions return the same flow,
        /// which insertedIntoFlow stores.
        /// </summary>
        private bool isInsertedIntoFlow;
        private SequenceFlow insertedIntoFlow;
        /// <summary>
        /// Starts at (0,0), so the first call counts as moved unless the mouse is at the origin.
        /// </summary>
        private Point previousMouse;

        protected abstract List<MicroflowObject> GetDraggedObjects();
        protected abstract void InsertObjectsIntoFlow(SequenceFlow flow);

        protected MoveObjectsStateBase(IMicroflowEditor editor, Point mouse, IKeysPressedProvider keysPressedProvider)
            : base(editor, mouse, keysPressedProvider)
        {
            expansionStrategy = new InsertIntoFlowExpansion(Microflow);
            guiThreadExecutor = ServiceLocator.Resolve<IGuiThreadExecutor>();
        }

        protected sealed override void PerformAction()
        {
            var moved = MoveObjects();

            if (isInsertedIntoFlow)
            {
                expansionStrategy.Expand(GetDraggedObjects(), Mouse);
                InsertObjectsIntoFlow(expansionStrategy.Flow);
                // Example: a hover inserted into flow A, then an expansion again returns A, so the
                // flag stays true; null or flow B clears it.
                isInsertedIntoFlow = expansionStrategy.Flow != null && insertedIntoFlow == expansionStrategy.Flow;
                insertedIntoFlow = expansionStrategy.Flow;
                // While inserted, the hover timer is not restarted.
                return;
            }

            if (moved)
            {
                if (timer != null)
                {
                    // Disables the previous timer so a stale one cannot fire after the mouse has
                    // moved on.
                    timer.Enabled = false;
                }

                timer = new Timer(300);
                timer.AutoReset = false;
                // System.Timers raises Elapsed on a thread-pool thread, so OnHover is marshalled
                // to the GUI thread before it touches the model.
                timer.Elapsed += (o, args) => guiThreadExecutor.Execute(OnHover);
                timer.Enabled = true;
            }
        }

        private void OnHover()
        {
            expansionStrategy.Expand(GetDraggedObjects(), Mouse);
            InsertObjectsIntoFlow(expansionStrategy.Flow);
            // Any flow found enters inserted mode; the next PerformAction compares its expansion
            // result against insertedIntoFlow.
            isInsertedIntoFlow = expansionStrategy.Flow != null;
            insertedIntoFlow = expansionStrategy.Flow;
            Editor.RebuildContents();
        }
        
        internal override void MouseUp(MouseEventArgs e)
        {
            if (timer != null)
            {
                // Stops a pending hover so it cannot insert again after the drop.
                timer.Enabled = false;
            }
            expansionStrategy.Expand(GetDraggedObjects(), Mouse);
            InsertObjectsIntoFlow(expansionStrategy.Flow);
            Editor.RebuildContents();
            // The base runs last, so the drop's insertion and rebuild are already in place.
            base.MouseUp(e);
        }

        protected override void LeaveState()
        {
            if (timer != null)
            {
                timer.Enabled = false;
            }
            base.LeaveState();
        }

        public virtual bool MoveObjects()
        {
            // Example: previous (10,20) and current (10,21) give true; the same point twice gives
            // false.
            var moved = Mouse.X != previousMouse.X || Mouse.Y != previousMouse.Y;
            previousMouse = Mouse;
            return moved;
        }

        internal override void Paint(Graphics graphics)
        {
            base.Paint(graphics);

            var draggedObjects = GetDraggedObjects();
            // The highlight is drawn only when exactly one object is dragged.
            if (draggedObjects.Count == 1)
            {
                var obj = draggedObjects.Single();
                var flow = Microflow.FindSequenceFlow(obj, Mouse);
                if (obj.CanInsertIntoFlow(draggedObjects, flow))
                {
                    // The highlighted pen is marked valid only when the flow reports no problem.
                    var pen = Flow.GetPen(flow, selected: false, valid: flow.GetFlowProblem().IsNone(), highlight: true);
                    flow.Draw(graphics, drawBeziers: false, Size.Empty, pen);
                }
            }
        }

        protected void MoveToCollection(MicroflowObject obj)
        {
            // Reparents obj into the collection found at its middle point.
            var collection = Microflow.FindCollectionAt(obj.GetMiddlePoint(), obj);
            obj.MoveToCollection(collection);            
        }

        protected void InsertIntoFlow(MicroflowObject obj, IList<MicroflowObject> draggedObjects, SequenceFlow flow)
        {
            // An explicit flow wins; null falls back to the flow found for obj at the mouse
            // position.
            var theFlow = flow ?? Microflow.FindSequenceFlow(obj, Mouse);
            if (obj.CanInsertIntoFlow(draggedObjects, theFlow))
            {
                // Inserted at the centre of the object's rectangle.
                theFlow.InsertMicroflowObject(obj, Util.GetMiddlePoint(obj.GetRectangle()));
            }   
        }
    }
}
