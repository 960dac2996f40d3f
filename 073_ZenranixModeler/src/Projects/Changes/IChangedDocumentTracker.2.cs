/*
 * Tries to pass ProjectChanges to the given callback synchronously.
 */
using System;

namespace Zenranix.Modeler.Projects.Changes
{
    using Zenranix.Modeler.Projects.Checks;

    internal interface IChangedDocumentTracker
    {
        void TryProcessChangesSync(Action<ProjectChanges> changeProcessor);
    }
}
