using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Postprocessing;

public interface IPostprocessor
{
    /// <summary>
    /// Executes registered postprocess on all given project's documents
    /// </summary>
    void PostprocessProject(IProject project);

    /// <summary>
    /// Takes an explicit document set instead of covering every project document as
    /// PostprocessProject does.
    /// </summary>
    void PostprocessProjectOptimized(IProject project, IEnumerable<IDocument> documents);

    /// <summary>
    /// Executes registered postprocess on given project's document
    /// </summary>
    void PostprocessElementTree(IStorageObject element);

    void OnProjectClosed();
}
