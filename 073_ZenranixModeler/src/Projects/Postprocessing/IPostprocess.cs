/*
 * Marks a document object, which also supplies an undo manager, as having a Postprocess step.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Projects.Postprocessing;

public interface IPostprocess : IDocumentObject, IUndoManagerProvider
{
    void Postprocess();
}
