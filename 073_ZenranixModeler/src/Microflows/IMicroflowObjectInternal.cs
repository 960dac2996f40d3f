/*
 * Internal view of a microflow object. On top of the public interface and its storage, undo,
 * document, help and context interfaces, it adds members for incoming and outgoing flows,
 * deletion, problem checks, looking up a scope variable by name, and drawing connection points.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
    [ModelInterface("Microflows", "MicroflowObject")]
    internal interface IMicroflowObjectInternal : IMicroflowObject, IDocumentObject<IMicroflowObjectCollection>, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IConfigurableByUser
    {
        List<Flow> GetIncomingFlows();
        void Delete(bool tryToDetach);
        bool AcceptsOutgoingFlow(Flow flow);
        bool AcceptsIncomingFlow(Flow flow);
        System.Drawing.Point GetConnectionPoint(System.Drawing.Rectangle rect, int connIndex);
        /// <summary>
        /// The caller supplies the visited set instead of this method creating one, so the same set
        /// can be handed on through nested calls.
        /// </summary>
        IEnumerable<Actions.MicroflowAction> GetActionsDepthFirst(HashSet<IMicroflowObjectInternal> visitedObjects);
        List<Flow> GetOutgoingFlows();
        void Check(IProblems problems);
        List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows);
        Variable FindScopeVariable(string variableName);
        void DrawConnectionPoint(System.Drawing.Graphics g, int connIndex, bool active, int zoomPercentage);
        void OnDoubleClick();
    }
}
