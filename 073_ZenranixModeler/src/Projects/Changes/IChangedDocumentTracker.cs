namespace Zenranix.Modeler.Projects.Changes;

using System;

/// <summary>
/// No access modifier is declared, so this interface is internal to its assembly.
/// </summary>
interface IChangedDocumentTracker
{
    /// <summary>
    /// Tries to start the given change processor. If there is not change processor
    /// running, processing starts and this method waits until the processor is complete.
    /// </summary>
    void TryProcessChangesSync(Action<ProjectChanges> changeProcessor);
}
